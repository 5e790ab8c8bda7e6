/*
 * Shows a picture-in-picture frame while either player's shell is in flight, fading it with one
 * shared timer. While a bullet exists the timer climbs to 1 and the tint follows the turn, red in
 * single-player. Otherwise the timer falls to 0, the alpha is capped by it, and the sprite is
 * cleared at zero. Resize sizes the frame from bulletCam's viewport rect and the screen size, and
 * runs again whenever the screen size changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PipImageChanger : MonoBehaviour {

    public Image pipImage;

    public Sprite empty;
    public Sprite pip;

    public Camera bulletCam;

    private Vector2 screenSize;
    private Vector2 oldScreenSize;

    FireShell player1;
    FireShell player2;

    public Color red;
    public Color blue;

    Color fullAlpha;
    Color noAlpha;

    Color currentRedColor;
    Color currentBlueColor;

    public RectTransform pipRect;

    public float speed = 3.0f;
    /// <summary>
    /// Fade level from 0 to 1; it starts full.
    /// </summary>
    private float timer = 1.0f;

    public float widthMult = 2.0f;
    public float heightMult = 2.65f;

	// Use this for initialization
	void Start () {
        pipImage.enabled = false;

        fullAlpha = new Color(1, 1, 1, 1);
        noAlpha = new Color(1, 1, 1, 0);

        // Destroy takes effect at the end of the frame, so the rest of Start still runs.
        if (pip == null)
        {
            Destroy(this);
        }        

        player1 = GameObject.Find("1").GetComponent<FireShell>();
        player2 = GameObject.Find("2").GetComponent<FireShell>();

        screenSize = new Vector2(Screen.width, Screen.height);
        oldScreenSize = screenSize;
        Resize();
    }
	
	// Update is called once per frame
	void Update () {
        // Scaled time, so the fade stops while the time scale is 0.
        float move = speed * Time.deltaTime;

        if (player1.bulletExists || player2.bulletExists)
        {
            currentRedColor = Color.Lerp(noAlpha, red, timer);
            currentBlueColor = Color.Lerp(noAlpha, blue, timer);

            if (MenuFunctionality.isPaused)
            {
                pipImage.sprite = empty; 
            }
            else
            {
                pipImage.sprite = pip;
            }

            if (timer < 1.0f)
            {
                timer += move;
            }
            else
            {
                timer = 1.0f;
            }

            if (MenuFunctionality.singlePlayer)
            {
                pipImage.color = currentRedColor;
            }
            else
            {
                // Turn "2" tints red and turn "1" blue; any other value leaves the last colour
                // unchanged.
                if (player1.playerTurn == "2")
                {
                    pipImage.color = currentRedColor;
                }
                else if (player1.playerTurn == "1")
                {
                    pipImage.color = currentBlueColor;
                }
            }
        }
        else
        {
            if (timer > 0.0f)
            {
                timer -= move;
            }
            else
            {
                timer = 0.0f;
            }

            // The last tint fades out with the timer.
            Color fading = pipImage.color;
            // Mathf.Min only lowers alpha, so a frame that was already dimmer is not brightened
            // again.
            fading.a = Mathf.Min(fading.a, timer);
            pipImage.color = fading;

            if (timer <= 0.0f)
            {
                pipImage.sprite = empty;
            }
        }

        screenSize = new Vector2(Screen.width, Screen.height);
        if (screenSize != oldScreenSize)
        {
            print(screenSize + "//" + oldScreenSize);
            Resize();
        }
    }

    void Resize()
    {
        // Width is (viewport x × widthMult + viewport width) × screen width; for example x 0.1,
        // width 0.3 and the default 2 on a 1920 screen give (0.2 + 0.3) × 1920 = 960.
        pipRect.sizeDelta = new Vector2((bulletCam.rect.position.x * widthMult + bulletCam.rect.width) * screenSize.x, ((bulletCam.rect.position.y * heightMult) + bulletCam.rect.height) * screenSize.y);
        oldScreenSize = screenSize;
    }
}
