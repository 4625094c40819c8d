/// <summary>
/// Text helpers for platform code.
/// </summary>
public static class GameDataUtil
{
	public static string GetLocalizedText(string key)
	{
		return Localization.Get(key);
	}
}
