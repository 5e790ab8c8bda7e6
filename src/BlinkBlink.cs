/*
 * Pulses an Image's alpha back and forth between transparent and opaque at speed units per second.
 * It uses the Image on this object when none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkBlink : MonoBehaviour
{

    public Image img;
    public float speed = 3.0f;

    float timer = 1.0f;
    bool increaseCheck = false;
    void Start()
    {
        if (img == null)
        {
            img = this.GetComponent<Image>();
        }
    }
    void Update()
    {

        img.color = new Color(1, 1, 1, timer);
        if (increaseCheck == true)
        {
            // The timer can pass 1, or drop below 0, by up to one frame's step before the
            // direction flips.
            timer += (speed * Time.deltaTime);
            if (timer >= 1f)
            {
                increaseCheck = false;
            }
        }
        else
        {
            timer -= (speed * Time.deltaTime);
            if (timer <= 0.0f)
            {
                increaseCheck = true;
            }
        }
    }
}
