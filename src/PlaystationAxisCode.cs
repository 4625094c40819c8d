/// <summary>
/// The analog inputs of a PlayStation pad that the game reads: the two sticks, the d-pad and the
/// L2 / R2 triggers. PlaystationBaseControl maps each to the Unity axis name it arrives on.
/// </summary>
public enum PlaystationAxisCode
{
	LeftAnalogX,
	LeftAnalogY,
	RightAnalogX,
	RightAnalogY,
	DpadX,
	DpadY,
	L2,
	R2
}
