/// <summary>
/// Button states use distinct bit values, idle 1 and pressed 2, so they can be combined as flags.
/// </summary>
public enum ButtonState
{
	idle = 1 << 0,
	pressed = 1 << 1,
}
