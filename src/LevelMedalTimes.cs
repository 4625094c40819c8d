/*
 * Writes the level's platinum, gold, silver and bronze medal times, formatted without
 * milliseconds, into their four labels, so every label must be assigned.
 */
using UnityEngine;

public class LevelMedalTimes : MonoBehaviour
{
	[SerializeField]
	private UILabel _Platinum = null;
	[SerializeField]
	private UILabel _Gold = null;
	[SerializeField]
	private UILabel _Silver = null;
	[SerializeField]
	private UILabel _Bronze = null;

	public void SetupTimes(MedalTimes levelTimes)
	{
		_Platinum.text = StringFormatter.FormatGameTimeLessMillseconds( levelTimes.platinum );
		_Gold.text = StringFormatter.FormatGameTimeLessMillseconds( levelTimes.gold );
		_Silver.text = StringFormatter.FormatGameTimeLessMillseconds( levelTimes.silver );
		_Bronze.text = StringFormatter.FormatGameTimeLessMillseconds( levelTimes.bronze );
	}
}
