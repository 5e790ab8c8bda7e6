using UnityEngine;

/// <summary>
/// Moves this object at the menu background's sliding speed, converted to world units.
/// </summary>
public class MoveSpeed : MonoBehaviour {

    public float movementX;
    public float movementY;
    public float moveByX;
    public float moveByY;
    public SlidingSpriteBackground menuBackground;

	// Use this for initialization
	void Start () {
	    if (menuBackground == null)
        {
            menuBackground = GameObject.Find("MenuBackground").GetComponent<SlidingSpriteBackground>();
        }
    

        // Zero in the inspector means derive it from the background: speed × texture width (height
        // for Y) ÷ repeat, negated. For example 0.1 × 1024 ÷ 4 gives -25.6 per second.
        if (movementX == 0)
        {
            movementX = (-menuBackground.slidingSpeedX * menuBackground.backgroundRenderer.texture.width) / (menuBackground.repeat);
        }
        if (movementY == 0)
        {
            movementY = (-menuBackground.slidingSpeedY * menuBackground.backgroundRenderer.texture.height) / (menuBackground.repeat);
        }
    }
	
	// Update is called once per frame
	void Update () {

        // Moves only while paused, on unscaled time. The speed is recomputed every frame, which
        // replaces any inspector value.
        if (MenuFunctionality.isPaused)
        {
            movementX = (-menuBackground.slidingSpeedX * menuBackground.backgroundRenderer.texture.width) / (menuBackground.repeat);
            movementY = (-menuBackground.slidingSpeedY * menuBackground.backgroundRenderer.texture.height) / (menuBackground.repeat);

            moveByX = movementX * Time.unscaledDeltaTime;
            moveByY = movementY * Time.unscaledDeltaTime;

            transform.position += new Vector3(moveByX, moveByY, 0);
        }
	}
}
