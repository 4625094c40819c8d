using UnityEngine;

/// <summary>
/// Level entry that sets its locked state and title and makes the level current when highlighted.
/// </summary>
public class LevelSelectMenuItem : MonoBehaviour
{
	private LevelMetaInformation _LevelInfo;
	private UILabel _TitleLabel;

	private void Awake()
	{
		_TitleLabel = GetComponentInChildren<UILabel>();
	}

	private void SetTitle(string levelTitle)
	{
		if(_TitleLabel == null)
		{
			return;
		}

		// Strip the spaces off
		string strippedName = StringFormatter.StripCharacters( levelTitle, new char[] { ' ' } );

		// Create the key
		string localizationKey = "Level_VS_" + strippedName;

		// Set the name of the item
		name = levelTitle;
		_TitleLabel.text = Localization.Get( localizationKey );
	}

	public void SetLevelInfo(LevelMetaInformation levelInfo)
	{
		_LevelInfo = levelInfo;

		// Set the allowed versions on the menu item
		DemoMenuItem demoMenuItem = GetComponent<DemoMenuItem>();
		// Setting this may lock the item straight away, so it runs before the title.
		demoMenuItem.AllowedGameVersions = _LevelInfo.AllowedGameVersions;

		SetTitle( _LevelInfo.Title );
	}

	private void OnHighlight()
	{
		// Picking a level by hand turns off random level selection.
		RandomLevelSelector.IsUsingRandomLevelSelection = false;

		LevelSelect.CurrentLevel = _LevelInfo;
	}
}
