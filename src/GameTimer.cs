using UnityEngine;

/// <summary>
/// The match clock on the in-game GUI, with the level's name beside it. It counts game time from
/// StartTimer, penalties added on top. In a versus match it shows the time left of the limit
/// (MatchOptions.GameTimeOption) and tells the game screen when it runs out.
/// </summary>
public class GameTimer : MonoBehaviour
{
	[SerializeField]
	protected UILabel _TimeLabel;

	[SerializeField]
	private UILabel _LevelLabel;

	[SerializeField]
	private float _HideTime = 0.25f;

	private GameScreen _Parent;

	private float _ElapsedTime;
	private float _PenaltyTime;
	private bool _IsRunning;

	private Vector3 _OriginalScale;
	private bool _HasOriginalScale;

	/// <summary>
	/// The game screen told when the time runs out.
	/// </summary>
	public void SetParent(GameScreen parent)
	{
		_Parent = parent;
	}

	/// <summary>
	/// Runs the clock, from zero and without penalties when resetTime is set.
	/// </summary>
	public void StartTimer(bool resetTime)
	{
		if (resetTime)
		{
			_ElapsedTime = 0f;
			_PenaltyTime = 0f;
		}

		_IsRunning = true;
		UpdateTimeLabel();
	}

	public void Stop()
	{
		_IsRunning = false;
	}

	/// <summary>
	/// Hides the clock, shrinking it away first when animated.
	/// </summary>
	public void Hide(bool animate)
	{
		KeepOriginalScale();

		if (animate && gameObject.activeInHierarchy)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", _HideTime, "ignoretimescale", true,
				"easetype", iTween.EaseType.easeInQuad, "oncomplete", "HideComplete"));
		}
		else
		{
			HideComplete();
		}
	}

	private void HideComplete()
	{
		iTween.Stop(gameObject);
		gameObject.SetActive(false);
		transform.localScale = _OriginalScale;
	}

	private void KeepOriginalScale()
	{
		if (!_HasOriginalScale)
		{
			_OriginalScale = transform.localScale;
			_HasOriginalScale = true;
		}
	}

	/// <summary>
	/// Shows the name of the versus level being played, localized as the level list shows it.
	/// </summary>
	public void SetupLevelLabel()
	{
		if (_LevelLabel == null)
		{
			return;
		}

		string strippedName = StringFormatter.StripCharacters(LevelSelect.CurrentLevelName, new char[] { ' ' });
		_LevelLabel.text = Localization.Get("Level_VS_" + strippedName);
	}

	/// <summary>
	/// Seconds added to the time, e.g. for a hazard hit in a challenge run.
	/// </summary>
	public void AddPenaltyTime(float penaltySeconds)
	{
		_PenaltyTime += penaltySeconds;
		UpdateTimeLabel();
	}

	/// <summary>
	/// The time run with the penalties.
	/// </summary>
	public float GetTimeInSeconds()
	{
		return _ElapsedTime + _PenaltyTime;
	}

	/// <summary>
	/// The time run, without the penalties.
	/// </summary>
	public float GetTimeInSecondsMinusPenalties()
	{
		return _ElapsedTime;
	}

	private void Update()
	{
		if (!_IsRunning)
		{
			return;
		}

		_ElapsedTime += Time.deltaTime;
		UpdateTimeLabel();

		if (HasTimeRunOut())
		{
			_IsRunning = false;
			TimerFinished();
		}
	}

	protected virtual bool HasTimeRunOut()
	{
		return MatchOptions.GameTimeOption != -1 && GetTimeInSeconds() >= MatchOptions.GameTimeOption;
	}

	protected virtual void TimerFinished()
	{
		if (_Parent != null)
		{
			_Parent.GameTimer_TimerFinished();
		}
	}

	/// <summary>
	/// The time left in whole seconds, rounded up, so "00:01" shows until the time is out.
	/// </summary>
	protected virtual void UpdateTimeLabel()
	{
		if (_TimeLabel == null || MatchOptions.GameTimeOption == -1)
		{
			return;
		}

		float timeLeft = Mathf.Max(0f, MatchOptions.GameTimeOption - GetTimeInSeconds());
		_TimeLabel.text = StringFormatter.FormatGameTimeLessMillseconds(Mathf.Ceil(timeLeft));
	}
}
