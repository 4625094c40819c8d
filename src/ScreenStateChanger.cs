/*
 * Changes the parent state manager's screen when a chosen input occurs. The input can be an item
 * trigger, a back press, a held back press or a start press. Two flags gate it: _IsActive is
 * cleared for a set time by DelayChangeState, and _IsActiveFrame is cleared for the rest of the
 * frame after each change, so one input cannot fire twice. A change is skipped while the "from"
 * animation is still playing; otherwise the state manager is told to change, suspend or resume,
 * and the animated transition runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenStateChanger : MonoBehaviour
{
	[SerializeField] 
	private string SoundClipOnTrigger = "SFX_UISelectOption";
	
	[SerializeField] 
	private StateChangeTrigger _StateChangeTrigger = StateChangeTrigger.OnItemTriggered;
	[SerializeField] 
	private StateChangeType stateChangeType;
	
	[SerializeField] private AnimatedChangeItemState _FromAnimatedState;
	[SerializeField] private AnimatedChangeItemState _ToAnimatedState;
	[SerializeField] private TriggerScreenAnimation[] _SecondaryAnimations;
	[SerializeField] private UISprite _DelayRadialMeter;
	
	private AnimatedStateChange _AnimatedStateChanger;
	
	private bool _IsActive = true;
	public bool IsActive
	{
		get
		{
			return _IsActive;
		}
		set
		{
			_IsActive = value;
		}
	}
	/// <summary>
	/// One-frame lock set by ChangeToState and cleared by DelayedActivate at the end of that frame.
	/// </summary>
	private bool _IsActiveFrame = true;
	
	/// <summary>
	/// Must be set with SetMenuControls before a back, held-back or start trigger is polled, since
	/// the foreach loops below enumerate it without a null check.
	/// </summary>
	private IEnumerable<IPlayerControl> _MenuControls;
	
	public bool CanChangeState()
	{
		return _IsActive && _IsActiveFrame;
	}
	
	private void Awake()
	{
		_AnimatedStateChanger = gameObject.AddComponent<AnimatedStateChange>();
	}
	
	// Deactivating the screen stops DelayedActivate, so a screen shown again starts active.
	private void OnEnable()
	{
		_IsActiveFrame = true;
	}
	
	public void SetMenuControls(IEnumerable<IPlayerControl> menuControls)
	{
		_MenuControls = menuControls;
	}
	
	public void DelayChangeState(float delayTime)
	{
		_IsActive = false;
		
		// Stops any earlier wait first, so calling this again restarts the delay from the new time
		// rather than ending at the older one.
		StopCoroutine("WaitToDelayState");
		StartCoroutine("WaitToDelayState", delayTime);
	}
	
	private IEnumerator WaitToDelayState(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		_IsActive = true;
	}
	
	private void OnUpdateScreen()
	{
		// No polling while either lock is on or while the platform overlay is showing.
		if(!_IsActive || !_IsActiveFrame || PlatformOverlayController.IsOverlayOn) 
			return;
		
		if(_StateChangeTrigger == StateChangeTrigger.OnBackButton)
		{	
			foreach(IPlayerControl control in _MenuControls)
			{
				if(control.CheckBackButton())
				{
					SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_Screenswap", 1);
					ChangeToState(_ToAnimatedState);
					break;
				}
			}
		}
		
		if(_StateChangeTrigger == StateChangeTrigger.OnDelayExitPress)
		{
			// The meter shows the largest hold progress of any control. With controls at 0.3 and
			// 0.7, for example, it shows 0.7. If a control completes its hold, the loop breaks and
			// the meter gets only the largest value seen before that control.
			float currentValue = 0f;
			
			foreach(IPlayerControl control in _MenuControls)
			{
				float value = 0f;
				
				if(control.CheckDelayBackButton(out value))
				{
					SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_Screenswap", 1);
					ChangeToState(_ToAnimatedState);
					break;
				}
				
				if(value > currentValue)
					currentValue = value;
			}
			
			SetRadialMeterValue(currentValue);
		}
		
		if(_StateChangeTrigger == StateChangeTrigger.OnStartPress)
		{	
			foreach(IPlayerControl control in _MenuControls)
			{
				if(control.CheckPlayerScreenStart())
				{
					ChangeToState(_ToAnimatedState);
					break;
				}
			}
		}
	}
	
	private void SetRadialMeterValue(float value)
	{
		if(_DelayRadialMeter == null)
			return;
		
		_DelayRadialMeter.fillAmount = value;
	}
	
	private void OnItemTriggered()
	{
		if(_StateChangeTrigger == StateChangeTrigger.OnItemTriggered)
		{	
			SingletonBase<SFXManager>.Instance.PlaySound(SoundClipOnTrigger, 1);
			ChangeToState(_ToAnimatedState);
		}
	}
	
	private void ChangeToState(AnimatedChangeItemState toStateChange)
	{	
		bool doChange = true;
		
		// Blocks the change while the outgoing screen's animation is still playing, so a second
		// transition cannot start over it.
		if(_FromAnimatedState != null && _FromAnimatedState.TargetState != null
			&& _FromAnimatedState.TargetState.animation != null
			&& _FromAnimatedState.TargetState.animation.isPlaying)
		{
			doChange = false;
		}
		
		
		if(toStateChange != null && toStateChange.TargetState != null && doChange)
		{	
			// The state manager is looked up in the parents only when a change will happen.
			var stateManager = NGUITools.FindInParents<BaseStateManager>(gameObject);
			
			switch(stateChangeType)
			{
			case StateChangeType.Change:		
				stateManager.ChangeState(toStateChange.TargetState.GetType());
				break;
			case StateChangeType.Suspend:
				stateManager.SuspendState(toStateChange.TargetState.GetType());
				break;
			case StateChangeType.Resume:
				stateManager.ResumeState(toStateChange.TargetState.GetType());
				break;
			}
			
			_AnimatedStateChanger.StartChangeState(stateManager, _FromAnimatedState, toStateChange);
		}
		
		// Secondary animations play even when the change above was blocked, as long as each entry
		// has both a component and a clip.
		if(_SecondaryAnimations != null && _SecondaryAnimations.Length > 0)
		{
			foreach(TriggerScreenAnimation animation in _SecondaryAnimations)
			{
				if(animation != null && animation._AnimationComponent != null && animation._Clip != null)
				{
					animation._AnimationComponent.Play(animation._Clip.name);
				}
			}
		}
		
		// The one-frame lock is also set when the change was blocked.
		_IsActiveFrame = false;
		
		StartCoroutine("DelayedActivate");
	}
	
	private IEnumerator DelayedActivate()
	{
		yield return new WaitForEndOfFrame();
		_IsActiveFrame = true;
	}
}
