/*
 * Owns the in-game HUD layouts found among its children, including inactive ones, and keeps the
 * layout matching GameOptions.InGameGUILayout in static state so GetPlayerGUI can be called from
 * anywhere. Initialize must run first to collect the layouts. Show re-reads the option, shows the
 * chosen layout and deactivates the others. Hide lets the layout hide, then deactivates this
 * object after 0.5 seconds.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class IngameGUI : MonoBehaviour
{
    private IngameGUILayout[] _GuiLayouts;
    private static IngameGUILayout _CurrentLayout;
    private static PlayerGUI[] _PlayerGUIS;

    public static IngameGUILayout CurrentLayout
    {
        get
        {
            return _CurrentLayout;
        }
    }

    public void Initialize()
    {
        _GuiLayouts = GetComponentsInChildren<IngameGUILayout>(true);

        // Gets the current layoutType
        // Initializes layouts with proper information
        SetLayoutType(GameOptions.InGameGUILayout);

        foreach (var layout in _GuiLayouts)
        {
            layout.Initialize();
        }
    }

    public static PlayerGUI GetPlayerGUI(int index)
    {
        // Refreshed from the current layout on each call; an index past the end returns null, but
        // a negative index throws.
        _PlayerGUIS = _CurrentLayout.PlayerGUIs;

        if (index < _PlayerGUIS.Length)
        {
            return _PlayerGUIS[index];
        }

        return null;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        SetLayoutType(GameOptions.InGameGUILayout);
        ShowGUI();
    }

    private void ShowGUI()
    {
        _CurrentLayout.Show();

        foreach (var layout in _GuiLayouts)
        {
            layout.SetVisualState(layout == _CurrentLayout);
        }
    }

    public void Hide()
    {
        _CurrentLayout.Hide();
        StartCoroutine(DelayHide());
    }

    public void UpdateRoundWins()
    {
        _CurrentLayout.UpdateRoundWins();
    }

    public void ForceHide()
    {
        gameObject.SetActive(false);
    }

    private IEnumerator DelayHide()
    {
        // WaitForSeconds runs on scaled time, so a very low timeScale delays the deactivation.
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }

    private void SetLayoutType(GUILayoutType layoutType)
    {
        _CurrentLayout = _GuiLayouts.FirstOrDefault(layout => layout.LayoutType == layoutType);

        if (_CurrentLayout == null)
        {
            // Falls back to the first child layout when none matches; with no layouts at all this
            // throws.
            _CurrentLayout = _GuiLayouts[0];
        }

        _PlayerGUIS = _CurrentLayout.PlayerGUIs;
    }
}
