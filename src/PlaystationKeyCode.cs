/// <summary>
/// The buttons of a PlayStation pad that the game reads. PlaystationBaseControl maps each to the
/// Unity joystick button it arrives on.
/// </summary>
public enum PlaystationKeyCode
{
	Cross,
	Circle,
	Square,
	Triangle,
	L1,
	R1,
	Start
}
