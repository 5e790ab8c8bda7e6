using UnityEngine;

public class TurnTurn : MonoBehaviour
{

    int scale;
    float angle;
    Vector3 rotation;


    void Awake()
    {
        //Let's make this object constantly rotate on the Z axis
        scale = MenuFunctionality.rnd.Next(1, 10);
        // A scale of 1–9 gives 0.02 to 0.18 degrees per frame, always in the same direction.
        angle = 0.02f * scale;
        rotation = new Vector3(0, 0, angle);
    }

    // Update is called once per frame
    void Update()
    {
        this.gameObject.transform.Rotate(rotation);
    }
}
