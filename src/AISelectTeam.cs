/*
 * AI team selector whose Setup, after the base setup, steps the team once to the right.
 */
using UnityEngine;

public class AISelectTeam : PlayerSelectTeam
{
	protected override void OnEnable ()
	{
		base.OnEnable ();
	}

	public override void Setup ()
	{
		base.Setup();
		ChangeTeam(PlayerSettingsItemDirection.Right);
	}
}
