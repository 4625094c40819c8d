using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// States are keyed by their type name, and the current one updates every frame unless paused.
/// </summary>
public abstract class BaseStateManager : MonoBehaviour
{
	protected BaseState currentState;
	protected BaseState previousState;
	
	protected Dictionary<string, BaseState> stateCollection;
	
	private BaseState suspendedState;

	private float totalTimeInState;

	private string strCurrentState;

	private bool _IsCurrentStatePaused;

    public float TotalTimeInState {
        get 
        {
            return totalTimeInState;
        }
    }

	public bool IsCurrentStatePaused {
		get {
			return _IsCurrentStatePaused;
		}
		set {
			_IsCurrentStatePaused = value;
		}
	}

	protected virtual void Start()
	{
	}

	protected void SetStates(BaseState[] _inStates){

		SetStates(new List<BaseState>(_inStates));
	}

	/// <summary>
	/// Two states of the same type throw on Add. Every state is activated once at setup.
	/// </summary>
	protected void SetStates(List<BaseState> _inStates)
	{
		stateCollection = new Dictionary<string, BaseState>();
		int count = 0;
		foreach (BaseState state in _inStates)
		{
			// Enable all states in case they need to Awake independently
			NGUITools.SetActive(state.gameObject, true);

			string stateName = state.GetType().Name;

			stateCollection.Add(stateName, state);
			state.InitializeState();
			state.SetStateManager (this);
			count++;
		}		
	}

	/// <summary>
	/// Time in state builds up even while paused.
	/// </summary>
	protected virtual void Update() {

		UpdateState();
	}
		
	// called by update to run the current state
	private void UpdateState()
	{
		// update total time
		totalTimeInState += Time.deltaTime;
		
		// run the state update method
		if (currentState != null && (!_IsCurrentStatePaused))
		{
			currentState.UpdateState();
		}
	}
	
	// public method to get the current state name
	public string GetCurrentStateName()
	{
		return strCurrentState;
	}

	public void ChangeState<T> () where T : BaseState {

		ChangeState (typeof(T));
	}

	public void ChangeState (Type stateType) {

		ChangeState (stateType.Name);
	}

	public void ChangeState (string _strNewState) {

		ChangeState(_strNewState, false);
	}
	
	// handles change state requests
	public void ChangeState (string _strNewState, bool _forceChanges)
	{
		StartCoroutine( WaitForChangeState(_strNewState, _forceChanges) );
	}

	public void SuspendState (Type type) {

		SuspendState(type.Name);
	}

	public void SuspendState<T> () where T : BaseState {

		SuspendState(typeof(T));
	}

	/// <summary>
	/// Runs at once, not deferred. The current state gets Suspended, not Exit, so it can resume
	/// later. currentState must be non-null here.
	/// </summary>
	public void SuspendState (string typeName) {

		BaseState foundState;

		if (stateCollection.TryGetValue (typeName, out foundState)) {
			
			if (foundState != currentState) {

				suspendedState = currentState;

				// Asking for the current state does nothing.
				suspendedState.Suspended();

				//Force the change since we already checked if we were trying to change to the current state
				currentState = foundState;

				strCurrentState = typeName;

				StartNextState ();

			}

		} else {
			
			Debug.LogWarning("There was no state named (" + typeName + "). Make sure it was added to the collection and named properly");
		}
	}

	public void ResumeState(Type type) {

		ResumeState(type.Name);
	}

	public void ResumeState<T>() where T : BaseState {

		ResumeState(typeof(T));
	}

	/// <summary>
	/// Drops the suspended reference first, so a later ChangeState won't exit it again.
	/// </summary>
	public void ResumeState(string typeName) {

		BaseState foundState;

		if (stateCollection.TryGetValue (typeName, out foundState)) {

			suspendedState = null;

			// The state being resumed gets Resumed, not Enter, and the time in state is not reset.
			if (foundState != currentState) {

				if (currentState != null) {
					currentState.Exit();
				}

				foundState.Resumed();

				currentState = foundState;

				strCurrentState = typeName;
			}

		} else {
			
			Debug.LogWarning("There was no state named (" + typeName + "). Make sure it was added to the collection and named properly");
		}
	}

	// Slight delay allows the update to finish before trying to change the state,
	// otherwise we encounter issues
	IEnumerator WaitForChangeState (string _strNewState, bool _forceChanges) {

		yield return new WaitForEndOfFrame();

		BaseState foundState;
		
		if (suspendedState != null && stateCollection.TryGetValue (suspendedState.GetType().Name, out foundState)) {

			foundState.Exit();

			suspendedState = null;
		}

		if (stateCollection.TryGetValue (_strNewState, out foundState)) {

			//only change states if forced or if we are actually changing states
			if (_forceChanges || foundState != currentState) {

				if (currentState != null) {
					currentState.Exit();
				}

				currentState = foundState;
				
				strCurrentState = _strNewState;
				
				StartNextState();
				
				totalTimeInState = 0;
			}
			
		}
		// there was no key like the one sent
		else {

			Debug.LogWarning("There was no state named (" + _strNewState + "). Make sure it was added to the collection and named properly");
		}
	}

	// override this method and please call this base
	// this method allows the manager to do any setup for each state before it calls enter
	protected virtual void StartNextState() {

		// currentState must be set before this is called.
		currentState.Enter();
	}
}
