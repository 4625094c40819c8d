/// <summary>
/// Raised by a menu item with itself as the argument.
/// </summary>
public delegate void MenuItemEvent(MenuItemBase item);
