/// <summary>
/// Who plays a slot: a person or the computer. Human is the default, so a reset slot is a
/// person's.
/// </summary>
public enum PlayerType
{
	Human,
	Computer
}
