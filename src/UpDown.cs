/*
 * Swaps an arrow sprite and its label on the frame after SpriteChange is called: the down sprite
 * reads "Show" and the up sprite reads "Hide".
 */
using UnityEngine;
using UnityEngine.UI;

public class UpDown : MonoBehaviour {

    public Sprite upSprite;
    public Sprite downSprite;
    public Image arrowImage;
    public Text arrowText;


    bool spriteChange;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (spriteChange)
        {
            if (arrowImage.sprite == upSprite)
            {
                arrowImage.sprite = downSprite;
                arrowText.text = "Show";
            }
            else
            {
                arrowImage.sprite = upSprite;
                arrowText.text = "Hide";
            }

            spriteChange = false;
        }
	}

    /// <summary>
    /// Private, so it is reached by message, for example by EndGameMenuFunctions.ShowHide
    /// broadcasting "SpriteChange".
    /// </summary>
    void SpriteChange()
    {
        spriteChange = true;
    }
}
