/*
 * Turns its object every frame while the game is not paused, using its own up, forward and right
 * directions as rotation vectors. The step is per frame and is not scaled by time.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!MenuFunctionality.isPaused) {
			gameObject.transform.Rotate (transform.up);
			gameObject.transform.Rotate (transform.forward);
			gameObject.transform.Rotate (transform.right);
		}
	}
}
