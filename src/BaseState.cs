/*
 * Base for states run by BaseStateManager: every lifecycle hook (initialize, enter, update, exit,
 * suspend, resume) is empty here, and the manager reference is stored so subclasses can request
 * state changes.
 */
using UnityEngine;

public abstract class BaseState : MonoBehaviour
{
	protected BaseStateManager stateManager;
	
	public BaseStateManager StateManager
	{
		get
		{
			return this.stateManager;
		}
		set
		{
			this.stateManager = value;
		}
	}
		
	public void SetStateManager(BaseStateManager stateManager)
	{
		this.stateManager = stateManager;
	}

	public virtual void InitializeState() {

	}
	
	public virtual void Enter()
	{
	}
	
	public virtual void UpdateState()
	{
	}
	
	public virtual void Exit()
	{
	}

	public virtual void Suspended() {

	}

	public virtual void Resumed() {

	}
}
