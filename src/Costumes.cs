using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The costume pieces players step through in player select, one list per part, each list
/// starting with "None"; and the head that computer players always wear, which is in no list.
/// </summary>
public static class Costumes
{
	private static List<CostumeData> _HeadCostumes = new List<CostumeData>
	{
		new CostumeData(CostumePartType.Head, "None"),
		new CostumeData(CostumePartType.Head, "Top Hat"),
		new CostumeData(CostumePartType.Head, "Crown"),
		new CostumeData(CostumePartType.Head, "Viking Helmet"),
		new CostumeData(CostumePartType.Head, "Party Hat"),
		new CostumeData(CostumePartType.Head, "Sombrero"),
		new CostumeData(CostumePartType.Head, "Helmet [Space]")
	};

	private static List<CostumeData> _BodyCostumes = new List<CostumeData>
	{
		new CostumeData(CostumePartType.Body, "None"),
		new CostumeData(CostumePartType.Body, "Bow Tie"),
		new CostumeData(CostumePartType.Body, "Cape"),
		new CostumeData(CostumePartType.Body, "Scarf"),
		new CostumeData(CostumePartType.Body, "Life Ring"),
		new CostumeData(CostumePartType.Body, "Tuxedo")
	};

	private static CostumeData _AICostume = new CostumeData(CostumePartType.Head, "Robot");

	/// <summary>
	/// The head of every computer player; always the same object.
	/// </summary>
	public static CostumeData GetAICostume()
	{
		return _AICostume;
	}

	/// <summary>
	/// Steps costume one piece along the part's list in the direction, wrapping around at the ends.
	/// A costume not in the list (none chosen yet, or the computer's head) counts as "None", so
	/// None gives "None", Right the first real piece and Left the last. False, with costume
	/// unchanged, when the part has no pieces.
	/// </summary>
	public static bool GetCostumeData(CostumePartType costumeType, PlayerSettingsItemDirection direction, ref CostumeData costume)
	{
		List<CostumeData> costumes = GetCostumes(costumeType);
		if (costumes.Count == 0)
		{
			return false;
		}

		int index = Mathf.Max(costumes.IndexOf(costume), 0);
		index = (index + (int)direction + costumes.Count) % costumes.Count;
		costume = costumes[index];
		return true;
	}

	private static List<CostumeData> GetCostumes(CostumePartType costumeType)
	{
		if (costumeType == CostumePartType.Head)
		{
			return _HeadCostumes;
		}
		return _BodyCostumes;
	}
}
