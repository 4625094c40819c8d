/*
 * Colour selector for a human player. The arrow keys play the adjust sound and step the colour
 * left or right. Enabling re-applies the colour with no direction and clears _SavePreviousState.
 * Adding a player steps right before the base handling.
 */
using UnityEngine;

public class PlayerSelectColor : BaseSelectColor
{
	private void OnSelect(KeyCode key)
	{
		switch (key)
		{
		case KeyCode.RightArrow:
			SingletonBase<SFXManager>.Instance.PlaySound ("SFX_UI_AdjustCostumeOrColour", 0.5f);
			ChangeColor(PlayerSettingsItemDirection.Right);
			break;
		case KeyCode.LeftArrow:
			SingletonBase<SFXManager>.Instance.PlaySound ("SFX_UI_AdjustCostumeOrColour", 0.5f);
			ChangeColor(PlayerSettingsItemDirection.Left);
			break;
		}
    }

	public override void Setup ()
	{
		base.Setup ();
	}

	public override void OnPlayerAdd ()
	{
		// Stepping right on join asks the container for a colour for the new player.
		ChangeColor(PlayerSettingsItemDirection.Right);
		base.OnPlayerAdd ();
	}

	public override void OnPlayerRemove ()
	{
		base.OnPlayerRemove ();
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		ChangeColor(PlayerSettingsItemDirection.None);
		_SavePreviousState = false;
	}
}
