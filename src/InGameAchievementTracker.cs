/// <summary>
/// Counts something done during play toward an achievement, which is set when the count reaches
/// its target.
/// </summary>
public class InGameAchievementTracker
{
	private AchievementName _Achievement;
	private int _TargetValue;
	private int _CurrentValue;

	public InGameAchievementTracker(AchievementName achievement, int targetValue)
	{
		_Achievement = achievement;
		_TargetValue = targetValue;
	}

	public void IncrementValue()
	{
		_CurrentValue++;

		if (_CurrentValue == _TargetValue)
		{
			AchievementsController.SetAchievement(_Achievement);
		}
	}
}
