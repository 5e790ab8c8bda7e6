// A stand-in for the CN Controls input asset: the two calls the game makes, read from the engine
// stand-in's keyboard with the engine's default axes (arrows for Horizontal and Vertical, Space for
// Jump).
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal")
            {
                return Axis(KeyCode.LeftArrow, KeyCode.RightArrow);
            }
            if (axisName == "Vertical")
            {
                return Axis(KeyCode.DownArrow, KeyCode.UpArrow);
            }
            return 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Jump" && Input.GetKeyDown(KeyCode.Space);
        }

        static float Axis(KeyCode negative, KeyCode positive)
        {
            return (Input.GetKey(positive) ? 1f : 0f) - (Input.GetKey(negative) ? 1f : 0f);
        }
    }
}
