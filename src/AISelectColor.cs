/*
 * AI colour selector. Setup picks a colour with no direction; RemoveSettings returns the held
 * colour to the colour container before clearing it.
 */
using UnityEngine;

public class AISelectColor : BaseSelectColor
{
	protected override void OnEnable ()
	{
		base.OnEnable ();
	}

	public override void Setup ()
	{
		base.Setup ();
		ChangeColor(PlayerSettingsItemDirection.None);
	}

	public override void RemoveSettings ()
	{
		PlayerColorContainer.ReleaseColor(_CurrentColor);
		_CurrentColor = null;
		base.RemoveSettings ();
	}
}
