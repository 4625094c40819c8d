using UnityEngine;

/// <summary>
/// Options item that steps through the in-game HUD layouts with left and right, setting
/// GameOptions.InGameGUILayout; the HUD takes it at the next match.
/// </summary>
public class GuiLayoutSelector : HorizontalSelector
{
    [SerializeField]
    private UILabel _LayoutLabel;

    public void Initialize()
    {
        SetLabel();
    }

    /// <summary>
    /// Wraps around at either end of the layout list.
    /// </summary>
    protected override void ChangeValue(PlayerSettingsItemDirection direction)
    {
        GUILayoutType[] layouts = (GUILayoutType[])System.Enum.GetValues(typeof(GUILayoutType));

        int index = System.Array.IndexOf(layouts, GameOptions.InGameGUILayout);
        index = (index + (int)direction + layouts.Length) % layouts.Length;

        GameOptions.InGameGUILayout = layouts[index];

        SetLabel();
    }

    private void SetLabel()
    {
        if (_LayoutLabel != null)
        {
            _LayoutLabel.text = GameOptions.InGameGUILayout.ToString();
        }
    }
}
