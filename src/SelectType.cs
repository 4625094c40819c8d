/// <summary>
/// The kinds of selection change a menu item goes through.
/// </summary>
public enum SelectType
{
    Highlight,
    Unhighlight,
    Select,
    UnSelect
}
