// Stand-in for a phone's touch pads: the sticks read the ordinary input axes.
using UnityEngine;

public static class XperiaInput
{
    public static Vector2 LeftStick { get { return new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")); } }
    public static Vector2 RightStick { get { return new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")); } }
}
