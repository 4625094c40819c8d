/*
 * Drives one heart drop through three states on the same GameObject: spawn, active and finished.
 * Initialize must run first, because it caches the Rigidbody and state components, registers them
 * with the base manager and enters the spawn state. The spawn state reports the tier it reached.
 * That tier is stored, handed to the active state and later used as the point value. The active
 * state reports which side won, which moves the heart to the finished state and raises
 * PointAction. UpdatePosition steers the body by setting its velocity directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HeartDropObject : BaseStateManager
{
    private HeartDropObjectSpawnState _HeartDropSpawnState;
    private HeartDropObjectActiveState _HeartDropActiveState;
    private HeartDropObjectFinishedState _HeartDropFinishedState;

    private HeartDropPowerTier _PowerTier;

    [SerializeField]
    private float _ForceMoveAmount = 15f;
    private Vector3 previousForceDirection = Vector3.zero;

    private HeartDropPowerController _PowerController;
    private Rigidbody _RigidBody;

    public event Action SpawnComplete;
    public event Action<HeartDropPlayerPointType, int> PointAction;

    public void Initialize(HeartDropPowerController powerController)
    {
        _PowerController = powerController;
        _RigidBody = GetComponent<Rigidbody>();
        InitializeStates();
    }

    private void InitializeStates()
    {
        SetupStates();
        _HeartDropSpawnState.SetupPowerController(_PowerController);
        _HeartDropSpawnState.SpawnFinished += SpawnHasFinished;
        _HeartDropActiveState.ActiveModeFinished += ActiveModeFinished;

        // Events are hooked before the first ChangeState, so the spawn state already has listeners
        // when it is entered.
        ChangeState<HeartDropObjectSpawnState>();
    }

    private void SetupStates()
    {
        GetStates();
        var stateList = new List<BaseState>() { _HeartDropSpawnState, _HeartDropActiveState, _HeartDropFinishedState };
        SetStates(stateList);
    }

    private void GetStates()
    {
        _HeartDropSpawnState = GetComponent<HeartDropObjectSpawnState>();
        _HeartDropActiveState = GetComponent<HeartDropObjectActiveState>();
        _HeartDropFinishedState = GetComponent<HeartDropObjectFinishedState>();
    }

    public void TouchUpEvent()
    {
        _HeartDropSpawnState.TouchEnded();
    }

    public void EndSpawnEvent()
    {
        _HeartDropSpawnState.EndSpawn();
    }

    /// <summary>
    /// Runs on a release after the initial spawn timer. The controller is reset so the next heart
    /// starts from the first tier with a full pool.
    /// </summary>
    private void SpawnHasFinished(HeartDropPowerTier powerTier)
    {
        _PowerTier = powerTier;
        _PowerController.Reset();
        ChangeToActiveState();

        if (SpawnComplete != null)
        {
            SpawnComplete();
        }
    }

    private void ActiveModeFinished(HeartDropPlayerPointType playerPointType)
    {
        ChangeToFinishedState(playerPointType);
        AssignPoints(playerPointType);
    }

    private void AssignPoints(HeartDropPlayerPointType playerPointType)
    {
        if (PointAction != null)
        {
            PointAction(playerPointType, _PowerTier.PointValue);
        }
    }

    private void ChangeToActiveState()
    {
        // The tier must be set before entering, since the active state's Enter reads its LifeSpan
        // for the timer.
        _HeartDropActiveState.SetPowerTier(_PowerTier);
        ChangeState<HeartDropObjectActiveState>();
    }

    private void ChangeToFinishedState(HeartDropPlayerPointType playerPointType)
    {
        // This must be set before ChangeState, because the finished state's Enter picks miss or
        // get particles from it.
        _HeartDropFinishedState.PointType = playerPointType;
        ChangeState<HeartDropObjectFinishedState>();
    }

    public void UpdatePosition(Vector3 targetPosition, bool didRayCastHitEnvironment, float raycastDistance)
    {
        // Velocity is the raw offset times _ForceMoveAmount times the multiplier, so it grows with
        // distance. An offset of (2,0,0) with the default 15 and a multiplier of 1 gives (30,0,0).
        var positionDiff = GetPositionDifference(targetPosition);
        var multiplier = GetMultiplier(didRayCastHitEnvironment, raycastDistance);
        _RigidBody.velocity = positionDiff * (_ForceMoveAmount * multiplier);
    }

    private Vector3 GetPositionDifference(Vector3 targetPosition)
    {
        // Vector3.zero means no target. In that case previousForceDirection is returned instead of
        // a direction toward the origin.
        if (targetPosition == Vector3.zero)
        {
            return previousForceDirection;
        }

        return targetPosition - transform.position;
    }

    private static float GetMultiplier(bool raycastHitEnvironment, float raycastDistance)
    {
        // Near an environment hit, the distance itself scales speed: a hit 0.4 away turns 15 into
        // 6. No hit, or a hit 1 or more away, leaves the speed unchanged.
        if (raycastHitEnvironment && raycastDistance < 1f)
        {
            return raycastDistance;
        }

        return 1f;
    }

    public bool IsInCurrentState<T>() where T : HeartDropObjectBaseState
    {
        if (currentState == null)
        {
            return false;
        }

        // This is an exact type match, so a subclass of T does not count.
        return currentState.GetType() == typeof(T);
    }
}
