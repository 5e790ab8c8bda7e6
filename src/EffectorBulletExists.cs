/*
 * Starts the point effector disabled and flips it each time player "1"'s bulletExists flag changes
 * value.
 */
using UnityEngine;

public class EffectorBulletExists : MonoBehaviour {
    FireShell player;
    public PointEffector2D pe2d;
    bool bulletExists;
    // Use this for initialization
    void Start () {
        pe2d.enabled = false;
        player = GameObject.Find("1").GetComponent<FireShell>();
        bulletExists = player.bulletExists;
    }
	
	// Update is called once per frame
	void Update () {
		// Polled every frame; only a change in the flag toggles the effector.
		if (bulletExists != player.bulletExists)
        {
            pe2d.enabled = !pe2d.enabled;
            bulletExists = player.bulletExists;
        }

	}
}
