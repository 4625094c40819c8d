/// <summary>
/// The clock of a challenge run: it counts up with milliseconds, penalties included, and never
/// runs out.
/// </summary>
public class GameTimerChallengeMode : GameTimer
{
	protected override bool HasTimeRunOut()
	{
		return false;
	}

	protected override void UpdateTimeLabel()
	{
		if (_TimeLabel == null)
		{
			return;
		}

		_TimeLabel.text = StringFormatter.FormatGameTime(GetTimeInSeconds());
	}
}
