/// <summary>
/// Marks an input that drives the heart drop (the mouse, the Wii U touch screen). Nothing in the
/// game reads it through this interface yet, so it declares no members.
/// </summary>
public interface IHeartDropControl
{
}
