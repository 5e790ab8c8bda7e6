using UnityEngine;

/// <summary>
/// Hides this object at Start in single-player; later mode changes do not bring it back.
/// </summary>
public class DisableIfSinglePlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Checked only once, at Start.
        if (MenuFunctionality.singlePlayer)
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
