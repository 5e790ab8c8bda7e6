/*
 * Moves the object around four fixed local points in a loop, as a turn marker. Speed becomes 5
 * when no shell is in flight and fs1.playerTurn matches this indicator's name, and 0 while any
 * shell exists. The target index moves to the next point only once the object has reached the
 * current one exactly.
 */
using UnityEngine;

public class TurnIndicator : MonoBehaviour {

    public SpriteRenderer sr;
    private Vector2[] lineToRender;
    /// <summary>
    /// Stays at its last value when neither turn branch matches.
    /// </summary>
    private float speed;

    private int i;

    FireShell fs1;
    FireShell fs2;

    void Start()
    {
        lineToRender = new Vector2[4];

        lineToRender[0] = new Vector2(2.2f, -0.7f);
        lineToRender[1] = new Vector2(3.0f, 0.7f);
        lineToRender[2] = new Vector2(-2.2f, 0.7f);
        lineToRender[3] = new Vector2(-3.0f, -0.7f);

        fs1 = GameObject.Find("1").GetComponent<FireShell>();
        fs2 = GameObject.Find("2").GetComponent<FireShell>();
    }

    void Update()
    {
        if (!fs1.bulletExists && !fs2.bulletExists)
        {
            if (fs1.playerTurn == "1" && gameObject.name == "Interfacinator1")
            {
                speed = 5.0f;
            }
            else if (fs1.playerTurn == "2" && gameObject.name == "Interfacinator2")
            {
                speed = 5.0f;
            }
        }
        else
        {
            speed = 0.0f;
        }

        float move = speed * Time.deltaTime;
        Vector2 target = lineToRender[i];

        transform.localPosition = Vector2.MoveTowards(transform.localPosition, target, move);

        // Exact equality holds because MoveTowards returns the target itself once it is within one
        // step.
        if (transform.localPosition.x == target.x)
        {
            if (transform.localPosition.y == target.y)
            {
                if (i < 3)
                {
                    i += 1;
                }
                else
                {
                    i = 0;
                }
            }
        }
    }
}
