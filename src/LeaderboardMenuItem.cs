/*
 * Fills one leaderboard row with rank, formatted time and player name from a high-score record. It
 * keeps the user ID and nickname so the list can find and highlight the local player's row.
 */
using UnityEngine;

public class LeaderboardMenuItem : MonoBehaviour
{
	[SerializeField]
	private UILabel _Ranking = null;
	[SerializeField]
	private UILabel _Name = null;
	[SerializeField]
	private UILabel _TimeLabel = null;
	private ulong _UserID;
	private string _NickName;

	[SerializeField]
	private Color _HighlightColor = Color.white;

	public ulong UserID
	{
		get
		{
			return _UserID;
		}
	}

	public string NickName
	{
		get
		{
			return _NickName;
		}
	}

	public void SetAsHighlighted()
	{
		// Unlike the setters below, this assumes all three labels are assigned.
		_Name.color = _HighlightColor;
		_TimeLabel.color = _HighlightColor;
		_Ranking.color = _HighlightColor;
	}

	public void SetLeaderboardInfo(HighScoreData highScoreData)
	{
		SetRanking(highScoreData.Ranking.ToString());

		SetTimeLabel(highScoreData.LevelTime);

		// An empty nickname falls back to a name looked up from the user ID, and in that case
		// NickName keeps whatever value it held before.
		if(highScoreData.Nickname != string.Empty)
		{
			_NickName = highScoreData.Nickname;
			SetName(highScoreData.Nickname);
		}
		else
		{
			SetName(highScoreData.UserID);
		}

		_UserID = highScoreData.UserID;
	}

	private void SetRanking(string rankingText)
	{
		if(_Ranking == null)
		{
			return;
		}

		_Ranking.text = rankingText;
	}

	private void SetName(ulong userID)
	{
		if(_Name == null)
		{
			return;
		}

		_Name.text = StarwhalUser.GetUsername(userID);
	}

	private void SetName(string userName)
	{
		if(_Name == null)
		{
			return;
		}

		_Name.text = userName;
	}

	/// <summary>
	/// A missing time is shown as a formatted zero rather than left blank.
	/// </summary>
	private void SetTimeLabel(float? time)
	{
		string formattedTimeString;
		if(time.HasValue)
		{
			formattedTimeString = StringFormatter.FormatGameTime( time.Value );
		}
		else
		{
			formattedTimeString = StringFormatter.FormatGameTime( 0 );
		}

		SetTimeLabel(formattedTimeString);
	}

	private void SetTimeLabel(string formattedTime)
	{
		if(_TimeLabel == null)
		{
			return;
		}

		_TimeLabel.text = formattedTime;
	}
}
