using UnityEngine;

/// <summary>
/// One player slot of the player select screen. Its states (UnjoinedState, PlayerJoinedState,
/// PlayerShowControlState, PlayerCostumeState, PlayerReadyState, AIReadyState) are the
/// BaseReadyUpStates below it, inactive ones too, and it starts unjoined. It holds the control
/// playing the slot and the panel's selected item, and stands for the slot's settings in
/// PlayerSettingsContainer.
/// </summary>
public class PlayerReadyUp : BaseStateManager
{
	[SerializeField]
	private int _PlayerIndex;

	private IPlayerControl _PlayerControl;

	private MenuItemBase _CurrentSelectedItem;

	/// <summary>
	/// The slot's index in PlayerSettingsContainer (0 for the first player).
	/// </summary>
	public int PlayerIndex
	{
		get
		{
			return _PlayerIndex;
		}
	}

	/// <summary>
	/// The control of the player or AI in this slot.
	/// </summary>
	public IPlayerControl PlayerControl
	{
		get
		{
			return _PlayerControl;
		}
		set
		{
			_PlayerControl = value;
		}
	}

	public PlayerSettings Settings
	{
		get
		{
			return PlayerSettingsContainer.GetPlayerSettings(_PlayerIndex);
		}
	}

	/// <summary>
	/// The item of the panel the slot's player is on. The new item is highlighted; the old one is
	/// left as it is (the states unhighlight it first when they move the selection).
	/// </summary>
	public MenuItemBase CurrentSelectedItem
	{
		get
		{
			return _CurrentSelectedItem;
		}
		set
		{
			_CurrentSelectedItem = value;
			if (_CurrentSelectedItem != null)
			{
				_CurrentSelectedItem.Highlight();
			}
		}
	}

	protected override void Start()
	{
		BaseReadyUpState[] states = GetComponentsInChildren<BaseReadyUpState>(true);
		foreach (BaseReadyUpState state in states)
		{
			state.SetParentItem(this);
		}
		// States must be registered before the first ChangeState call.
		SetStates(states);

		ChangeState<UnjoinedState>();
		base.Start();
	}

	/// <summary>
	/// Gives the slot its colour: the settings take it, and the highlighted items of every state
	/// are tinted with its text colour.
	/// </summary>
	public void SetItemColor(PlayerColors color)
	{
		SetItemColor(color, color.highlightedFontColor);
	}

	/// <summary>
	/// Gives the slot its colour, with the highlighted items of every state tinted in another
	/// colour (a team's own colour in team play).
	/// </summary>
	public void SetItemColor(PlayerColors color, Color highlightColor)
	{
		Settings._Color = color;
		// Looked up here rather than taken from the registered states: the colour pickers set it
		// as soon as they are enabled, which can be before Start.
		foreach (BaseReadyUpState state in GetComponentsInChildren<BaseReadyUpState>(true))
		{
			state.ChangeColor(highlightColor);
		}
	}

	/// <summary>
	/// Tells the player select screen that the control of this slot has changed.
	/// </summary>
	public void ControllerChanged()
	{
		BasePlayerSelect playerSelect = NGUITools.FindInParents<BasePlayerSelect>(gameObject);
		if (playerSelect != null)
		{
			playerSelect.ControllerConnectedChanged();
		}
	}
}
