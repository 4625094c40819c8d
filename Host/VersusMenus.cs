using UnityEngine;
using static Scene;

/// <summary>The versus menus of MainScene: mode select and player select.</summary>
public static class VersusMenus
{
	public static ModeSelect BuildModeSelect(GameObject screens, BaseState title)
	{
		return Add<ModeSelect>(Obj("ModeSelect", screens, false), "listMenuItems", new MenuItemBase[0]);
	}

	public static PlayerSelect BuildPlayerSelect(GameObject screens, BaseState modeSelect)
	{
		return Add<PlayerSelect>(Obj("PlayerSelect", screens, false), "listMenuItems", new MenuItemBase[0]);
	}
}
