using System.Text;

/// <summary>
/// Text forms of game values.
/// </summary>
public static class StringFormatter
{
	/// <summary>
	/// A time in seconds as minutes, seconds and milliseconds, e.g. 65.25 gives "01:05.250".
	/// </summary>
	public static string FormatGameTime(float timeInSeconds)
	{
		long totalMilliseconds = (long)System.Math.Round(timeInSeconds * 1000.0);
		long minutes = totalMilliseconds / 60000;
		long seconds = totalMilliseconds / 1000 % 60;
		long milliseconds = totalMilliseconds % 1000;
		return string.Format("{0:00}:{1:00}.{2:000}", minutes, seconds, milliseconds);
	}

	/// <summary>
	/// A time in seconds as minutes and whole seconds, e.g. 65.25 gives "01:05".
	/// </summary>
	public static string FormatGameTimeLessMillseconds(float timeInSeconds)
	{
		long totalSeconds = (long)timeInSeconds;
		return string.Format("{0:00}:{1:00}", totalSeconds / 60, totalSeconds % 60);
	}

	/// <summary>
	/// The text without any of the given characters, e.g. "Top Hat" without ' ' gives "TopHat".
	/// </summary>
	public static string StripCharacters(string text, char[] charactersToRemove)
	{
		StringBuilder stripped = new StringBuilder(text.Length);
		foreach (char character in text)
		{
			if (System.Array.IndexOf(charactersToRemove, character) < 0)
			{
				stripped.Append(character);
			}
		}
		return stripped.ToString();
	}
}
