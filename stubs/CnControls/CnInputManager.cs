// Stand-in for the CN Controls on-screen joystick plug-in: it reads the engine's Input, which the start program sets.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
        public static bool GetButton(string buttonName) => Input.GetButton(buttonName);
    }
}
