using UnityEngine;

/// <summary>
/// One costume piece: the part it is worn on and its title, from which player select builds the
/// key of its shown name. Each piece is a single shared object (see Costumes), so pieces are
/// compared by reference.
/// </summary>
public class CostumeData
{
	private CostumePartType _CostumeType;
	private string _Title;

	public CostumeData(CostumePartType costumeType, string title)
	{
		_CostumeType = costumeType;
		_Title = title;
	}

	public CostumePartType CostumeType
	{
		get
		{
			return _CostumeType;
		}
	}

	public string Title
	{
		get
		{
			return _Title;
		}
	}
}
