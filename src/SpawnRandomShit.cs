/*
 * Scatters copies of spawnThis around the menu background while the menu is paused. A countdown in
 * unscaled time, first 3 seconds, picks a point each time it expires. The point is a random
 * percentage of the background's size with a random sign, plus a fixed percentage offset. If a 2D
 * circle half the prefab's width overlaps nothing there, it spawns the copy as a child of the
 * background and sets the next delay to maxTime plus or minus a random share of randomScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnRandomShit : MonoBehaviour {

    public GameObject spawnThis;
    public GameObject menuBackground;
    public RectTransform menuRectangle;
    private RectTransform spawnRectangle;


    public int offsetX;
    public int offsetY;

    public int minSpreadX = 15;
    public int maxSpreadX = 45;

    public int minSpreadY = 15;
    public int maxSpreadY = 45;

    public float maxTime = 5.0f;
    public float randomScale;
    private float randomizer;
    private float timer;


    // Use this for initialization
    void Start()
    {
        if (spawnThis == null)
        {
            Destroy(this);
            return;
        }
        spawnRectangle = spawnThis.GetComponent<RectTransform>();

        // When this script sits on the background itself, that object is used without a scene
        // search.
        if (menuBackground == null && gameObject.name == "MenuBackground")
        {
            menuBackground = gameObject;
        }
        else if (menuBackground == null)
        {        
            menuBackground = GameObject.Find("MenuBackground");
        }

        if (menuRectangle == null)
        {
            menuRectangle = menuBackground.GetComponent<RectTransform>();
        }

        timer = 3.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (MenuFunctionality.isPaused)
        {
            timer -= Time.unscaledDeltaTime;
            if (timer < 0)
            {
                // Random share of randomScale: a draw of 40 with randomScale 2 gives 0.8, so the
                // next delay is maxTime ± 0.8.
                randomizer = randomScale * MenuFunctionality.rnd.Next(0, 100) / 100;

                // Spread is a percentage of the background's size; for example width 800 and a
                // draw of 30 give 240.
                float spawnX = menuRectangle.rect.width * MenuFunctionality.rnd.Next(minSpreadX, maxSpreadX) / 100;
                float spawnY = menuRectangle.rect.height * MenuFunctionality.rnd.Next(minSpreadY, maxSpreadY) / 100;
                if (MenuFunctionality.rnd.Next(0, 2) == 0)
                {
                    spawnX = -spawnX;
                }
                if (MenuFunctionality.rnd.Next(0, 2) == 0)
                {
                    spawnY = -spawnY;
                }

                // offsetX 10 on width 800 adds 80, so a spread of 240 lands at 320, or at -160 if
                // its sign was flipped.
                spawnX += menuRectangle.rect.width * offsetX / 100;
                spawnY += menuRectangle.rect.height * offsetY / 100;

                Vector3 spawnPosition = menuBackground.transform.position + new Vector3(spawnX, spawnY, 0);

                Collider2D collision = Physics2D.OverlapCircle(new Vector2(spawnPosition.x, spawnPosition.y), spawnRectangle.rect.width / 2);
                // When the spot is taken, the timer stays below zero, so the next paused frame
                // tries a new random point.
                if (!collision)
                {
                    GameObject spawnInstance = Instantiate(spawnThis, spawnPosition, Quaternion.Euler(new Vector3(0, 0, 0)));

                    // SetParent keeps the world position by default, so the copy stays where it
                    // spawned.
                    spawnInstance.transform.SetParent(menuBackground.transform);

                    if (MenuFunctionality.rnd.Next(0, 2) == 0)
                    {
                        timer = maxTime + randomizer;
                    }
                    else
                    {
                        timer = maxTime - randomizer;
                    }
                }
            }
        }
    }
}
