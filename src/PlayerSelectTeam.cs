/*
 * Team picker that holds a team and the colour the colour container assigned for it. Setup reuses
 * a held colour or requests one for the current team. The arrow keys change the team through the
 * container, release the old colour and apply the new one. Applying writes the team to player
 * settings, tints the parent item and sprite with the team's primary colour, and recolours the
 * preview player. RemoveSettings releases the colour.
 */
using UnityEngine;

public class PlayerSelectTeam : PlayerSettingsItem
{
	[SerializeField]
	private UISprite _ColorSprite;
	private PlayerColors _CurrentColor;

	/// <summary>
	/// Starting team. TryGetTeamColor and ChangeTeamColor take it by ref and can move it to another
	/// team.
	/// </summary>
	private TeamColor _CurrentTeam = TeamColor.Red;

	private void OnSelect(KeyCode key)
	{
		switch (key)
		{
		case KeyCode.RightArrow:
			SingletonBase<SFXManager>.Instance.PlaySound ("SFX_UI_AdjustCostumeOrColour", 0.5f);
			ChangeTeam(PlayerSettingsItemDirection.Right);
			break;
		case KeyCode.LeftArrow:
			SingletonBase<SFXManager>.Instance.PlaySound ("SFX_UI_AdjustCostumeOrColour", 0.5f);
			ChangeTeam(PlayerSettingsItemDirection.Left);
			break;
		}
	}

	public override void Setup ()
	{
		base.Setup ();
		if (_CurrentColor == null)
		{
			PlayerColors newColor;
			// If no colour is granted, nothing is applied and _CurrentColor stays null, so the
			// next Setup tries again.
			if (PlayerColorContainer.TryGetTeamColor(ref _CurrentTeam, out newColor))
			{
				_CurrentColor = newColor;
				SetItemColor(_CurrentColor);
			}
		}
		else
		{
			SetItemColor(_CurrentColor);
		}
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
	}

	protected void ChangeTeam(PlayerSettingsItemDirection direction)
	{
		PlayerColors newColor;
		if (PlayerColorContainer.ChangeTeamColor(ref _CurrentTeam, direction, out newColor))
		{
			// The old colour is removed only after the container granted a new one, so a refused
			// change keeps the current team and colour.
			PlayerSettingsContainer.SetTeam(_PlayerIndex, _CurrentTeam);
			PlayerColorContainer.RemoveTeamColor(_CurrentColor);

			_CurrentColor = newColor;
			SetItemColor(_CurrentColor);
		}

		HighlightDirectionalArrow(direction);
	}

	protected override void OnHighlight ()
	{
		base.OnHighlight ();
	}

	private void SetItemColor(PlayerColors color)
	{
		// The parent item and the sprite get the team's primary colour, while the preview player
		// gets the assigned PlayerColors.
		Color primaryTeamColor = PlayerColorContainer.GetPrimaryTeamColor(_CurrentTeam);
		ParentSelectItem.SetItemColor (color, primaryTeamColor);

		PlayerSettingsContainer.SetTeam(_PlayerIndex, _CurrentTeam);
		if (_ColorSprite != null)
		{
			_ColorSprite.color = primaryTeamColor;
		}
		if (_DummyObject != null)
		{
			_DummyObject.ChangeColor(color);
			_DummyObject.InitializeCostumes(_PlayerIndex);
		}
	}

	public override void RemoveSettings ()
	{
		PlayerColorContainer.RemoveTeamColor(_CurrentColor);
		_CurrentColor = null;
		base.RemoveSettings ();
	}

	/// <summary>
	/// Any disable, including hiding the costume state, gives the team colour back, so the next
	/// Setup takes a free one.
	/// </summary>
	private void OnDisable()
	{
		RemoveSettings();
	}
}
