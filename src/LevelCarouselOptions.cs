/*
 * Builds the carousel's level list. On each Show it destroys earlier rows, keeps the levels that
 * fit the platform, the current match type and the parent world, and has the menu generator clone
 * one row per level. Each row gets its level info, is bound to the base screen and is added to the
 * option items. Once all rows are linked, the first linked item becomes the selection. Hide, Reset
 * and OnDisable all clear the generated rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LevelCarouselOptions : CarouselOptionsContainer
{
	[SerializeField]
	private MenuItemLinker _MenuLinker = null;
	[SerializeField]
	private ScrollableList _ScrollableList = null;
	[SerializeField]
	protected MenuGenerator _MenuGenerator = null;

	public override void Show()
	{
		ClearPreviousItems();

		GenerateMenu();

		if( _ScrollableList != null )
		{
			_ScrollableList.Initialize();
		}

		base.Show();
	}

	public override void Hide()
	{
		ClearPreviousItems();

		base.Hide();
	}

	private void ClearPreviousItems()
	{
		if(_MenuGenerator == null)
		{
			return;
		}

		_MenuGenerator.ClearPreviousItems();
	}

	protected virtual void GenerateMenu()
	{
		IEnumerable<LevelMetaInformation> levels = SingletonBase<LevelManager>.Instance.LevelInformation.Where(
			possibleLevel =>
		{
			return ShouldIncludeLevel(possibleLevel);
		} );

		_MenuGenerator.Generate<LevelMetaInformation>(levels, OnItemGenerated, OnMenuGenerated);
	}

	private void OnItemGenerated(GameObject generatedItem, LevelMetaInformation levelInfo)
	{
		LevelSelectMenuItem levelItem = generatedItem.GetComponent<LevelSelectMenuItem>();
		levelItem.SetLevelInfo(levelInfo);

		AddItemToOptionsContainer(generatedItem);
	}

	protected void AddItemToOptionsContainer(GameObject generatedItem)
	{
		MenuItemBase menuItemBase = generatedItem.GetComponent<MenuItemBase>();
		menuItemBase.SetScreen(_BaseScreen);

		_OptionItems.Add(menuItemBase);
	}

	protected void OnMenuGenerated()
	{
		// The generator links the items before calling this, so the linker can already report the
		// first item.
		_CurrentSelectedItem = _MenuLinker.GetFirstMenuItem();
	}

	/// <summary>
	/// A level's match type must contain every bit of the current match type. With current 0b0100,
	/// a level with 0b0110 passes and one with 0b0010 fails.
	/// </summary>
	private bool ShouldIncludeLevel(LevelMetaInformation level)
	{
		// Check if the platform is included
		if( level.IsIncludedInPlatform() &&
			((level.MatchType & MatchOptions.CurrentMatchType) == MatchOptions.CurrentMatchType) &&
			IsLevelPartOfCurrentWorld(level)
			)
		{
			return true;
		}

		return false;
	}

	private bool IsLevelPartOfCurrentWorld(LevelMetaInformation level)
	{
		// Both sides subtract one, so this compares worldNumber with WorldCategory directly. The
		// parent icon must be a LevelSelectWorldObject, or the cast yields null.
		int currentWorldNumber = (_ParentIcon as LevelSelectWorldObject).worldNumber - 1;

		return (level.WorldCategory - 1) == currentWorldNumber;
	}

	public override void Reset()
	{
		ClearPreviousItems();

		base.Reset();
	}

	private void OnDisable()
	{
		ClearPreviousItems();
	}
}
