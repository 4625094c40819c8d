/*
 * Player-controlled UFO rigidbody. Each physics step it pushes along the control's joystick
 * vector, doubled while boosting. Each frame it tilts its sprite by horizontal velocity and, on a
 * force-push press, shoves each nearby Player away. Nothing happens until SetPlayerControl
 * supplies a control.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UFOPlayer : MonoBehaviour
{
    [SerializeField]
    float _ForceMoveMultiplier = 10.0f;
    float _BoostMultiplier = 2.0f;
    [SerializeField]
    ForceMode _ForceType = ForceMode.Acceleration;

    [SerializeField]
    float _ForcePushRadius = 7.0f;
    [SerializeField]
    float _ForcePushMulitplier = 10.0f;
    
    tk2dSprite _UFOSprite;
    IUFOControl _PlayerControl;
    bool _IsBoosting;
    bool _AllowBoost = true;
    float _CurrentRotation;

    void Awake()
    {
        _UFOSprite = GetComponentInChildren<tk2dSprite>();
    }

    public void SetPlayerControl(IUFOControl playerControl)
    {
        _PlayerControl = playerControl;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    void Update()
    {
        if (_PlayerControl == null)
        {
            return;
        }

        RotateSprite();
        // The press is read once a frame, as the control reports it, not once a physics step.
        CheckForcePush();
    }

    void RotateSprite()
    {
        float forward = rigidbody.velocity.x;
        // Rightward velocity tilts the sprite toward negative angles, and the result is capped at
        // 85 degrees either way.
        float targetRot = Mathf.Clamp(MathE.Map(forward, -7.0f, 7.0f, 45.0f, -45.0f), -85.0f, 85.0f);
        if (_UFOSprite != null)
        {
            // Smoothed with Lerp so the tilt eases toward the target instead of snapping to it.
            _CurrentRotation = Mathf.Lerp(_CurrentRotation, targetRot, Time.smoothDeltaTime * 4.0f);
            _UFOSprite.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, _CurrentRotation));
        }
    }

    void FixedUpdate()
    {
        if (_PlayerControl == null)
        {
            return;
        }

        Vector2 joystick = _PlayerControl.GetJoystickVector();
        float boostmultiplier = GetBoostMultiplier();
        // Example: a joystick of (1, 0) while boosting, with the default multiplier of 10 and a
        // 0.02 fixed step, gives 10 × 2 × 0.02 = 0.4 on x.
        rigidbody.AddForce(new Vector3(joystick.x, joystick.y, 0.0f) * _ForceMoveMultiplier * boostmultiplier * Time.deltaTime, _ForceType);
    }

    void CheckForcePush()
    {
        if (_PlayerControl.CheckForcePush())
        { 
            IEnumerable<Player> playersToPush = PlayerManager.GetPlayersWithingDistance(transform.position, _ForcePushRadius);
            foreach (Player player in playersToPush)
            {
                // A player exactly at the UFO's position gets a zero direction and so no push; any
                // other player gets an impulse of magnitude _ForcePushMulitplier.
                Vector3 dir = (player.GetPlayerPosition() - transform.position).normalized;
                player.AddImpulseToAllRigidbodies(dir * _ForcePushMulitplier);
            }
        }
    }

    float GetBoostMultiplier()
    {
        // Reset each step so the boost lasts only while the control reports it.
        _IsBoosting = false;
        if (_AllowBoost)
        {
            if (_PlayerControl.CheckBoost())
            {
                _IsBoosting = true;
            }
        }

        return _IsBoosting ? _BoostMultiplier : 1.0f;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, _ForcePushRadius);
    }
}
