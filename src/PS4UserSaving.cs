/// <summary>
/// The PS4 save system; it warns through ResetUserSave before a damaged save is reset. Not raised on this build.
/// </summary>
public static class PS4UserSaving
{
	public static event System.Action ResetUserSave;
}
