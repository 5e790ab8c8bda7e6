/*
 * Spawns copies of a prefab at random points around the menu background on a timer that runs in
 * unscaled time. The spawn area is shifted along the background's scroll: offsets are the texture
 * size divided by SlidingSpriteBackground.repeat, corrected for screen aspect, times its sliding
 * speeds. Start also sets MenuFunctionality.isPaused, which the background checks before
 * scrolling.
 */
using UnityEngine;
using UnityEngine.UI;

public class Flow : MonoBehaviour {

    public GameObject spawnThis;
    public GameObject menuBackground;
    public SlidingSpriteBackground menuSliding;
    public RectTransform menuRectangle;
    private RectTransform spawnRectangle;
    public int minSpreadX = 15;
    public int maxSpreadX = 45;
    public int minSpreadY = 15;
    public int maxSpreadY = 45;
    public int offsetX;
    public int offsetY;
    public float randomScale;
    public float maxTime = 5;
    private float randomizer;
    private float timer;
    private float offsetScaleX;
    private float offsetScaleY;
    private float offsetScaleStartX;
    private float offsetScaleStartY;
    private Resolution res;
    void Start()
    {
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
        offsetScaleStartX = menuBackground.GetComponent<RawImage>().texture.width;
        offsetScaleStartY = menuBackground.GetComponent<RawImage>().texture.height;
        offsetScaleX = offsetScaleStartX/menuSliding.repeat;
        offsetScaleY = offsetScaleStartY / menuSliding.repeat;
        res = Screen.currentResolution;
        MenuFunctionality.isPaused = true;
        if (spawnThis == null)
        {
            // Removes only this component; the offsets and isPaused set above remain.
            Destroy(this);
            return;
        }
        spawnRectangle = spawnThis.GetComponent<RectTransform>();

        // The first spawn comes three seconds after start.
        timer = 3f;

        // A screen taller than it is wide stretches the Y offset, any other the X offset.
        if (((float)Screen.currentResolution.height/Screen.currentResolution.width) > 1)
        {
            offsetScaleY = offsetScaleY * Screen.currentResolution.height / Screen.currentResolution.width;

        }
        else
        {
            offsetScaleX = (offsetScaleX) * Screen.currentResolution.height / Screen.currentResolution.width;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Offsets are rebuilt only when the resolution changes, as Start builds them.
        if (res.height != Screen.currentResolution.height || res.width != Screen.currentResolution.width)
        {
            offsetScaleX = offsetScaleStartX / menuSliding.repeat;
            offsetScaleY = offsetScaleStartY / menuSliding.repeat; 
            if (((float)Screen.currentResolution.height / Screen.currentResolution.width) > 1)
            {
                offsetScaleY = offsetScaleY * Screen.currentResolution.height / Screen.currentResolution.width;

            }
            else
            {
                offsetScaleX =offsetScaleX * Screen.currentResolution.height / Screen.currentResolution.width;
            }
        res = Screen.currentResolution;
        }
        // Example: a 512-pixel texture with repeat 4 gives 128, times 0.5625 on a 1920x1080 screen
        // gives 72; a speed of 0.05 then yields 3.6, truncated to 3, shifting spawns by 3% of the
        // screen.
        offsetX = (int)(menuSliding.slidingSpeedX*offsetScaleX);
        offsetY = (int)(menuSliding.slidingSpeedY*offsetScaleY);
        timer -= Time.unscaledDeltaTime;
        if (timer < 0)
        {
            randomizer = randomScale * MenuFunctionality.rnd.Next(0, 100)/100f;
            // Next's upper bound is exclusive, so with the defaults each axis lands 15 to 44
            // percent of the screen from the background's position, on a random side.
            float x = Screen.width * MenuFunctionality.rnd.Next(minSpreadX, maxSpreadX) / 100f;
            float y = Screen.height * MenuFunctionality.rnd.Next(minSpreadY, maxSpreadY) / 100f;
            if (MenuFunctionality.rnd.Next(0, 2) == 0)
            {
                x = -x;
            }
            if (MenuFunctionality.rnd.Next(0, 2) == 0)
            {
                y = -y;
            }
            x += Screen.width*offsetX / 100f;
            y += Screen.height*offsetY / 100f;
            Vector3 spawnPosition = menuBackground.transform.position + new Vector3(x, y, 0);
            // The radius is the prefab's rect width; if anything overlaps, nothing spawns and the
            // timer stays below zero, so the check repeats next frame.
            Collider2D colCheck = Physics2D.OverlapCircle(new Vector2(spawnPosition.x, spawnPosition.y), spawnRectangle.rect.width);
            if (!colCheck)
            {
                GameObject spawnInstance = Instantiate(spawnThis, spawnPosition, Quaternion.Euler(new Vector3(0, 0, 0)));
                spawnInstance.transform.SetParent(transform);
                // The next delay is maxTime plus or minus randomizer, which stays below
                // randomScale: with maxTime 5 and randomScale 2 it falls between 3.02 and 6.98
                // seconds.
                if (MenuFunctionality.rnd.Next(0, 2) == 0)
                {
                    timer = maxTime + randomizer;
                }
                else {
                    timer = maxTime - randomizer;
                }
            }
        }
    }
}
