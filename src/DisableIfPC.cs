using UnityEngine;

public class DisableIfPC : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object only on mobile platforms; anywhere else it is hidden at start.
		if (!Application.isMobilePlatform)
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
