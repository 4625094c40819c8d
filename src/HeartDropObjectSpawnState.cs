/*
 * Handles the charge-up while a touch is held. On entering, the heart shows at 0.4 alpha with drag
 * particles. After _InitialSpawnTime it turns opaque, takes the first power tier and starts
 * scaling toward that tier's size. Each finished scale tween takes the next tier and starts
 * another tween 0.1 seconds later, until the controller has no tiers left. A release after the
 * initial timer reports the last tier taken through SpawnFinished; an earlier release, or
 * EndSpawn, refunds that tier's points and destroys the heart. SetupPowerController must run
 * before the timer ends.
 */
using UnityEngine;
using System.Collections;
using System;

public class HeartDropObjectSpawnState : HeartDropObjectBaseState
{
    [SerializeField]
    private ParticleSystem _DragParticles;

    public event Action<HeartDropPowerTier> SpawnFinished;

    [SerializeField]
    private float _InitialSpawnTime = 0.5f;

    [SerializeField]
    private float _TimeBetweenPointIncrease = 0.8f;
    
    private bool _CanSpawn;

    private IndependentTimer _InitialSpawnTimer;
    private HeartDropPowerController _PowerController;
    private tk2dSprite _HeartSprite;

    private GameObject _SpawnedParticles;
    private HeartDropPowerTier _CurrentPowerTier;

    public override void InitializeState()
    {
        InitializeSpawnTimer();
        _HeartSprite = GetComponentInChildren<tk2dSprite>();
        base.InitializeState();
    }

    private void InitializeSpawnTimer()
    {
        _InitialSpawnTimer = gameObject.AddComponent<IndependentTimer>();
        _InitialSpawnTimer.TimerFinished += InitialSpawnFinished;
    }

    public override void Enter()
    {
        SetHeartSpriteAlpha(.4f);
        _InitialSpawnTimer.StartTimer(_InitialSpawnTime);
        SpawnDragParticles();
        base.Enter();
    }

    private void SpawnDragParticles()
    {
        _SpawnedParticles = Instantiate(_DragParticles.gameObject, transform.position,
                                        Quaternion.identity) as GameObject;

        // Parented to the heart so the particles follow it; Exit destroys them.
        _SpawnedParticles.transform.parent = transform;
        _SpawnedParticles.transform.localPosition = Vector3.zero;
    }

    public override void Exit()
    {
        Destroy(_SpawnedParticles);
        base.Exit();
    }

    private void SetHeartSpriteAlpha(float alphaValue)
    {
        if (_HeartSprite == null)
        {
            return;
        }

        _HeartSprite.SetAlpha(alphaValue);
    }

    private void InitialSpawnFinished()
    {
        SetHeartSpriteAlpha(1f);
        // From here on, a release counts as a finished spawn rather than a cancel.
        _CanSpawn = true;

        HeartDropPowerTier powerTier;

        // The tier is replaced only when one is available, so _CurrentPowerTier keeps the last
        // tier handed out.
        if (_PowerController.TryGetPower(out powerTier))
        {
            _CurrentPowerTier = powerTier;
        }

        StartLinearTween();
        AddAsPointOfInterest();
    }

    public void SetupPowerController(HeartDropPowerController powerController)
    {
        _PowerController = powerController;
    }

    public void TouchEnded()
    {
        if (_CanSpawn)
        {
            FinishSpawning();
        }
        else
        {
            EndSpawn();
        }
    }

    public void EndSpawn()
    {
        // Restores the PointValue of the last tier taken, capped at the controller's maximum.
        RestorePoints();
        RemoveAsPointOfInterest();
        StartCoroutine(DelayDestroy());
        // Calling Exit directly destroys the drag particles and clears the active flag, so a
        // queued tween restart returns early.
        Exit();
    }

    private void RestorePoints()
    {
        if (_CurrentPowerTier != null)
            _PowerController.RestorePower(_CurrentPowerTier.PointValue);
    }

    private IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(0.1f);
        RemoveAsPointOfInterest();
        Destroy(gameObject);
    }

    private void AddAsPointOfInterest()
    {
        // Skipped when no level is loaded, and the Contains check prevents adding the same object
        // twice.
        if (SingletonBase<LevelManager>.Instance.CurrentLevel != null &&
            !SingletonBase<LevelManager>.Instance.CurrentLevel.PointsOfInterest.Contains(gameObject))
        {
            SingletonBase<LevelManager>.Instance.CurrentLevel.PointsOfInterest.Add(gameObject);
        }
    }

    private void StartLinearTween()
    {
        // Ends the chain once the state has exited, including a restart queued by
        // WaitForNextTween.
        if (!_IsCurrentActiveState)
        {
            return;
        }
        
        // Scales uniformly to the tier's ScaleAmount over _TimeBetweenPointIncrease seconds,
        // ignoring timeScale. The name lets FinishSpawning stop the tween, and the oncomplete
        // message calls LinearScaleFinished on this GameObject.
        var scaleValue = _CurrentPowerTier.ScaleAmount;

        iTween.ScaleTo(gameObject,
                    iTween.Hash("scale", Vector3.one * scaleValue,
                                "time", _TimeBetweenPointIncrease,
                                "oncomplete", "LinearScaleFinished",
                                "ignoretimescale", true,
                                "name", "LinearTween"));
    }

    private void LinearScaleFinished()
    {
        HeartDropPowerTier powerTier;

        // When no tier remains, the chain stops here and the heart keeps the last tier's scale.
        if (_PowerController.TryGetPower(out powerTier))
        {
            _CurrentPowerTier = powerTier;
            StartCoroutine(WaitForNextTween());
        }
    }

    private IEnumerator WaitForNextTween()
    {
        yield return new WaitForSeconds(0.1f);
        StartLinearTween();
    }

    private void FinishSpawning()
    {
        // Stops the tween and any queued restart so no further tier is taken after release, then
        // reports the tier reached.
        iTween.StopByName(gameObject, "LinearTween");
        StopAllCoroutines();

        if (SpawnFinished != null)
        {
            SpawnFinished(_CurrentPowerTier);
        }
    }
}
