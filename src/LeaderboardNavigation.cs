/*
 * Highlights the menu item that matches the current leaderboard view and sets every navigation
 * button sprite to the first active controller's type. The view-to-item map is built in Awake from
 * the three serialized items. A view outside those three makes the dictionary indexer throw
 * KeyNotFoundException.
 */
using System.Collections.Generic;

using UnityEngine;


public class LeaderboardNavigation : MonoBehaviour
{
	[SerializeField]
	private MenuItemBase _FriendsItem;

	[SerializeField]
	private MenuItemBase _MyScoresItem;

	[SerializeField]
	private MenuItemBase _TopItem;

	[SerializeField]
	private PlayerControlTypeSprite[] _NavigationButtons;

	private Dictionary<LeaderboardViewType, MenuItemBase> _LeaderboardItems;

	private MenuItemBase _CurrentItem;

	private void Awake()
	{
		_LeaderboardItems = new Dictionary<LeaderboardViewType, MenuItemBase>()
		{
			{LeaderboardViewType.Friends, _FriendsItem},
			{LeaderboardViewType.GlobalPersonalRank, _MyScoresItem},
			{LeaderboardViewType.GlobalTop, _TopItem}
		};
	}

	public void LeaderboardViewChanged(LeaderboardViewType leaderboardView)
	{
		// Null on the first change, when nothing has been highlighted yet.
		if(_CurrentItem != null)
		{
			_CurrentItem.Unhighlight();
		}

		_CurrentItem = _LeaderboardItems[leaderboardView];
		_CurrentItem.Highlight();
	}

	public void Show()
	{
		// Only the first active control's type is used, for every button.
		var playerControlType = PlayerControlManager.ActivePlayerControls[0].ControllerType;

		foreach(var navigationButton in _NavigationButtons)
		{
			navigationButton.SetSpriteType(playerControlType);
		}
	}

}
