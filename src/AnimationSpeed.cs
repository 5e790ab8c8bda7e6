using UnityEngine;

public class AnimationSpeed : MonoBehaviour {

    public Animator animator;
    public float animationSpeedScale = 0.1F;
	// Use this for initialization
	void Start () {
        animator.speed = animationSpeedScale;
	}
	
	// Update is called once per frame
	void Update () {
        // Reapplied every frame so that changing the scale during play takes effect; 0.1 plays at
        // a tenth of normal speed.
        animator.speed = animationSpeedScale;
	}
}
