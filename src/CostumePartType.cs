/// <summary>
/// Where a costume piece is worn. The names are part of the costume name keys in the text table
/// ("Costume_Head_…", "Costume_Body_…").
/// </summary>
public enum CostumePartType
{
	Head,
	Body
}
