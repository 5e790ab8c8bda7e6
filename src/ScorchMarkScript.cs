/*
 * Keeps a scorch mark hidden until its parent is named "Planet". Then it picks a random sprite and
 * rotation, shows the mark, and removes this script so the choice happens once.
 */
using UnityEngine;

public class ScorchMarkScript : MonoBehaviour {

    public Sprite[] scorchMark;

    SpriteRenderer sr;
    string parentName;
    // Use this for initialization
    void Start () {
        sr = GetComponent<SpriteRenderer>();
        sr.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame until the match, so the object needs a parent the whole time.
        if (this.transform.parent.name == "Planet")
        {
            sr.sprite = scorchMark[MenuFunctionality.rnd.Next(0, scorchMark.Length)];

            this.transform.rotation = Quaternion.Euler(0, 0, MenuFunctionality.rnd.Next(0, 360));

            sr.enabled = true;
            Destroy(this);
        }
    }

    void FixedUpdate()
    {
        
    }
}
