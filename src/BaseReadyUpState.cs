/*
 * Base for the per-player ready-up states; SetParentItem must be called first, since every path
 * reads _ParentItem. Enter shows the state before the base entry runs. Exit and Suspended store
 * the parent's current selection and then hide. Show activates the state objects, schedules a
 * paint-stroke reset one fixed update later, and restores the stored selection when a default item
 * is set.
 */
using UnityEngine;
using System.Collections;

public class BaseReadyUpState : BaseState
{
    [SerializeField]
    protected GameObject [] _StateObjects;

    [SerializeField]
    protected MenuItemBase _DefaultMenuItem;
    /// <summary>
    /// Remembered selection. SetParentItem seeds it with the default item, and Exit or Suspended
    /// overwrite it with the parent's current selection, so showing again returns the cursor to
    /// where it was.
    /// </summary>
    MenuItemBase _PreviousMenuItem;
    [SerializeField]
    private MenuItemBase [] _MenuItems;

    [SerializeField]
    private UIWidget _WidgetComponent;

    protected PlayerReadyUp _ParentItem;

    public void SetParentItem( PlayerReadyUp parentItem )
    {
        _ParentItem = parentItem;
        _PreviousMenuItem = _DefaultMenuItem;
    }

    public override void Enter ()
    {
        Show();
        base.Enter ();
    }

    public override void Resumed ()
    {
        base.Resumed ();
    }

    public override void Exit ()
    {
        _PreviousMenuItem = _ParentItem.CurrentSelectedItem;
        Hide ();
        base.Exit ();
    }

    public override void Suspended ()
    {
        _PreviousMenuItem = _ParentItem.CurrentSelectedItem;
        Hide ();
        base.Suspended ();
    }

    public virtual void Show()
    {
        SetObjectsState (true);
        ResetMenuItems();
        // The check is on the default item, but the value restored is _PreviousMenuItem; with no
        // default item, the parent's selection is left as it is.
        if( _DefaultMenuItem != null )
        {
            _ParentItem.CurrentSelectedItem = _PreviousMenuItem;
        }
    }

    public virtual void Hide()
    {
        SetObjectsState (false);
    }

    protected void ResetMenuItems()
    {
        StartCoroutine(DelayResetMenuItems());
    }
    
    private IEnumerator DelayResetMenuItems()
    {
        // Waiting for the next fixed update lets the selection be assigned first, both here in
        // Show and in derived states that assign it after base.Show. That way the selected item
        // keeps its stroke.
        yield return new WaitForFixedUpdate();
        if (_MenuItems != null)
        {
			foreach (MenuItemBase itemBase in _MenuItems)
			{
                // The selected item is skipped so its paint stroke stays visible; each other item
                // with a PaintStroke child has it hidden.
                if (itemBase == _ParentItem.CurrentSelectedItem)
                {
                    continue;
                }

				PaintStroke stroke = itemBase.GetComponentInChildren<PaintStroke>();
				if (stroke == null)
				{
					continue;
				}
				stroke.Hide();
			}
        }
    }

    protected void SetObjectsState(bool isEnabled)
    {
        StartCoroutine(DelaySetObjectsState(isEnabled));
        if (_StateObjects == null)
            return;

        foreach (GameObject stateObject in _StateObjects)
        {
            if (stateObject == null)
                continue;

            stateObject.SetActive(isEnabled);
        }
    }

    private IEnumerator DelaySetObjectsState(bool isEnabled)
    {
        yield return null;
    }

    public void ChangeColor(Color highlightColor)
    {
        // Sets the highlight colour on every menu item that has a MenuItemHighlight; null entries
        // and items without one are skipped.
        foreach (MenuItemBase itemBase in _MenuItems)
        {
            if( itemBase == null )
                continue;
            MenuItemHighlight itemHighlight = itemBase.GetComponent<MenuItemHighlight>();
            if( itemHighlight == null )
                continue;
            itemHighlight.HightlightedColor = highlightColor;
        }
    }
}
