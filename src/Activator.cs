using UnityEngine;

public class Activator : MonoBehaviour {

    public SpriteRenderer sr;
    public Sprite[] backgrounds;
	// Use this for initialization
	void Start () {

        // Next excludes its upper bound, so any background can be picked; an empty array throws
        // here.
        sr.sprite = backgrounds[MenuFunctionality.rnd.Next(0, backgrounds.Length)];
        // The renderer is shown only after a sprite has been assigned.
        sr.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
