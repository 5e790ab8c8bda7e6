/*
 * Drives a fired shell from launch to impact: a dedicated camera and picture-in-picture border
 * follow it, it turns along its path, its sprite is animated, and it deals damage when it strikes
 * a player. Start sends BulletFired to both player objects and OnDestroy sends BulletDestroyed,
 * while MenuFunctionality.bulletExists and Time.timeScale stay changed for the shell's life.
 * Trails pass between successive shells by name: each dying shell renames its trail into the
 * newest slot, and the next shell's first FixedUpdate ages the existing ones.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BulletBehaviour : MonoBehaviour {

    public Camera bulletCam;
    public GameObject player1, player2, trail, scorch;
    public TrailRenderer tr;
    public SpriteRenderer sr;
    public string playerTurn;
    public float speed;
    /// <summary>
    /// World distance summed from timed samples in Update; it feeds the damage formula.
    /// </summary>
    float distanceTravelled;
    float lifetime = 5f;
    bool animCheck = true;
    public AudioClip hitPlanet;
    public AudioClip hitPlayer;
    float timerStart = 0.05f;
    bool shiftTrails = true;
    public Sprite[] ShellAnimationRed;
    public Sprite[] ShellAnimationBlue;
    Sprite[] ShellAnimation;
    float startNumber;
    Vector2 previousPosition, currentPosition;
    int i, iStart;
    float timer;
    private Image pip;
    private GameObject[] continueButtons;
    // Use this for initialization
    void Start()
    {
        // Both are restored in OnDestroy, and timeScale is also reset on a solid hit.
        MenuFunctionality.bulletExists = true;
        Time.timeScale = MenuFunctionality.gameSpeed;
        timer = timerStart;
        bulletCam = GameObject.Find("BulletCam").GetComponent<Camera>();
        bulletCam.enabled = true;
        bulletCam.transform.position = new Vector3(transform.position.x, transform.position.y, -10f);
        tr.sortingOrder = 1;
        player1 = GameObject.Find("1");
        player2 = GameObject.Find("2");
        // Lifetime in seconds comes from the saved int; a missing key reads as 0, which schedules
        // destruction at the end of this frame.
        lifetime = PlayerPrefs.GetInt("BulletTime");
        player1.gameObject.BroadcastMessage("BulletFired");
        player2.gameObject.BroadcastMessage("BulletFired");
        // The turn is read from player "1"'s FireShell and picks the trail colours here and the
        // trail slots in FixedUpdate and OnDestroy.
        playerTurn = player1.GetComponent<FireShell>().playerTurn;
        pip = GameObject.Find("PIPBorder").GetComponent<Image>();
        pip.enabled = true;
        continueButtons = GameObject.FindGameObjectsWithTag("ContinueButtons");
        if (playerTurn == "1")
        {
            tr.startColor = new Color(0.5f, 0.5f, 1f);
            tr.endColor = new Color(0f, 0f, 1f);
        }
        else
        {
            tr.startColor = new Color(1f, 0.5f, 0.5f);
            tr.endColor = new Color(1f, 0f, 0f);
        }

        previousPosition = transform.position;
        Destroy(gameObject, lifetime);
        // Single player and turn "2" both use red frames and player 1's speed; otherwise the shell
        // uses blue frames and player 2's speed.
        if (MenuFunctionality.singlePlayer)
        {
            startNumber = player1.GetComponent<FireShell>().speed;
            ShellAnimation = ShellAnimationRed;
        }
        else if (playerTurn == "2")
        {
            startNumber = player1.GetComponent<FireShell>().speed;
            ShellAnimation = ShellAnimationRed;
        }
        else
        {
            startNumber = player2.GetComponent<FireShell>().speed;
            ShellAnimation = ShellAnimationBlue;
        }
        // The first frame index scales speed by 9/12, rounded up: a speed of 20 starts at frame
        // 15.
        iStart = Mathf.CeilToInt(startNumber / 12 * 9);
        i = iStart;
    }

    void Awake()
    {

    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.name == "1" || collision.collider.gameObject.name == "2")
        {
            // Distance only counts once the shell has travelled at least half the gap between the
            // players; shorter flights deal zero damage.
            float halfDistance = Vector3.Distance(player1.transform.position, player2.transform.position) / 2;
            if (halfDistance > distanceTravelled)
            {
                distanceTravelled = 0;
            }
            // The multiplier is the count of point effectors under Planet Holder, capped at 10,
            // divided by 5 and floored at 1, so it ranges from 1 to 2: seven effectors give 1.4.
            float increaseMult = GameObject.Find("Planet Holder").GetComponentsInChildren<PointEffector2D>().Length;
            if (increaseMult > 10f)
            {
                increaseMult = 10f;
            }
            increaseMult = increaseMult / 5;
            if (increaseMult < 1)
            {
                increaseMult = 1;
            }
            // The gravity factor is the saved scale over 50, floored at 1; the default of 15 gives
            // 0.3, which is raised to 1.
            float graviScale = PlayerPrefs.GetInt("GravityScale", 15);
            graviScale = graviScale / 50;
            if (graviScale < 1)
            {
                graviScale = 1;
            }
            // Example: 20 units travelled, multiplier 1.4, factor 1 and speed 50 give 20 times 1.4
            // times 1000 over 50, which is 560.
            float damage = distanceTravelled * increaseMult * graviScale * 1000 / speed;
            AudioSource.PlayClipAtPoint(hitPlayer, Camera.main.transform.position);
            // The damage sign is flipped when a red shell hits player "1" or a blue shell hits
            // player "2".
            if (collision.collider.gameObject.name == "1")
            {
                if (gameObject.name == "BulletRed(Clone)")
                {
                    player1.gameObject.BroadcastMessage("HitByBullet", (-damage));
                }
                else
                {
                    player1.gameObject.BroadcastMessage("HitByBullet", (damage));
                }
            }
            else
            {
                if (gameObject.name == "BulletBlue(Clone)")
                {
                    player2.gameObject.BroadcastMessage("HitByBullet", (-damage));
                }
                else
                {
                    player2.gameObject.BroadcastMessage("HitByBullet", (damage));
                }
            }
            // After a player hit, focus moves to EGMainMenu and every button tagged
            // ContinueButtons is made non-interactable.
            EventSystem.current.SetSelectedGameObject(GameObject.Find("EGMainMenu"));
            foreach (GameObject cB in continueButtons)
            {
                cB.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
           AudioSource.PlayClipAtPoint(hitPlanet, Camera.main.transform.position);
            if (collision.collider.name == "Planet")
            {
                // The scorch mark is shown and reparented to the first SpriteRenderer in the
                // planet's hierarchy, so it outlives the shell.
                scorch.GetComponent<SpriteRenderer>().enabled = true;
                scorch.transform.SetParent(collision.collider.gameObject.GetComponentInChildren<SpriteRenderer>().gameObject.transform);
            }
        }
        // Trigger colliders let the shell fly on; any solid collider ends it.
        if (collision.collider.isTrigger)
        {
            return;
        }
        else
        {
            Time.timeScale = 1;
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        bulletCam.transform.position = new Vector3(transform.position.x, transform.position.y, -10f);
        // Heading and distance are sampled every 0.05 seconds of scaled time rather than every
        // frame.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            timer = timerStart;
            currentPosition = transform.position;
            distanceTravelled += Vector2.Distance(currentPosition, previousPosition);

            // This vector points back along the path, and the rotation adds -270 degrees (the same
            // as +90) to its angle.
            Vector2 direction = previousPosition - currentPosition;

            float angle = Mathf.Rad2Deg * Mathf.Atan2(direction.y, direction.x);

            transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle - 270));
            previousPosition = transform.position;
        }

        // animCheck alternates, so a new frame is drawn every other Update, stepping 10 frames
        // each time and wrapping back to iStart.
        if ((i < ShellAnimation.Length) && (animCheck))
        {
            animCheck = false;
            sr.sprite = ShellAnimation[i];
            i += 10;
        }
        else
        {
            animCheck = true;
        }
        if (i >= ShellAnimation.Length)
        {
            i = iStart;
        }

    }

    void FixedUpdate()
    {
        // Runs once per shell. All three older trails are found before any is renamed, so each
        // moves one slot older with lower alpha, and the oldest becomes Orvel, a name none of
        // these searches look for.
        if (shiftTrails)
        {
            if (playerTurn == "1")
            {
                TrailRenderer TR1 = GameObject.Find("Trail2").GetComponent<TrailRenderer>();
                TrailRenderer TR2 = GameObject.Find("Trail22").GetComponent<TrailRenderer>();
                TrailRenderer TR3 = GameObject.Find("Trail23").GetComponent<TrailRenderer>();
                TR1.startColor = new Color(0.5f, 0.5f, 1f, 0.5f);
                TR1.endColor = new Color(0f, 0f, 1f, 0.5f);
                TR2.startColor = new Color(0.5f, 0.5f, 1f, 0.35f);
                TR2.endColor = new Color(0f, 0f, 1f, 0.35f);
                TR3.startColor = new Color(0.5f, 0.5f, 1f, 0.23f);
                TR3.endColor = new Color(0f, 0f, 1f, 0.23f);
                TR1.name = "Trail22";
                TR2.name = "Trail23";
                TR3.name = "Orvel";
            }
            else
            {
                TrailRenderer TR1 = GameObject.Find("Trail1").GetComponent<TrailRenderer>();
                TrailRenderer TR2 = GameObject.Find("Trail12").GetComponent<TrailRenderer>();
                TrailRenderer TR3 = GameObject.Find("Trail13").GetComponent<TrailRenderer>();
                TR1.startColor = new Color(1f, 0.5f, 0.5f, 0.5f);
                TR1.endColor = new Color(1f, 0f, 0f, 0.5f);
                TR2.startColor = new Color(1f, 0.5f, 0.5f, 0.27f);
                TR2.endColor = new Color(1f, 0f, 0f, 0.27f);
                TR3.startColor = new Color(1f, 0.5f, 0.5f, 0.15f);
                TR3.endColor = new Color(1f, 0f, 0f, 0.15f);
                TR1.name = "Trail12";
                TR2.name = "Trail13";
                TR3.name = "Orvel";
            }
            shiftTrails = false;
        }

    }
    void OnDestroy()
    {
        MenuFunctionality.bulletExists = false;
        Time.timeScale = 1;
        bulletCam.enabled = false;
        pip.enabled = false;
        Camera.SetupCurrent(Camera.main);
        // Moving the trail under the main camera keeps it after the shell is destroyed, and its
        // new name makes it the newest slot for the next shell.
        trail.transform.parent = Camera.main.transform;
        if (playerTurn == "1")
        {
            trail.name = "Trail2";
        }
        else
        {
            trail.name = "Trail1";
        }
        player1.gameObject.BroadcastMessage("BulletDestroyed");
        player2.gameObject.BroadcastMessage("BulletDestroyed");
    }



}
