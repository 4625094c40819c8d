/*
 * Shows one side's heart drop score, maximum score and round wins. Show resets the score to zero
 * and writes the maximum as "/max". When the object is active, ScoreChanged updates the label and
 * restarts a named punch-scale animation, stopping any earlier one by that name. The scale
 * recorded at Start is restored before each punch, so quick successive changes do not make the
 * label grow.
 */
using UnityEngine;
using System.Collections;

public class HeartDropGUI : MonoBehaviour
{
	[SerializeField]
	private PlayerRoundWins _Rounds;
	
	[SerializeField]
	private UILabel _ScoreLabel;
	[SerializeField]
	private UILabel _MaxScoreLabel;

	private Vector3 _OriginalScoreLabelScale;
	
	private void Start()
	{
		if (_ScoreLabel != null)
		{
			_OriginalScoreLabelScale = _ScoreLabel.transform.localScale;
		}
	}
	
	public void InitializeIndex(int playerIndex)
	{
		_Rounds.SetIndex(playerIndex);
	}

	
	public void Show(int maxScore)
	{
		SetScoreLabel(0);
		_Rounds.TryShowRounds();
		SetMaxScoreLabel(maxScore);
	}
	
	private void SetMaxScoreLabel(int maxScore)
	{
		_MaxScoreLabel.text = string.Format("/{0}", maxScore);
	}
	
	public void Hide ()
	{
		_Rounds.Hide();
	}
	
	public void UpdateRoundInformation()
	{
		_Rounds.Show();
	}
	
	public void ScoreChanged(int targetScore)
	{
		SetScoreLabel(targetScore);
		AnimateScoreLabel (targetScore);
	}
	
	private void SetScoreLabel(int score)
	{
		_ScoreLabel.text = score.ToString ();
	}

	private void AnimateScoreLabel(int score)
	{
		if(gameObject.activeSelf)
		{
			StartCoroutine(WaitToAnimateScoreLabel(score));
		}
	}
	
	private IEnumerator WaitToAnimateScoreLabel(int score)
	{
		iTween.StopByName(_ScoreLabel.gameObject, "ScoreLabelPunchScale");
		_ScoreLabel.transform.localScale = _OriginalScoreLabelScale;
		yield return new WaitForEndOfFrame();
		// Negative scores update the label text without the punch animation.
		if (score >= 0)
		{
			iTween.PunchScale(_ScoreLabel.gameObject, iTween.Hash("amount", _ScoreLabel.transform.localScale * 1.3f, "time", 0.55f, "name", "ScoreLabelPunchScale", "ignoretimescale", true));
		}
	}
}
