/*
 * Runs the grow-and-reveal animation of one score-podium column. Show sets the rank sprite, score
 * details and player dummies, then grows the resizing sprite to a height looked up by Rank. While
 * the resize runs, between OnResizedSpriteStart and OnResizedSpriteComplete, _IsAnimating makes
 * FixedUpdate keep moving the dummies, so they follow the column as it grows. When the resize
 * ends, a sound plays, the rank sprite appears, and rank 1 also gets the medal pop. Subclasses
 * supply the height table and fill in the dummy and score hooks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class BaseScorePodium : MonoBehaviour 
{
	[SerializeField]
	protected TweenResizedSprite _ResizingSprite;

	[SerializeField]
	protected ScoreScreenDetails _ScoreDetails;

	[SerializeField] 
	protected UIWidget[] _SpritesToTint;

	[SerializeField]
	protected GameObject _DummyMovementReference;

	[SerializeField]
	protected UILabel _RankLabel;

	[SerializeField]
	protected ScoreScreenRankSprite _RanksSprite;
	

	[SerializeField]
	protected GameObject _Medal;

	protected Vector3 _OriginalMedalScale;

	protected Vector3 _OriginalDummyPosition;

	private bool _IsAnimating;

	public int Rank { get; set; }

	/// <summary>
	/// Shared rank-to-height table for every podium. Rank 2, for example, maps to a height of 520.
	/// </summary>
	protected static Dictionary<int, int> _HeightAmounts;

	static BaseScorePodium()
	{
		Dictionary<int, int> heightAmountsByRank = new Dictionary<int, int>();
		heightAmountsByRank.Add(1, 660);
		heightAmountsByRank.Add(2, 520);
		heightAmountsByRank.Add(3, 450);
		heightAmountsByRank.Add(4, 400);

		_HeightAmounts = heightAmountsByRank;
	}
	
	/// <summary>
	/// GetHeight indexes this table with Rank, so it must contain the current Rank or Show throws a
	/// KeyNotFoundException.
	/// </summary>
	protected abstract Dictionary<int, int> GetHeightAmounts();
	
	protected virtual void Awake()
	{
		// Stores the medal's resting scale so that each medal pop can restart from it.
		_OriginalMedalScale = _Medal.transform.localScale;
	}
	
	public void Show()
	{
		gameObject.SetActive(true);

		// The rank sprite is set up here but kept hidden until the column has finished growing.
		SetRankSprite();

		SetScoreDetails();
		
		SetupPlayerDummys();

		// StartScale keeps the sprite's current target width and replaces only the height.
		StartScale(GetHeight());
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);

		SetDummyState(false);
		
		HideMedal();
	}

	private void SetRankSprite()
	{
		if(_RanksSprite == null) 
			return;

		// The shadow colour comes from a virtual hook, so a subclass can recolour it without
		// changing this order of calls.
		_RanksSprite.SetRank(Rank, GetRankShadowColor());
		_RanksSprite.Hide();
	}

	protected virtual Color GetRankShadowColor()
	{
		return Color.white;
	}
	
	private float GetHeight()
	{
		return GetHeightAmounts()[Rank];
	}

	protected void StartScale(float height)
	{
		if(_ResizingSprite == null) 
			return;
			
		_ResizingSprite.TargetSize = new Vector2(_ResizingSprite.TargetSize.x, height);
		// Makes this object the callback target of the resizing sprite, which carries the
		// OnResizedSpriteStart and OnResizedSpriteComplete handlers below.
		_ResizingSprite.StartCallbackObject = gameObject;
		StartCoroutine(DelayScaleByFrame());
	}

	private void OnResizedSpriteStart()
	{
		// FixedUpdate moves the dummies only while this flag is true.
		_IsAnimating = true;
		SingletonBase<SFXManager>.Instance.PlaySound("SFX_UIWindowExpand");
	}
	
	private void OnResizedSpriteComplete()
	{
		_IsAnimating = false;

		// Only the winner gets the medal and the "first" sound; every other rank gets the stop
		// sound.
		if(Rank == 1)
		{
			ShowMedal();
			SingletonBase<SFXManager>.Instance.PlaySound("SFX_PodiumFirst", 0.9f, true);
		}
		else
		{
			SingletonBase<SFXManager>.Instance.PlaySound("SFX_PodiumStop", 0.9f, true);
		}

		ShowRankSprite();
	}

	private void ShowRankSprite()
	{
		if(_RanksSprite == null) 
			return;
			
		_RanksSprite.Show();
	}

	void FixedUpdate()
	{
		if(!_IsAnimating)
			return;
			
		MoveDummyPosition();
	}

	private IEnumerator DelayScaleByFrame()
	{
		// Scaling starts at the end of the frame, after the new TargetSize and callback object are
		// in place.
		yield return new WaitForEndOfFrame();
		
		_ResizingSprite.ScaleToTargetSize();
	}
	
	protected void SetTintColor(Color targetColor)
	{
		foreach(var sprite in _SpritesToTint)
		{
			sprite.color = targetColor;
		}
	}

	public void ShowMedal()
	{
		if(_Medal == null)
			return;

		_Medal.SetActive(true);

		StartCoroutine(DelayMedalScale());
	}
	
	private IEnumerator DelayMedalScale()
	{
		// Resets the medal to its stored scale before a new pop. ScaleFrom starts at 1.35 times
		// the current scale, so without this reset a pop cut off mid-way would start from a scale
		// that is already enlarged. With a stored scale of 1, the medal springs from 1.35 back to
		// 1 over 0.45 seconds.
		_Medal.transform.localScale = _OriginalMedalScale;

		iTween.StopByName(gameObject, "MedalScale");

		yield return new WaitForEndOfFrame();

		iTween.ScaleFrom(_Medal,iTween.Hash("scale", _Medal.transform.localScale * 1.35f,
											"time", 0.45f, "name", "MedalScale","ignoretimescale",true, "easetype",iTween.EaseType.easeOutElastic));
	}

	private void HideMedal()
	{
		if(_Medal == null)
			return;

		_Medal.SetActive(false);
	}

	/// <summary>
	/// Only the resizing sprite is reset here; the medal and the dummies are handled in Hide.
	/// </summary>
	public void Reset()
	{
		ResetTweenSprites();
	}

	private void ResetTweenSprites()
	{
		if(_ResizingSprite == null) return;

		_ResizingSprite.Reset();
	}

	protected virtual void SetupPlayerDummys()
	{
		MoveDummyPosition();
	}
	
	protected virtual void SetDummyState(bool isEnabled)
	{
		
	}

	protected virtual void MoveDummyPosition()
	{
	}
	
	public virtual void SetScoreDetails()
	{
		
	}
}
