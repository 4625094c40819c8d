/*
 * Drives a player's in-match HUD: heart icons or a lives counter, a score label against the target
 * score, round wins and a shared tint. Start caches the container widget and the score label's
 * starting scale, collects the heart icons and sorts them by name. Reset then sets the display for
 * the current match type and refills health to _PossibleLives. RemoveLifePoint switches from the
 * counter label to single hearts once health is 5 or less, and ScoreChanged writes and punches the
 * score label. Show, SetColor and FadeAndHide handle visibility, tint, and a 0.45 second fade
 * through the container's alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerGUI : MonoBehaviour
{
	[SerializeField]
	private 		PlayerRoundWins 	rounds;
	[SerializeField]
	private 		UISprite 	narwhalIcon;
	[SerializeField]
	private			UILabel		_ScoreLabel;
	[SerializeField]
	private			UILabel		_MaxScoreLabel;
	
	[SerializeField] private 		UILabel 	_LivesCountLabel;
	[SerializeField] private 		UISprite 	_StatusBar;
	
	/// <summary>
	/// Defaults to 5, which is also the most lives drawn as separate hearts; above that, one heart
	/// and an "x N" label stand in. InitiateGUI overwrites it.
	/// </summary>
	private int _PossibleLives = 5;
	
	private int _CurrentHealth;	
	private Color _GUITint;	
	private Color _StatusBarColor;
	/// <summary>
	/// Left at zero when no score label exists at Start; ResetScoreLabel restores the scale only
	/// when it has been set.
	/// </summary>
	private	Vector3 _OriginalScoreLabelScale = Vector3.zero;
	private List<HeartIcon> _Hearts = new List<HeartIcon>();	
	private UIWidget _WidgetContainer;
	
	private void Start()
	{
		_WidgetContainer = GetComponent<UIWidget>();
		
		if ( _ScoreLabel != null )
			_OriginalScoreLabelScale = _ScoreLabel.transform.localScale;
		
		FindHeartIcons();		
		// Sorting by GameObject name fixes which heart is index 0, the one ShowHearts keeps above
		// 5 lives, and the order in which RemoveLifePoint fills hearts.
		_Hearts.Sort( (a, b) => a.name.CompareTo( b.name ) ); // sort it alphabetically
		
		Reset();
	}
	
	private void FindHeartIcons()
	{
		// The guard lets SetGUIColors, which may run before Start, fill the list once without
		// Start adding duplicates; passing true includes inactive hearts.
		if ( _Hearts.Count == 0 )
			_Hearts.AddRange(GetComponentsInChildren<HeartIcon>(true));		
	}
	
	public void SetIndex(int index)
	{
		if ( rounds != null )
			rounds.SetIndex(index);
	}
	
	public void RemoveLifePoint(int damage)
	{
		// Health before the hit decides whether this call crosses from the counter display (above
		// 5) to single hearts. For example, 7 lives and 3 damage leave 4: the label is hidden,
		// hearts 0 to 3 show, heart 4 hides, and the hearts animate in because 7 was above 5.
		int tempHealth = _CurrentHealth;
		_CurrentHealth = _CurrentHealth - damage;
		
		if ( _CurrentHealth > 5 )
		{
			_LivesCountLabel.text = "x " + _CurrentHealth.ToString();
		}
		else 
		{
			if ( tempHealth > 5 )
				AnimateHearts();
			
			if ( _LivesCountLabel != null )
				_LivesCountLabel.gameObject.SetActive( false );	
			
			for ( int i = 0; i < _Hearts.Count; i++ )
			{
				
				if ( i < _CurrentHealth )
					_Hearts[ i ].Show();
				else
					_Hearts[ i ].Hide( false );
			}
			
			// Waiting until the end of the frame lets every heart take its Show or Hide state
			// before each one animates in.
			if ( tempHealth > 5 )
				StartCoroutine( AnimateHearts() );
		}
	}
	
	IEnumerator AnimateHearts()
	{
		yield return new WaitForEndOfFrame();
		
		foreach ( HeartIcon heart in _Hearts )
			heart.AnimateIn();
	}
	
	public void Reset()
	{
		// Score matches hide every heart; any other display type shows hearts for the current
		// _PossibleLives.
		if ( _Hearts != null && MatchTypeController.CurrentMatchType != null )
		{
			if ( MatchTypeController.CurrentMatchType.IngameGUIDisplayType == PlayerGUIDisplayType.Score )
				HideHeartIcons();
			else
				ShowHearts();
		}
		
		ResetScoreLabel();
		
		// Health is refilled after the display is set, so the next RemoveLifePoint counts down
		// from the new maximum.
		if ( _Hearts != null )
			_CurrentHealth = _PossibleLives;
	}
	
	private void ResetScoreLabel()
	{
		if ( _ScoreLabel != null )
		{
			SetScoreLabel( 0 );
		}
		
		if ( _OriginalScoreLabelScale != Vector3.zero )
		{
			_ScoreLabel.transform.localScale = _OriginalScoreLabelScale;
		}
	}
	
	private void ShowHearts()
	{
		// Above 5 lives only the first heart shows, beside an "x N" label. From 5 down each life
		// gets its own heart: 3 lives show hearts 0 to 2 and deactivate the rest.
		if ( _PossibleLives > 5 )
		{
			_Hearts[ 0 ].Show();
			if ( _LivesCountLabel != null )
			{
				_LivesCountLabel.gameObject.SetActive( true );
				_LivesCountLabel.text = "x " + _PossibleLives.ToString();
			}
			
			for ( int i = 1; i < _Hearts.Count; i++ )
				_Hearts[ i ].gameObject.SetActive( false );
		}
		else
		{
			if ( _LivesCountLabel != null )
				_LivesCountLabel.gameObject.SetActive( false );
			
			for ( int i = 0; i < _Hearts.Count; i++ )
			{		
				if ( i < _PossibleLives )
					_Hearts[ i ].Show();
				else
					NGUITools.SetActive( _Hearts[ i ].gameObject, false );
			}
		}
	}
	
	public void Show()
	{
		gameObject.SetActive( true );
		// The display type is applied first, and alpha returns to 1 to undo any earlier
		// FadeAndHide.
		SetPlayerGUIDisplayType();
		SetWidgetAlpha( 1.0f );
		ShowRoundInfo();
		SetGUIColors();			
	}
	
	private void ShowRoundInfo()
	{
		if ( rounds != null ) 
			rounds.TryShowRounds();
	}
	
	private void SetGUIColors()
	{		
		FindHeartIcons();
		foreach ( HeartIcon icon in _Hearts )
		{			
			icon.SetColor( _GUITint );
		}
					
		// In challenge mode the round display keeps its own colour.
		if ( rounds != null && ! SingletonBase<PlayerOptions>.Instance.IsInChallengeMode )
			rounds.SetColor( _GUITint );
		
		SetWidgetColorTint( narwhalIcon, _GUITint );
		SetWidgetColorTint( _LivesCountLabel, _GUITint );
		SetWidgetColorTint( _ScoreLabel, _GUITint );
		SetWidgetColorTint( _MaxScoreLabel, _GUITint );
		// Only the status bar takes the separate status bar colour.
		SetWidgetColorTint( _StatusBar, _StatusBarColor ); 		
	}
	
	private void SetWidgetColorTint( UIWidget widget, Color tint )
	{
		if ( widget != null )
			widget.color = tint;
	}
	
	public void SetColor( PlayerColors colorToSet )
	{		
		_GUITint = colorToSet.bodyColor;
		_StatusBarColor = colorToSet.statusBarColor;
		
		SetGUIColors();
	}
	
	public void InitiateGUI( int possibleLive )
	{
		_PossibleLives = possibleLive;
		Reset();
	}
	
	public void Hide()
	{
		NGUITools.SetActive( gameObject, false );
	}
	
	public void UpdateRounds()
	{
		rounds.Show();
	}
	
	public void FadeAndHide()
	{
		// iTween runs a value from 1 to 0 over 0.45 seconds and calls FadeWidgetUpdate by name on
		// each step. Unlike Hide, the object stays active at alpha 0.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 1.0f,
			"to", 0.0f,
			"time", 0.45f,
			"easetype", iTween.EaseType.easeOutQuad,
			"onupdate", "FadeWidgetUpdate"
		));		
	}
	
	private void FadeWidgetUpdate( float alphaValue )
	{
		SetWidgetAlpha( alphaValue );
	}
	
	private void SetWidgetAlpha( float alphaValue )
	{
		if ( _WidgetContainer == null )
			return;
		
		_WidgetContainer.alpha = alphaValue;
	}
	
	public void HideHeartIcons()
	{
		foreach ( HeartIcon heart in _Hearts )	
			heart.gameObject.SetActive( false );
	}
	
	public void ScoreChanged( int score )
	{		
		SetScoreLabel( score );
		
		if ( score > 0 )
			AnimateScoreLabel( score );
	}
	
	private void SetScoreLabel( int score )
	{
		_ScoreLabel.text = score.ToString();
		// The max label always shows the match's ScoreToWin, so a score of 3 toward 10 reads "3"
		// and "/10".
		_MaxScoreLabel.text = "/" + MatchOptions.ScoreToWin.ToString();
	}
	
	private void AnimateScoreLabel( int score )
	{			
		// A coroutine cannot start on an inactive object, so a score change while the HUD is
		// hidden only updates the text.
		if ( gameObject.activeSelf )
			StartCoroutine( WaitToAnimateScoreLabel( score ) );
	}
	
	IEnumerator WaitToAnimateScoreLabel( int score )
	{
		// Stopping any running punch and restoring the scale first keeps rapid score changes from
		// compounding the scale; the punch amount is 1.3 times the restored scale.
		iTween.StopByName( _ScoreLabel.gameObject, "ScoreLabelPunchScale" );
		_ScoreLabel.transform.localScale = _OriginalScoreLabelScale;
		yield return new WaitForEndOfFrame();	
		
		if ( score >= 0 )
			iTween.PunchScale( _ScoreLabel.gameObject, iTween.Hash( 
				"amount", _ScoreLabel.transform.localScale * 1.3f,
				"time", 0.55f, 
				"name", "ScoreLabelPunchScale",
				"ignoretimescale", true
			));		
	}
	
	public void SetPlayerGUIDisplayType()
	{		
		if ( MatchTypeController.CurrentMatchType != null )
			SetPlayerGUIDisplayType( MatchTypeController.CurrentMatchType.IngameGUIDisplayType );
	}
	
	public void SetPlayerGUIDisplayType( PlayerGUIDisplayType displayType )
	{
		// Lives hides both score labels and leaves the lives label as ShowHearts set it; Score
		// shows both score labels and hides the lives label.
		if ( displayType == PlayerGUIDisplayType.Lives )
		{			
			if ( _ScoreLabel != null && _MaxScoreLabel != null )
			{
				_ScoreLabel.gameObject.SetActive( false );
				_MaxScoreLabel.gameObject.SetActive( false );	
			}
		}
		else if ( displayType == PlayerGUIDisplayType.Score )
		{
			if ( _ScoreLabel != null && _MaxScoreLabel != null )
			{
				_ScoreLabel.gameObject.SetActive( true );
				_MaxScoreLabel.gameObject.SetActive( true );
			}
			
			if ( _LivesCountLabel != null )
				_LivesCountLabel.gameObject.SetActive( false );		
		}
	}
}
