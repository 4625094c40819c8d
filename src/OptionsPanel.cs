using UnityEngine;

/// <summary>
/// One page of the options screen. It remembers which of its items was selected when it was left,
/// so coming back to it selects that item again.
/// </summary>
public class OptionsPanel : MonoBehaviour
{
    /// <summary>
    /// The item selected the first time the panel is shown.
    /// </summary>
    [SerializeField]
    private MenuItemBase _DefaultSelectedItem;

    private MenuItemBase _CurrentSelectedItem;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // The screen's selection is still the item being left when the panel is hidden.
        BaseMenuScreen menuScreen = NGUITools.FindInParents<BaseMenuScreen>(gameObject);
        if (menuScreen != null && menuScreen.SelectedMenuItem != null
            && menuScreen.SelectedMenuItem.transform.IsChildOf(transform))
        {
            _CurrentSelectedItem = menuScreen.SelectedMenuItem;
        }

        gameObject.SetActive(false);
    }

    public MenuItemBase GetCurrentSelectedItem()
    {
        return _CurrentSelectedItem ?? _DefaultSelectedItem;
    }
}
