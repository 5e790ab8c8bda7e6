/*
 * Tiles a chosen background texture across a RawImage and scrolls it by moving the UV rectangle.
 * Settings are read from PlayerPrefs in Start and written back by the slider callbacks, which also
 * change the live values Update uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlidingSpriteBackground : MonoBehaviour {
    public Sprite[] backgrounds;
    public RawImage backgroundRenderer;
    public float repeat = 3;
    public float slidingSpeedX = 0.05f;
    public float slidingSpeedY = -0.05f;
    private float moveByX;
    private float moveByY;
    private Resolution res;
    private Sprite background;
    private float oldRep;
    private float horizontalTiles;
    private float verticalTiles;
    private int vTiles;
    private int hTiles;
    // Use this for initialization
    void Start()
    {
        repeat = PlayerPrefs.GetFloat("Repeat", 3f);
        slidingSpeedX = PlayerPrefs.GetFloat("SlidingSpeedX", 0.05f);
        slidingSpeedY = PlayerPrefs.GetFloat("SlidingSpeedY", -0.05f);
        int backgrId = PlayerPrefs.GetInt("BackgroundNumber", 0);
        res = Screen.currentResolution;
        background = backgrounds[backgrId];

        // Tile counts are screen pixels over texture pixels times repeat: a 1920-pixel-wide
        // screen, a 512-pixel texture and repeat 3 give 11.25 tiles.
        horizontalTiles = (float)Screen.width / background.texture.width;
        verticalTiles = (float)Screen.height / background.texture.height;
        verticalTiles = verticalTiles * repeat;
        backgroundRenderer.texture = background.texture;
        horizontalTiles = horizontalTiles * repeat;
        backgroundRenderer.uvRect = new Rect(0, 0, horizontalTiles, verticalTiles);
        oldRep = repeat;
    }

    // Update is called once per frame
    void Update() {
        // Scrolling runs only while MenuFunctionality.isPaused is true and uses unscaled time, so
        // it continues when Time.timeScale is zero.
        if (MenuFunctionality.isPaused)
        {
            moveByX += (slidingSpeedX) * Time.unscaledDeltaTime;
            moveByY += (slidingSpeedY) * Time.unscaledDeltaTime;
            backgroundRenderer.uvRect = new Rect((moveByX), moveByY, horizontalTiles, verticalTiles);
            // Tile counts are recomputed after the uvRect is set, so a new resolution or repeat
            // value shows from the next frame.
            if (res.height != Screen.currentResolution.height || res.width != Screen.currentResolution.width || oldRep != repeat)
            {
                horizontalTiles = (float)Screen.width / background.texture.width;
                verticalTiles = (float)Screen.height / background.texture.height;
                verticalTiles = verticalTiles * repeat;
                backgroundRenderer.texture = background.texture;
                horizontalTiles = horizontalTiles * repeat;
                oldRep = repeat;
            }
        }
    }
    public void SetRepeat(Slider slider)
    {
        repeat = slider.value;
        PlayerPrefs.SetFloat("Repeat", repeat);
    }
    public void SetSpeedX(Slider slider)
    {
        float val = slider.value;        
        // Slider value v maps to sign(v) times exp(|v|) over 30, with |v| up to 0.03 giving zero;
        // v = 1 gives about 0.0906 and v = -1 about -0.0906.
        if (val > 0.03f) {
            slidingSpeedX = Mathf.Exp(val);
        }
        else if (val < -0.03f)
        {
            val = Mathf.Abs(val);
            slidingSpeedX = -Mathf.Exp(val);
        }
        else {
            slidingSpeedX = 0f;
        }
        slidingSpeedX = slidingSpeedX / 30f;
        PlayerPrefs.SetFloat("SlidingSpeedX", slidingSpeedX);
    }
    public void SetSpeedY(Slider slider)
    {
        // Same mapping as SetSpeedX, for the vertical axis.
        float val = slider.value;
        if (val > 0.03f)
        {
            slidingSpeedY = Mathf.Exp(val);
        }
        else if (val < -0.03f)
        {
            val = Mathf.Abs(val);
            slidingSpeedY = -Mathf.Exp(val);
        }
        else {
            slidingSpeedY = 0f;
        }
        slidingSpeedY = slidingSpeedY / 30f;
        PlayerPrefs.SetFloat("SlidingSpeedY", slidingSpeedY);
    }
    public void SetBackground(Slider slider)
    {
        // The slider value is truncated to an index into backgrounds and saved for the next Start.
        background = backgrounds[(int)slider.value];
        backgroundRenderer.texture = background.texture;
        PlayerPrefs.SetInt("BackgroundNumber", (int)slider.value);
    }
}
