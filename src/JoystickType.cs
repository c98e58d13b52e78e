/// <summary>
/// Three named joystick modes; no behaviour for them is defined here.
/// </summary>
public enum JoystickType
{
    Fixed,
    Floating,
    Dynamic
}
