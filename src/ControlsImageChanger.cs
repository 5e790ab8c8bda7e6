/*
 * Fades the five on-screen control images in while neither player object ("1" or "2") has a bullet
 * in flight, and fades them out while either does. One shared timer drives the alpha of all five.
 * While they are visible, player 1's playerTurn picks sprite set 1 or 0. Once they are fully faded
 * out, every image shows the empty sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsImageChanger : MonoBehaviour {

    public Image fire;
    public Image left;
    public Image right;
    public Image up;
    public Image down;

    public Sprite[] fireSp;
    public Sprite[] leftSp;
    public Sprite[] rightSp;
    public Sprite[] upSp;
    public Sprite[] downSp;

    public Sprite empty;

    FireShell player1;
    FireShell player2;

    /// <summary>
    /// fullAlpha and noAlpha are the two ends of the Lerp, and timer (0 to 1) picks the point
    /// between them, so a timer of 0.5 gives alpha 0.5.
    /// </summary>
    Color fullAlpha;
    Color noAlpha;
    Color currentColor;

    public float speed = 3.0f;
    float timer = 1.0f;

    // Use this for initialization
    void Start()
    {
        fullAlpha = new Color(1f, 1f, 1f, 1f);
        noAlpha = new Color(1f, 1f, 1f, 0f);

        // Destroy(this) removes only this component and takes effect at the end of the frame, so
        // the Find calls below still run.
        if (fire == null || left == null || right == null || up == null || down == null)
        {
            Destroy(this);
        }

        player1 = GameObject.Find("1").GetComponent<FireShell>();
        player2 = GameObject.Find("2").GetComponent<FireShell>();
    }

    // Update is called once per frame
    void Update () {
        float timeSpeed = speed * Time.deltaTime;

        // The colour applied here uses last frame's timer; the timer change below shows up on the
        // next frame.
        currentColor = Color.Lerp(noAlpha, fullAlpha, timer);

        fire.color = currentColor;
        left.color = currentColor;
        right.color = currentColor;
        up.color = currentColor;
        down.color = currentColor;

        if (player1.bulletExists == false && player2.bulletExists == false)
        {
            if (timer < 1)
            {
                timer += timeSpeed;
            } else
            {
                timer = 1;
            }

            // A turn of "1" picks index 1 and a turn of "2" picks index 0. Any other value leaves
            // the sprites unchanged.
            if (player1.playerTurn == "1")
            {
                fire.sprite = fireSp[1];
                left.sprite = leftSp[1];
                right.sprite = rightSp[1];
                up.sprite = upSp[1];
                down.sprite = downSp[1];
            } else if(player1.playerTurn == "2")
            {
                fire.sprite = fireSp[0];
                left.sprite = leftSp[0];
                right.sprite = rightSp[0];
                up.sprite = upSp[0];
                down.sprite = downSp[0];
            }
        } else
        {
            if (timer > 0)
            {
                timer -= timeSpeed;
            } else
            {
                timer = 0;
            }

            // The images switch to the empty sprite only after they are fully transparent, so the
            // old sprites fade out instead of vanishing.
            if (timer <= 0)
            {
                fire.sprite = empty;
                left.sprite = empty;
                right.sprite = empty;
                up.sprite = empty;
                down.sprite = empty;
            }
        }
       
	}
}
