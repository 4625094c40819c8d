using UnityEngine;

/// <summary>
/// Moves a player by its head: propelling pushes the head along the way it points (its local x
/// axis), turning spins it about the screen's axis (positive is a left turn, counterclockwise on
/// screen); the rest of the body follows through its joints. Run from Player.FixedUpdate.
/// </summary>
public class PlayerMoveController : MonoBehaviour
{
	[SerializeField]
	private Rigidbody _HeadRigidbody;

	/// <summary>
	/// Force of a full propel.
	/// </summary>
	[SerializeField]
	private float _Propulsion = 40f;

	/// <summary>
	/// Torque of a full turn.
	/// </summary>
	[SerializeField]
	private float _Torque = 30f;

	/// <summary>
	/// Share of the propulsion left to a slowed player (the heart throb leader).
	/// </summary>
	[SerializeField]
	private float _ReducedPropulsionFactor = 0.6f;

	private bool _IsPropulsionReduced;

	/// <summary>
	/// The part that leads, whose local x axis is the way the player points.
	/// </summary>
	public Transform Head
	{
		get { return _HeadRigidbody.transform; }
	}

	private float CurrentPropulsion
	{
		get { return _IsPropulsionReduced ? _Propulsion * _ReducedPropulsionFactor : _Propulsion; }
	}

	/// <summary>
	/// Reads the control for this physics step: propel, then a left or right turn. A player without
	/// a control yet does nothing; the AI's control never answers, the AI moves the player itself.
	/// </summary>
	public void UpdateController(IPlayerControl control)
	{
		if (control == null)
		{
			return;
		}

		float multiplier;
		if (control.CheckPropel(out multiplier))
		{
			Propel(multiplier);
		}

		// Left answers a positive multiplier and right a negative one.
		if (control.CheckLeft(out multiplier))
		{
			TurnHead(multiplier);
		}
		else if (control.CheckRight(out multiplier))
		{
			TurnHead(multiplier);
		}
	}

	public void Propel(float multiplier)
	{
		_HeadRigidbody.AddForce(_HeadRigidbody.transform.right * (CurrentPropulsion * multiplier), ForceMode.Force);
	}

	public void TurnHead(float multiplier)
	{
		_HeadRigidbody.AddTorque(Vector3.forward * (_Torque * multiplier), ForceMode.Force);
	}

	public void SetForces(float torque, float propulsion)
	{
		_Torque = torque;
		_Propulsion = propulsion;
	}

	public void ReducePropulsionVelocity()
	{
		_IsPropulsionReduced = true;
	}

	public void RestorePropulsionVelocity()
	{
		_IsPropulsionReduced = false;
	}
}
