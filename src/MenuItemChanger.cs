using UnityEngine;

/// <summary>
/// Lets whoever owns a menu item outside a menu screen (an overlay such as a dialog) follow the
/// selection: when the item hands the selection to a neighbour, the action set here receives the
/// new item.
/// </summary>
public class MenuItemChanger : MonoBehaviour
{
    private System.Action<MenuItemBase> _OnItemChanged;

    public void SetOnItemChangedAction(System.Action<MenuItemBase> onItemChanged)
    {
        _OnItemChanged = onItemChanged;
    }

    /// <summary>
    /// False when no action has been set, so the item reports to its menu screen instead.
    /// </summary>
    public bool ChangeItem(MenuItemBase newItem)
    {
        if (_OnItemChanged == null)
        {
            return false;
        }

        _OnItemChanged(newItem);
        return true;
    }
}
