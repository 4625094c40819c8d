using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chains the active menu items below this object into a vertical list, in hierarchy order: each
/// item's down neighbour is the next one and its up neighbour the one before. The ends do not wrap.
/// </summary>
public class MenuItemLinker : MonoBehaviour
{
    private List<MenuItemBase> _LinkedItems = new List<MenuItemBase>();

    /// <summary>
    /// Inactive items are left out, so hidden options and a generator's template are skipped.
    /// Run it again whenever the items change.
    /// </summary>
    public void LinkMenuItems()
    {
        _LinkedItems.Clear();
        _LinkedItems.AddRange(GetComponentsInChildren<MenuItemBase>());

        for (int i = 0; i < _LinkedItems.Count; i++)
        {
            _LinkedItems[i].UpItem = i > 0 ? _LinkedItems[i - 1] : null;
            _LinkedItems[i].DownItem = i < _LinkedItems.Count - 1 ? _LinkedItems[i + 1] : null;
        }
    }

    /// <summary>
    /// The top item of the last linking, or null when nothing has been linked.
    /// </summary>
    public MenuItemBase GetFirstMenuItem()
    {
        return _LinkedItems.Count > 0 ? _LinkedItems[0] : null;
    }
}
