/*
 * Switches the Flow spawner and its checkbox image on or off together, saving the choice under the
 * "FlowCheck" preference.
 */
using UnityEngine;
using UnityEngine.UI;


public class FlowDisableEnable : MonoBehaviour {

    public Flow flow;
    public Image checkBox;
    private int check;
	// Use this for initialization
	void Start () {
		// With no Flow assigned the toggle disables itself and stops here.
		if (flow == null)
        {
            enabled = false;
            return;
        }
        if (checkBox == null)
        {
            // Falls back to the first Image on this object or its children.
            checkBox = GetComponentInChildren<Image>();
        }
        // A missing key reads as 1, so Flow starts enabled.
        check = PlayerPrefs.GetInt("FlowCheck", 1);
        if (check == 0)
        {
            flow.enabled = false;
            checkBox.enabled = false;
        }
        else
        {
            flow.enabled = true;
            checkBox.enabled = true;
        }


    }

    // Update is called once per frame
    void Update () {
		
	}

    public void FlowEnableDisable()
    {
        // The toggle reads the saved preference rather than a field, so the stored value decides
        // the next state.
        check = PlayerPrefs.GetInt("FlowCheck", 1);
        if (check == 0)
        {
            PlayerPrefs.SetInt("FlowCheck", 1);
            flow.enabled = true;
            checkBox.enabled = true;
        }
        else
        {
            PlayerPrefs.SetInt("FlowCheck", 0);
            flow.enabled = false;
            checkBox.enabled = false;
        }
    }
}
