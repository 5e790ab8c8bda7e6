/*
 * Keeps a distance label visible exactly when its arrow image is, and formats the distance it
 * shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistanceText : MonoBehaviour {
    public Image img;
    public Text distance;
    // Use this for initialization
    void Start () {
        if (img == null)
        {
            img = GetComponent<Image>();
        }
        if (distance == null)
        {
            distance = GetComponentInChildren<Text>();
        }
        if (img.enabled)
        {
            distance.enabled = true;
        }
        else
        {
            distance.enabled = false;
        }


    }
	
	// Update is called once per frame
	void Update () {
        if (img.enabled)
        {
            distance.enabled = true;
        }
        else
        {
            distance.enabled = false;
        }
        
	}
    internal void SetDistanceText(float distanceAmount)
    {
        // The "000" format pads to three digits and rounds, so 12.3 shows as "012"; larger values
        // are not cut.
        distance.text = distanceAmount.ToString("000");
    }
}
