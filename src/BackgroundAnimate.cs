/*
 * Per-frame hook with an empty body, so it changes nothing.
 */
using UnityEngine;

public class BackgroundAnimate : MonoBehaviour {

	void Update () {
	}
}
