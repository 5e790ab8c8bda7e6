using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMenu : MonoBehaviour {


    public string sceneName = "TestSceneStartup";

    // Use this for initialization
    void Start () {
        // Loads the named scene in the background as soon as this object starts.
        SceneManager.LoadSceneAsync(sceneName);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
