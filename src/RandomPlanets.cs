/*
 * Scatters planets over the camera view by sampling random viewport points. A point is rejected
 * when its circle overlaps players, controls or existing planets, and sampling stops after 100
 * attempts. Start reads the four settings sliders and calls the parameterised GeneratePlanets.
 * That overload also parents the planets under a new holder, sets their point-effector force from
 * the gravity value, reserves room for scorch marks, and picks the first turn. The parameterless
 * overload uses the serialized fields and does none of those extra steps. GeneratePlayers spawns
 * both ships and names them "1" and "2".
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RandomPlanets : MonoBehaviour {

    //Arbitrary
    public int numberOfPlanets = 10;

    //Gravity inside the game is reversed for exciting patterns.
    public int gravityScale = -30;
    /// <summary>
    /// Sizes are hundredths of the prefab scale, so a size of 20 means a scale of 0.2. Generation
    /// clamps them to 10..300.
    /// </summary>
    public int minPlanetSize = 20;
    public int maxPlanetSize = 200;

    public GameObject planet;

    public GameObject player1;
    public GameObject player2;

    public Sprite[] planetSprites;

    private GameObject playerOne;
    private GameObject playerTwo;

    private GameObject planetHolder;

    private Slider minPlSize;
    private Slider maxPlSize;
    private Slider numOfPlanets;
    private Slider gravScale;

    public SpriteRenderer scorchMark;
    /// <summary>
    /// scorchDistance is the scorch mark's world half-width. It is added to every planet's test
    /// radius so each planet needs that much more clearance.
    /// </summary>
    private float scorchDistance;

    // Use this for initialization
    void Start () {
        minPlSize = GameObject.Find("MinPlanetSize").GetComponent<Slider>();
        maxPlSize = GameObject.Find("MaxPlanetSize").GetComponent<Slider>();
        numOfPlanets = GameObject.Find("NumberOfPlanets").GetComponent<Slider>();
        gravScale = GameObject.Find("GravityScale").GetComponent<Slider>();

        Screen.orientation = ScreenOrientation.LandscapeLeft;

        GeneratePlanets((int)minPlSize.value, (int)maxPlSize.value, (int)numOfPlanets.value, (int)gravScale.value);
	}

	// Update is called once per frame
	void Update () {
		
	}

    public void GeneratePlanets()
    {
        //Our destruction method;
        GameObject oldPlanet;
        // DestroyImmediate is needed here because plain Destroy is deferred, and the next Find
        // would keep returning the same object. GameObject.Find sees only active objects.
        while ((oldPlanet = GameObject.Find("Planet")) != null)
        {
            DestroyImmediate(oldPlanet);
        }

        System.Random numGenerator = new System.Random();
        // The clamps run in order. For min 350 and max 320, max stays 320 and min drops to 320.
        // For min 5 and max 400, the result is 10 and 300.
        if (this.minPlanetSize < 10)
        {
            this.minPlanetSize = 10;
        }

        if (this.maxPlanetSize > 300)
        {
            this.maxPlanetSize = 300;
        }

        if (this.minPlanetSize > this.maxPlanetSize)
        {
            this.minPlanetSize = this.maxPlanetSize;
        }

        // redundancy counts every attempt, placed or not, so fewer than numberOfPlanets appear
        // when no free spots are found within 100 tries.
        int redundancy = 0;
        float size;

        GameObject planetTemp;
        PointEffector2D gravity;
        SpriteRenderer sr;

        // i only advances when a planet is placed.
        for (int i = 0; i< this.numberOfPlanets; )
        {
            redundancy++;
            if (redundancy>100)
            {
                break;
            }

            //Unity has no issue with my numbers being over 1. Or being negative.
            //If the last thing I need to do is contain that, then great!
            float xPos = numGenerator.Next(15, 86) / 100f;
            float yPos = numGenerator.Next(15, 86) / 100f;

            //Cast the float value and ignore the decimals.
            //86 in particular so that my Random margins are a bit wider.
            //Say, I want planets to stay in the 25 margin on every side. Then I need (0, 51) to have a PERFECT margin.
            //(0, 51) would also have a whole 0 (%0) and a whole 50 (%50). So, I need to get the //100 after I get the number
            //to bypass this. |

            Vector3 worldPosition = Camera.main.ViewportToWorldPoint(new Vector3(xPos, yPos, 10));
            // Random.Next excludes its upper bound, so the +1 lets maxPlanetSize be drawn. With
            // the default fields, 20..200 gives sizes 0.20..2.00.
            size = numGenerator.Next(this.minPlanetSize, this.maxPlanetSize + 1) / 100f;

            sr = this.planet.GetComponentInChildren<SpriteRenderer>();

            Vector2 planetPos = new Vector2(worldPosition.x, worldPosition.y);
            // The radius comes from the prefab's sprite, not the random sprite chosen later,
            // multiplied by size.
            float circleRadius = sr.sprite.bounds.extents.x * size;

            bool positionFound = true;
            // Trigger colliders named "1", "2", "DPad" or "Fire" block a spot. Solid colliders
            // named "Planet", "1" or "2" also block it. Any other collider is ignored.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(planetPos, circleRadius);
            string colliderNames = "" + planetPos + " // " + circleRadius;
            foreach(Collider2D c in colliders)
            {
                colliderNames += " // " + c.name;
                if (c.isTrigger)
                {
                    if ((c.name == "1") || (c.name == "2") || (c.name == "DPad") || (c.name == "Fire"))
                    {
                        positionFound = false;
                        break;
                    }
                } else
                {
                    if ((c.name == "Planet") || (c.name == "1") || (c.name == "2"))
                    {
                        positionFound = false;
                        break;
                    }
                }
            }
            if (positionFound)
            {
                planetTemp = Instantiate(this.planet, worldPosition, this.planet.transform.rotation);
                planetTemp.transform.rotation = Quaternion.Euler(0, 0, numGenerator.Next(0, 360));

                planetTemp.name = "Planet";
                planetTemp.transform.localScale = new Vector3(size, size, size);

                sr = planetTemp.GetComponentInChildren<SpriteRenderer>();
                sr.sprite = this.planetSprites[numGenerator.Next(0, this.planetSprites.Length)];

                gravity = planetTemp.GetComponent<PointEffector2D>();
                // The prefab's force is scaled by size, so a size of 2 doubles the pull or push.
                gravity.forceMagnitude = gravity.forceMagnitude * size;

                i++;
            }

            // Logs each attempt's position, radius and the names of every collider it overlapped.
            print(colliderNames);

        }
    }

    public void GeneratePlanets(int minimumPlanetSize, int maximumPlanetSize, int numOfPlanets, int gravScale)
    {
        // Each call creates a new "Planet Holder", and this call's planets are parented to it.
        planetHolder = new GameObject();
        planetHolder.name = "Planet Holder";

        minPlanetSize = minimumPlanetSize;
        maxPlanetSize = maximumPlanetSize;
        numberOfPlanets = numOfPlanets;

        scorchDistance = scorchMark.sprite.bounds.extents.x * scorchMark.transform.localScale.x;

        //Our destruction method;
        GameObject oldPlanet;
        while ((oldPlanet = GameObject.Find("Planet")) != null)
        {
            DestroyImmediate(oldPlanet);
        }

        System.Random numGenerator = new System.Random();
        if (this.minPlanetSize < 10)
        {
            this.minPlanetSize = 10;
        }

        if (this.maxPlanetSize > 300)
        {
            this.maxPlanetSize = 300;
        }

        if (this.minPlanetSize > this.maxPlanetSize)
        {
            this.minPlanetSize = this.maxPlanetSize;
        }

        int redundancy = 0;
        float size;

        GameObject planetTemp;
        PointEffector2D gravity;
        SpriteRenderer sr;

        for (int i = 0; i < this.numberOfPlanets; )
        {
            redundancy++;
            if (redundancy > 100)
            {
                break;
            }

            // Planet centres are drawn between 0.10 and 0.90 of the viewport on each axis,
            // inclusive.
            float xPos = numGenerator.Next(10, (90 + 1)) / 100f;
            float yPos = numGenerator.Next(10, (90 + 1)) / 100f;

            Vector3 worldPosition = Camera.main.ViewportToWorldPoint(new Vector3(xPos, yPos, 10));
            size = numGenerator.Next(this.minPlanetSize, this.maxPlanetSize + 1) / 100f;

            sr = this.planet.GetComponentInChildren<SpriteRenderer>();

            Vector2 planetPos = new Vector2(worldPosition.x, worldPosition.y);
            // The test radius is widened by scorchDistance, so a planet keeps a scorch mark's
            // half-width of extra clearance from whatever blocks it.
            float circleRadius = (sr.sprite.bounds.extents.x * size) + scorchDistance;

            bool positionFound = true;
            Collider2D[] colliders = Physics2D.OverlapCircleAll(planetPos, circleRadius);
            foreach (Collider2D c in colliders)
            {
                // Compared with the parameterless overload, "PlanetBlocker" triggers now also
                // block a spot.
                string[] triggerNames = new string[] { "1", "2", "DPad", "Fire", "PlanetBlocker"};
                string[] nonTriggerNames = new string[] { "1", "2", "Planet"};
                if (c.isTrigger)
                {
                    if (triggerNames.Contains(c.name))
                    {
                        positionFound = false;
                        break;
                    }
                }
                else
                {
                    if (nonTriggerNames.Contains(c.name))
                    {
                        positionFound = false;
                        break;
                    }
                }
            }
            if (positionFound)
            {
                planetTemp = Instantiate(this.planet, worldPosition, this.planet.transform.rotation);
                planetTemp.transform.rotation = Quaternion.Euler(0, 0, numGenerator.Next(0, 360));

                planetTemp.name = "Planet";
                planetTemp.transform.localScale = new Vector3(size, size, size);
                planetTemp.transform.SetParent(planetHolder.transform);

                sr = planetTemp.GetComponentInChildren<SpriteRenderer>();
                sr.sprite = this.planetSprites[numGenerator.Next(0, this.planetSprites.Length)];

                gravity = planetTemp.GetComponent<PointEffector2D>();
                // The gravity value's sign is flipped and then multiplied by size. A value of 30
                // with size 1.5 gives -45. A negative PointEffector2D magnitude attracts.
                gravity.forceMagnitude = -gravScale;
                gravity.forceMagnitude = gravity.forceMagnitude * size;

                i++;
            }

        }

        // Single player always starts with "1". Otherwise the first player is 1 or 2 at random,
        // because Next(1, 3) excludes 3.
        int firstPlayer = 1;

        if (MenuFunctionality.singlePlayer)
        {
            firstPlayer = 1;
        }
        else
        {
            firstPlayer = numGenerator.Next(1, (2 + 1));
        }

        playerOne = GameObject.Find("1");
        playerTwo = GameObject.Find("2");

        // Both ships receive the same turn value so their turn checks agree.
        playerOne.GetComponent<FireShell>().playerTurn = firstPlayer.ToString();
        playerTwo.GetComponent<FireShell>().playerTurn = firstPlayer.ToString();
    }

    public void GeneratePlayers()
    {
        // The ships spawn at 10% and 90% of the viewport's width, at mid-height and depth 10.
        Vector3 worldPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.1f, 0.5f, 10));
        playerOne = Instantiate(this.player1, worldPosition, this.player1.transform.rotation);
        playerOne.name = "1";

        worldPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0.5f, 10));
        playerTwo = Instantiate(this.player2, worldPosition, this.player2.transform.rotation);
        playerTwo.name = "2";
    }


}
