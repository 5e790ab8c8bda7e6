using UnityEngine;

public class DisableOnLaunch : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Start runs only once, so the object can be activated again later without hiding itself.
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
