/*
 * Single full-screen cover that fades the game in and out. It works by tweening a shader "_Scale"
 * value between 1 and 202; JumpToFadedOut uses 202 for the fully covered state. Fading out also
 * pops in a loading object, and fading in shrinks it away. Update switches off the cover and the
 * loading object a while after a fade in. Completion goes either to a stored Action through
 * FadeCompleted, or by name to a method on a caller's object.
 */
using UnityEngine;
using System.Collections;
using System;

public class TransitionEffectScreen : SingletonBase<TransitionEffectScreen>
{
	/// <summary>
	/// Length of a fade in seconds, on unscaled time.
	/// </summary>
	public float timeToTransition = 0f;
	
	public GameObject loadingObject;

	private float loadScaleTime = 0.45f;
	
	/// <summary>
	/// Countdown, in scaled time, until the cover is switched off after a fade in or
	/// JumpToFadedOut. Zero means no switch-off is pending.
	/// </summary>
	private float disableTimer = 0;

	[Range(0, 202)]
	public float ScaleTest;
	
	private Vector3 originalLoadingScale;
	
	private Action onFadeCompleteAction;

	private void Start()
	{
		originalLoadingScale = loadingObject.transform.localScale;
		
		SetLoadingObjectState(false);
	}

	//PUBLIC CALLS
	public void FadeIn(Action onFadeInAction = null)
	{
		// Only the Action overloads write this field, so a later call with a GameObject callback
		// leaves the stored action in place.
		onFadeCompleteAction = onFadeInAction;
		FadeIn(gameObject, "FadeInComplete");
	}

	public void FadeIn(GameObject callerObj, string callbackMethod = "FadeInComplete")
	{
		StartTweensIn(callerObj, callbackMethod);

		// The cover stays on 1.1 seconds past the fade. With timeToTransition at 0.5, for example,
		// it is switched off about 1.6 seconds after FadeIn, or later if the time scale is below
		// 1, since Update counts down with Time.deltaTime.
		disableTimer = timeToTransition + 1.1f;
	}
	
	private void StartTweensIn(GameObject callerObj, string callbackMethod)
	{	
		// Fading in runs the value from 202 down to 1.
		Hashtable otherHash = iTween.Hash("to", 1f, "from", 202f, "easetype", iTween.EaseType.easeOutQuint);
		
		StartBackgroundTween(otherHash, callerObj, callbackMethod);

        ResetLoadingTween();

		// Shrinks the loading object to zero in 0.45 seconds with no delay.
		iTween.ScaleTo(loadingObject, GetLoadingTweenInfo(0f, iTween.EaseType.easeInBack));
	}
	
	
	
	public void FadeOut(Action onFadeOutAction = null)
	{
		onFadeCompleteAction = onFadeOutAction;
		
		FadeOut(gameObject, "FadeOutComplete");
	}
	
	public void FadeOut(GameObject callerObj, string callbackMethod = "FadeOutComplete")
	{		
		// The renderer is enabled before the tween so the first frames of the cover are drawn, and
		// the switch-off of an earlier fade in no longer runs.
		SetRendererState(true);
		disableTimer = 0;
		
		StartTweensOut(callerObj, callbackMethod);
	}
	
	private void StartTweensOut(GameObject callerObj, string callbackMethod)
	{
		//Start background tween
		Hashtable otherHash = iTween.Hash("to", 202f, "from", 1f, "easetype", iTween.EaseType.easeInQuint);
		
		StartBackgroundTween(otherHash, callerObj, callbackMethod);
		
		//Start Loading Transition
		SetLoadingObjectState(true);

        ResetLoadingTween();

		// Grows the loading object from zero back to its stored scale, starting after 80% of the
		// fade. With timeToTransition at 1, for example, it appears from 0.8 seconds over 0.45
		// seconds.
		iTween.ScaleFrom(loadingObject, GetLoadingTweenInfo(timeToTransition * 0.8f, iTween.EaseType.easeOutBack));
	}

	private void StartBackgroundTween(Hashtable otherHash, GameObject callerObj, string callbackMethod)
	{		
		// Stops every tween on this object, so a new fade cancels a running one, including that
		// fade's oncomplete callback.
		iTween.Stop(gameObject);
		
		Hashtable hash = iTween.Hash("time", timeToTransition, "onupdate", "UpdateTransition",
										"ignoretimescale", true, "oncomplete", callbackMethod, "oncompletetarget", callerObj);
		
		foreach (System.Collections.DictionaryEntry entry in otherHash) 
		{
			// Merges the from, to and ease values into the shared settings. Hashtable.Add throws
			// if a key is already present.
			hash.Add(entry.Key, entry.Value);
		}
		
		iTween.ValueTo(gameObject, hash);
	}
	
	private Hashtable GetLoadingTweenInfo(float delay, iTween.EaseType easeType)
	{
		Hashtable tweenInfo = iTween.Hash("name", "ScaleLoad", "scale", Vector3.zero, "time", loadScaleTime);
		
		tweenInfo.Add("easetype", easeType);
		
		// A delay key is added only when it is non-zero.
		if(!Mathf.Approximately(delay, 0))
			tweenInfo.Add("delay", delay);

		return tweenInfo;
	}
	
	private void ResetLoadingTween()
	{
		iTween.StopByName(loadingObject, "ScaleLoad");
		// Restores the stored scale so that both ScaleTo and ScaleFrom start from the same known
		// size.
		loadingObject.transform.localScale = originalLoadingScale;
	}

	private void FadeOutComplete()
	{
		FadeCompleted();
	}
	
	private void FadeInComplete()
	{
		FadeCompleted();
	}
	
	private void FadeCompleted()
	{
		if(onFadeCompleteAction == null) 
			return;
		
		onFadeCompleteAction();
	}
	
	public void JumpToFadedOut()
	{
		SetRendererState(true);
		
		SetScaleValue(202f);
		
		disableTimer = timeToTransition + 1.1f;
	}

	
	//TWEEN CALLS
	
	private void UpdateTransition(float _newVal)
	{
		SetScaleValue(_newVal);
	}
	
	
	//PRIVATE METHODS
	private void SetScaleValue(float targetValue)
	{
		UITexture backgroundTexture = GetComponent<UITexture>();
		
		if(backgroundTexture != null)
		{
			// The value is written both to the texture's material and, when it exists, to the draw
			// call's dynamic material, so the value reaches whichever material is drawn.
			backgroundTexture.material.SetFloat("_Scale", targetValue);
			
			if(backgroundTexture.drawCall != null && backgroundTexture.drawCall.dynamicMaterial != null)
			{
				backgroundTexture.drawCall.dynamicMaterial.SetFloat("_Scale", targetValue);
			}
		}
	}
	
	private void Update()
	{	
		if(disableTimer > 0)
		{
			disableTimer -= Time.deltaTime;
			
			if(disableTimer <= 0)
			{
				// Fires once, on the frame the countdown crosses zero.
				SetLoadingObjectState(false);
				
				SetRendererState(false);
			}
		}
	}
	
	private void SetRendererState(bool isEnabled)
	{
		GetComponent<UITexture>().enabled = isEnabled;
	}
	
	private void SetLoadingObjectState(bool isEnabled)
	{
		loadingObject.SetActive(isEnabled);
	}
}
