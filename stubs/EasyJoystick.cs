// Stand-in for the EasyTouch asset's on-screen stick: the host sets JoystickTouch as the player pushes it
// (x and y from -1 to 1).
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public Vector2 JoystickTouch;
}
