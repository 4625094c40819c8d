/*
 * Shows a short match or round banner. Every Show overload funnels into Show(string), which sets
 * the label, restores full alpha, activates the object and starts a timed sequence. That sequence
 * scales the text in, fills the paint stroke, fades the widget out and finally deactivates the
 * object. Subclasses override Show to add sound, colors or text and then call back into this
 * class. The returned float tells callers how long the banner holds before fading.
 */
using UnityEngine;
using System.Collections;

public class GameMatchVisual : MonoBehaviour
{
	[SerializeField]
	protected UILabel _EndGameText = null;
	[SerializeField]
	private float _DisplayTime = 0.9f;
	[SerializeField]
	private float _ScaleTime = 0.3f;
	[SerializeField]
	protected UISprite _PaintStroke;
	[SerializeField]
	private float _PaintStrokeFillTime = 0.3f;
	[SerializeField]
	private float _OutroFadeOutTime = 0.25f;

	private UIWidget _Widget;

	// Use this for initialization
	private void Awake()
	{
		// The widget may be absent, so every alpha change below is guarded against null.
		_Widget = GetComponent<UIWidget>();
	}

	public virtual float Show()
	{
		// Re-shows whatever text the label already holds.
		return Show(_EndGameText.text);
	}

	public virtual float Show(EndGameType endGameCondition)
	{
		return Show(GetTextToShow(endGameCondition));
	}

	public virtual float Show(string textToShow)
	{
		_EndGameText.text = textToShow;
		SetWidgetAlpha(1);
		// Activation must come before StartCoroutine, because a coroutine cannot start on an
		// inactive object.
		gameObject.SetActive(true);

		StartCoroutine(TweenDisplay());

		return _DisplayTime;
	}

	protected string GetTextToShow(EndGameType endGameCondition)
	{
		switch(endGameCondition)
		{
			case EndGameType.ObstacleComplete:
				return Localization.Get( "Challenge_Complete" );
			case EndGameType.GameFinished:
				return Localization.Get( "Versus_Game" );
			case EndGameType.TargetComplete:
				return Localization.Get( "Challenge_Complete" );
			case EndGameType.Timeout:
				return Localization.Get( "Versus_Time" );
			case EndGameType.MatchFinished:
				return Localization.Get( "Rounds_Match" );
			case EndGameType.RoundWon:
				return Localization.Get( "Rounds_Point" );
		}

		// Conditions without a case give an empty label.
		return string.Empty;
	}

	private IEnumerator TweenDisplay()
	{
		SetPaintStrokeFill( 0 );

		// Stops a fade still running from an earlier Show, so it cannot pull the alpha back down
		// after Show set it to 1.
		iTween.StopByName(gameObject, "fadeOutFinishedWidget");

		_EndGameText.transform.localScale = Vector3.one;
		// With the defaults, the text shrinks from double size over 0.3s, the stroke fills between
		// 0.3s and 0.6s, the fade starts after 0.9s and the object is hidden at 1.2s.
		iTween.ScaleFrom(_EndGameText.gameObject, iTween.Hash("scale", _EndGameText.transform.localScale * 2, "time", _ScaleTime, "ignoretimescale", true, "easetype", iTween.EaseType.easeInExpo));
		iTween.ValueTo(gameObject, iTween.Hash(	"from", 0, "to", 1, "time", _PaintStrokeFillTime, "delay", _ScaleTime, "ignoretimescale", true, "easetype",
												iTween.EaseType.easeInQuad, "onupdate", "PaintStrokeFillAmountUpate"));

		// Unlike the tweens, which ignore time scale, these waits follow Time.timeScale.
		yield return new WaitForSeconds(_DisplayTime);

		StartCoroutine(CRDelayedFadeOutCall());

		yield return new WaitForSeconds(0.3f);

		Hide();
	}

	private IEnumerator CRDelayedFadeOutCall()
	{
		yield return new WaitForEndOfFrame();

		iTween.ValueTo( gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", _OutroFadeOutTime, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "AlphaUpdate", "name", "fadeOutFinishedWidget"));
	}

	/// <summary>
	/// iTween calls this by name through its onupdate setting, so the method name must match that
	/// string.
	/// </summary>
	private void PaintStrokeFillAmountUpate(float fillAmount)
	{
		SetPaintStrokeFill( fillAmount );
	}

	private void SetPaintStrokeFill(float fillAmount)
	{
		if(_PaintStroke == null)
		{
			return;
		}

		_PaintStroke.fillAmount = fillAmount;
	}

	private void AlphaUpdate(float alphaValue)
	{
		SetWidgetAlpha(alphaValue);
	}

	private void SetWidgetAlpha(float alphaValue)
	{
		if(_Widget == null)
		{
			return;
		}

		_Widget.alpha = alphaValue;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
