/*
 * Costume picker for one part: the head, or otherwise the body. On enable it loads the player's
 * saved piece, repairs a head left on the AI costume, and applies it with no direction. The left
 * and right arrows step to the neighbouring costume. Each accepted change updates the preview
 * player, the stored player settings and the localized label.
 */
using UnityEngine;

public class PlayerCostumeSelector : PlayerSettingsItem
{
	[SerializeField]
	private CostumePartType _CostumeType;

	[SerializeField]
	private UILabel _CostumeLabel;

	// this is used for each user's selected costume
	private CostumeData costume;

	/// <summary>
	/// The adjust sound plays for any key that reaches here, though only the left and right arrows
	/// change the costume.
	/// </summary>
	private void OnSelect(KeyCode key)
	{
		SingletonBase<SFXManager>.Instance.PlaySound ("SFX_UI_AdjustCostumeOrColour", 0.5f);
		switch (key)
		{
		case KeyCode.RightArrow:
			ChangeCostume(PlayerSettingsItemDirection.Right);
			break;
		case KeyCode.LeftArrow:
			ChangeCostume(PlayerSettingsItemDirection.Left);
			break;
		}
    }

	protected override void OnEnable ()
	{
		base.OnEnable ();
		if (_CostumeType == CostumePartType.Head)
		{
			if (ParentSelectItem.Settings._HeadCostume == Costumes.GetAICostume())
			{
				// this is incorrectly assigned to the AI costume, you've probably entered back from the costume select
				PlayerSettingsContainer.ResetPlayerCostumes(_PlayerIndex);
			}
			costume = ParentSelectItem.Settings._HeadCostume;
		}
		else
		{
			costume = ParentSelectItem.Settings._BodyCostume;
		}
		ChangeCostume(PlayerSettingsItemDirection.None);
	}

	private void ChangeCostume(PlayerSettingsItemDirection direction)
	{

		// Without a preview player nothing changes, but the arrow highlight still runs.
		if (_DummyObject != null)
		{
			// GetCostumeData takes costume by ref and can replace it; the preview, settings and
			// label are updated only when it returns true.
			if (Costumes.GetCostumeData(_CostumeType, direction, ref costume))
			{
				_DummyObject.SetCostumePiece(costume);
				PlayerSettingsContainer.SetCostume(_PlayerIndex, costume, _CostumeType);
				if (_CostumeLabel != null)
				{
					_CostumeLabel.text = Localization.Get(GetTitleKey(costume));
				}
			}
		}
		HighlightDirectionalArrow(direction);
	}

	private string GetTitleKey(CostumeData costume)
	{
		// A title of exactly "None" maps to a fixed key before any stripping.
		if (costume.Title == "None")
		{
			return  "Costume_None";
		}
		// The title is passed through StripCharacters with a space and both square brackets. The
		// key is then built as "Costume_", the costume type, an underscore and the stripped title.
		char[] removableCharacters = new char[] { ' ', '[', ']' };
		string title = StringFormatter.StripCharacters(costume.Title, removableCharacters);
		return "Costume_" + costume.CostumeType + "_" + title;
	}

	protected override void OnHighlight ()
	{
		base.OnHighlight ();
	}

	public override void Reset (bool keepSettings)
	{
		// Clears this item's highlight before the base reset.
		HighlightItem.SetToUnhighlight();
		base.Reset (keepSettings);
	}
}
