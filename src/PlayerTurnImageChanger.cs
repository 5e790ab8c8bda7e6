/*
 * Fades a HUD image between enemy and player colours with the turn. The image named
 * Player-HUD-Blue-Img follows object "2" and brightens on turn "2"; any other name follows object
 * "1", and Player-HUD-Red-Img brightens on turn "1". While that player's bullet exists, the timer
 * falls toward the enemy colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTurnImageChanger : MonoBehaviour {

    public Sprite playerTurn;
    public Sprite enemyTurn;
    public Image image;

    private FireShell player;

    public Color playerTurnColor;
    public Color enemyTurnColor;

    public float speed = 1.0f;
    /// <summary>
    /// Not clamped, so it may pass 0 or 1 by one step; Color.Lerp clamps t, so the colour stays in
    /// range.
    /// </summary>
    private float timer = 1.0f;

    // Use this for initialization
    void Start()
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }

        if (playerTurn == null)
        {
            Destroy(this);
        }

        if (gameObject.name == "Player-HUD-Blue-Img")
        {
            player = GameObject.Find("2").GetComponent<FireShell>();
        }
        else
        {
            player = GameObject.Find("1").GetComponent<FireShell>();
        }
    }

	// Update is called once per frame
	void Update () {

        float move = speed * Time.deltaTime;

        // Colour is set before the timer changes, so it lags the timer by one frame.
        image.color = Color.Lerp(enemyTurnColor, playerTurnColor, timer);

        // Only this image's own player is checked.
        if (!player.bulletExists)
        {
            if (gameObject.name == "Player-HUD-Blue-Img")
            {
                if (player.playerTurn == "2")
                {
                    if (timer < 1.0f)
                    {
                        timer += move;
                    }
                }
                else
                {
                    if (timer > 0.0f)
                    {
                        timer -= move;
                    }
                }
            }
            else if (gameObject.name == "Player-HUD-Red-Img")
            {
                if (player.playerTurn == "1")
                {
                    if (timer < 1.0f)
                    {
                        timer += move;
                    }
                }
                else
                {
                    if (timer > 0.0f)
                    {
                        timer -= move;
                    }
                }
            }
        }
        else
        {
            if (timer > 0.0f)
            {
                timer -= move;
            }
        }
	}
}
