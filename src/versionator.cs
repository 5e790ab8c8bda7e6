using UnityEngine;
using UnityEngine.UI;

public class versionator : MonoBehaviour {

    
    public Text text;

	// Use this for initialization
	void Start () {
        if (text == null)
        {
            text = GetComponent<Text>();
        }

        // Application.version is the project's version string; the label always says Demo.
        text.text = "Demo Version " + Application.version;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
