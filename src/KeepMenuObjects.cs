using UnityEngine;

public class KeepMenuObjects : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps the object named "MainMenuKeepAlive" across scene loads; other scripts find it by
        // that name.
        DontDestroyOnLoad(GameObject.Find("MainMenuKeepAlive"));
	}
}
