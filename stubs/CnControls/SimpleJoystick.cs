// Stand-in for CnControls' on-screen joystick: two axes whose Value the host sets from touch input.
using UnityEngine;

namespace CnControls
{
    public class VirtualAxis
    {
        public float Value;
    }

    public class SimpleJoystick : MonoBehaviour
    {
        public VirtualAxis HorizintalAxis = new VirtualAxis();
        public VirtualAxis VerticalAxis = new VirtualAxis();
    }
}
