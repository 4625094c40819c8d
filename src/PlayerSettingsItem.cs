/*
 * Base for the horizontal selectors in a player's ready-up panel. It finds the enclosing
 * PlayerReadyUp and copies its player index, which subclasses use to read and write that player's
 * settings. Arrow highlighting is tinted with the player's stored body colour. Flags for saved
 * info and previous state are set here, and are cleared on Reset or when the player is removed.
 */
using UnityEngine;

public class PlayerSettingsItem : HorizontalSelector
{
	[SerializeField]
	protected Player _DummyObject;
	[SerializeField]
	private int _Order;
	[SerializeField]
	private PlayerSettingsType _ItemType;

	protected int _PlayerIndex;
	protected PlayerReadyUp _ParentSelectItem;

	private MenuItemHighlight _HighlightItem;
	protected MenuItemHighlight HighlightItem
	{
		get
		{
			return _HighlightItem ?? (_HighlightItem = GetComponent<MenuItemHighlight>());
		}
	}
	protected PlayerReadyUp ParentSelectItem
	{
		get
		{
			// Searches the parents once and caches the result; OnEnable still searches afresh each
			// time.
			return _ParentSelectItem ?? (_ParentSelectItem = NGUITools.FindInParents<PlayerReadyUp>(gameObject));
		}
	}

	protected bool _UseSavedInfo;
	protected bool _SavePreviousState;

	public int Order
	{
		get
		{
			return _Order;
		}
	}

	public PlayerSettingsType ItemType
	{
		get
		{
			return _ItemType;
		}
	}

	protected virtual void OnEnable()
	{
		// When no parent is found, _PlayerIndex keeps its previous value, which is 0 at first.
		_ParentSelectItem = NGUITools.FindInParents<PlayerReadyUp>(gameObject);
		if (ParentSelectItem != null)
		{
			_PlayerIndex = ParentSelectItem.PlayerIndex;
		}
		SetArrowStates(false);
	}

	public virtual void Setup()
	{
		// Unlike OnEnable, this does not check for a missing parent.
		_PlayerIndex = ParentSelectItem.PlayerIndex;
	}

	public virtual void RemoveSettings()
	{

	}

	public virtual void Reset(bool keepSettings)
	{
		_SavePreviousState = false;
	}

	public void ResetHighlight()
	{
		HighlightItem.SetToUnhighlight();
	}

	public void SetToUseSavedInfo()
	{
		_UseSavedInfo = true;
	}
	
	public void TempHide()
	{
		_SavePreviousState = true;
	}

	public void HighlightDirectionalArrow(PlayerSettingsItemDirection direction)
	{
		// Reads the colour stored in player settings rather than any colour this item holds, so
		// the arrows follow whatever settings hold for this player.
		PlayerColors currentColor = PlayerSettingsContainer.GetPlayerSettings(_PlayerIndex)._Color;
		SetArrowHighlightState(direction, currentColor.bodyColor);
	}

	public virtual void OnPlayerAdd()
	{

	}

	public virtual void OnPlayerRemove()
	{
		_UseSavedInfo = false;
	}
}
