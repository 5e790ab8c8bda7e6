using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slides the settings panel in and out and loads the saved values into its sliders.
/// </summary>
public class ShowHideList : MonoBehaviour {
    public Slider[] sliders;
    public Text text;
    bool hidden = true;
    private Vector3 startPos;

    // Use this for initialization
    void Start () {
        // Missing keys read as the defaults used by the background, and assigning a value can
        // fire the sliders' change events. The speeds are saved as speeds, so each speed slider
        // gets the value that maps back to its saved speed: sign(speed) * ln(|speed| * 30).
        sliders[0].value = PlayerPrefs.GetFloat("Repeat", 3f);
        float speedX = PlayerPrefs.GetFloat("SlidingSpeedX", 0.05f);
        float speedY = PlayerPrefs.GetFloat("SlidingSpeedY", -0.05f);
        sliders[1].value = speedX == 0f ? 0f : Mathf.Sign(speedX) * Mathf.Log(Mathf.Abs(speedX) * 30f);
        sliders[2].value = speedY == 0f ? 0f : Mathf.Sign(speedY) * Mathf.Log(Mathf.Abs(speedY) * 30f);
        // Slider order must be repeat, speed X, speed Y, background.
        sliders[3].value = PlayerPrefs.GetInt("BackgroundNumber");
        if (text == null)
        {
            text = GetComponentInChildren<Text>();
        }
        startPos = transform.localPosition;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void ShowHide()
    {
        if (hidden)
        {

            // Moves the panel 375 units left from its current position; hiding restores the
            // recorded start position.
            transform.localPosition = new Vector3(transform.localPosition.x - 375, transform.localPosition.y);
            text.text = ">>";
            hidden = false;
        }
        else
        {
            transform.localPosition = startPos;
            text.text = "<<";
            hidden = true;
        }
    }

    
}
