using UnityEngine;

public class RotateThis : MonoBehaviour {

    public float angle;
    public float scale;

    Vector3 rotation;

    void Awake()
    {
        //Let's make this object constantly rotate on the Z axis.
        //We will do this as a random rotational direction
        if (this.angle == 0)
        {
            // Only when angle is 0: scale defaults to 2–4 with a random sign, and angle becomes ±1
            // plus a tenth of scale. That gives 0.6–1.4 degrees per frame either way; for example,
            // -1 + 0.3 = -0.7.
            if (scale == 0)
            {
                scale = MenuFunctionality.rnd.Next(2, 5);
            }
            if (MenuFunctionality.rnd.Next(1, 3) == 1)
            {
                scale *= -1;
            }
            angle = MenuFunctionality.rnd.Next(1, 3);
            if (angle == 2)
            {
                angle = -1;
            }
            angle += 0.1f * scale;
        }
        rotation = new Vector3(0, 0, angle);
    }

    // Update is called once per frame
    void Update () {
        rotation = new Vector3(0, 0, angle);
        // The rotation is per frame, not scaled by time.
        this.gameObject.transform.Rotate(rotation);
	}
}
