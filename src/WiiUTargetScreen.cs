/// <summary>
/// The two screens a Wii U camera can draw to: the television and the gamepad's own screen.
/// </summary>
public enum WiiUTargetScreen
{
	TV,
	Gamepad
}
