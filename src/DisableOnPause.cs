/*
 * Watches the shared MenuFunctionality.isPaused flag and acts only when it changes. On pausing it
 * deactivates every listed object, and on unpausing it reactivates them all. Comparing against
 * lastValue avoids calling SetActive every frame.
 */
using UnityEngine;

public class DisableOnPause : MonoBehaviour
{

    public GameObject[] disableThese;

    bool lastValue;

    void Start()
    {
        lastValue = MenuFunctionality.isPaused;
    }

    // Update is called once per frame
    void Update()
    {
        if (lastValue != MenuFunctionality.isPaused) {
            if (MenuFunctionality.isPaused == true)
            {
                for (int i = 0; i < disableThese.Length; i++)
                {
                    disableThese[i].SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < disableThese.Length; i++)
                {
                    disableThese[i].SetActive(true);
                }
            }

            lastValue = MenuFunctionality.isPaused;
        }
    }
}
