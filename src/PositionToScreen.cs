/*
 * Places ship "1" at 5% and ship "2" at 95% of the camera viewport's width, both at world y 0 and
 * z 0. Objects with any other name stay where they are.
 */
using UnityEngine;

public class PositionToScreen : MonoBehaviour {

    void Start()
    {
        if (this.gameObject.name == "1")
        {
            Vector3 worldPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.05f, 0, 0));
            this.transform.position = new Vector3(worldPosition.x, 0, 0);

        }  else if (this.gameObject.name == "2")
        {
            Vector3 worldPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.95f, 0, 0));
            this.transform.position = new Vector3(worldPosition.x, 0, 0);
        }
    }

    void Update()
    {
		
	}
}
