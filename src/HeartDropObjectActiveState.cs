/*
 * Runs the heart's live phase. On entering, it starts a timer set to the tier's LifeSpan, hands
 * the body to gravity with a speed cap, and spawns a separate target area that follows the heart
 * each physics step. Whichever comes first ends the phase: the timer running out (Gamepad) or the
 * area being triggered (Narwhal). Ending destroys the area and raises ActiveModeFinished with that
 * side.
 */
using UnityEngine;
using System;

public class HeartDropObjectActiveState : HeartDropObjectBaseState
{
    [SerializeField]
    private HeartDropTargetArea _TargetArea;

    [SerializeField]
    private PhysicMaterial _PhsysicsMaterial;

    [SerializeField]
    private float _MaxLaunchSpeed = 10f;

    private IndependentTimer _HeartActiveTimer;
    private HeartDropTargetArea _ActiveTargetArea;

    public event Action<HeartDropPlayerPointType> ActiveModeFinished;

    private HeartDropPowerTier _PowerTier;

    public override void InitializeState()
    {
        // The timer component is created and hooked here, so Enter only has to start it.
        IntializeHeartTimer();
        base.InitializeState();
    }

    private void IntializeHeartTimer()
    {
        _HeartActiveTimer = gameObject.AddComponent<IndependentTimer>();
        _HeartActiveTimer.TimerFinished += HeartTimerFinished;
    }

    public override void Enter()
    {
        // SetPowerTier is needed first, since the length comes from the tier's LifeSpan.
        _HeartActiveTimer.StartTimer(GetHeartTimerLength());
        StartPhysics();
        base.Enter();
    }

    private void HeartTimerFinished()
    {
        InvokeActiveModeFinished(HeartDropPlayerPointType.Gamepad);
    }

    public void SetPowerTier(HeartDropPowerTier powerTier)
    {
        _PowerTier = powerTier;
    }

    private float GetHeartTimerLength()
    {
        return _PowerTier.LifeSpan;
    }

    private void StartPhysics()
    {
        _RigidBody.useGravity = true;
        _RigidBody.isKinematic = false;
        LimitVelocity();
        collider.enabled = true;
        collider.material = _PhsysicsMaterial;
        CreateTriggerArea();
    }

    /// <summary>
    /// Caps the speed carried over from steering. With the default 10, a velocity of magnitude 30
    /// is scaled to 10 in the same direction, and slower ones are untouched. The squared comparison
    /// avoids a square root.
    /// </summary>
    private void LimitVelocity()
    {
        var speedSquared = _RigidBody.velocity.sqrMagnitude;
        
        if (speedSquared > _MaxLaunchSpeed * _MaxLaunchSpeed)
        {
            _RigidBody.velocity = Vector3.ClampMagnitude(_RigidBody.velocity, _MaxLaunchSpeed);
        }
    }

    private void CreateTriggerArea()
    {
        // The area is a separate object, not a child, so FixedUpdate copies the heart's position
        // into it. Scale is copied only once, at creation.
        var spawnedGameObject = Instantiate(_TargetArea.gameObject, transform.position, transform.rotation) as GameObject;
            
        _ActiveTargetArea = spawnedGameObject.GetComponent<HeartDropTargetArea>();
        _ActiveTargetArea.transform.localScale = transform.localScale;
        _ActiveTargetArea.TargetTriggered += ActiveTargetArea_Triggered;
    }

    private void ActiveTargetArea_Triggered()
    {
        InvokeActiveModeFinished(HeartDropPlayerPointType.Narwhal);
    }

    private void FixedUpdate()
    {
        SetTargetAreaPosition();
    }

    private void SetTargetAreaPosition()
    {
        if (_ActiveTargetArea == null)
        {
            return;
        }

        _ActiveTargetArea.transform.position = transform.position;
    }

    private void InvokeActiveModeFinished(HeartDropPlayerPointType playerPointType)
    {
        // Calls that arrive while this state is not current are ignored, so a timer or trigger
        // firing outside the active phase reports nothing.
        if (!_IsCurrentActiveState)
        {
            return;
        }

        Destroy(_ActiveTargetArea.gameObject);

        if (ActiveModeFinished != null)
        {
            ActiveModeFinished(playerPointType);
        }
    }
}
