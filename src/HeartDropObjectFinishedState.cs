/*
 * Plays the end of a heart drop. On entering, it hides the heart sprite, spawns crack particles
 * and a miss or get burst chosen by PointType, and removes the heart from the level's points of
 * interest. After 1.5 seconds a coroutine destroys each spawned particle object and then the heart
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeartDropObjectFinishedState : HeartDropObjectBaseState
{
    [SerializeField]
    private GameObject _HeartCrackParticles;

    [SerializeField]
    private ParticleSystem _MissParticles;

    [SerializeField]
    private ParticleSystem _GetParticles;

    public HeartDropPlayerPointType PointType { get; set; }

    /// <summary>
    /// Particles appear 5 units along z from the heart.
    /// </summary>
    private Vector3 _ParticleOffset = new Vector3(0f, 0f, 5f);
    private List<GameObject> _ParticleSystems = new List<GameObject>();

    public override void Enter()
    {
        HideHeartSprite();
        SpawnParticleSystems();
        StartCoroutine(DisableHeartDrop());
        base.Enter();
    }

    private void SpawnParticleSystems()
    {
        var crackParticles = SpawnHeartCrackParticles();
        // Crack particles are optional; without a prefab this entry is null.
        _ParticleSystems.Add(crackParticles);

        var resultParticles = default(GameObject);
        
        // Gamepad is the result when the active timer ran out and shows the miss burst. Any other
        // type shows the get burst.
        if (PointType == HeartDropPlayerPointType.Gamepad)
        {
            resultParticles = Instantiate(_MissParticles.gameObject, transform.position + _ParticleOffset, Quaternion.identity) as GameObject;
        }
        else
        {
            resultParticles = Instantiate(_GetParticles.gameObject, transform.position + _ParticleOffset, Quaternion.identity) as GameObject;
        }

        _ParticleSystems.Add(resultParticles);
    }

    private void TurnOffPhysics()
    {
        _RigidBody.useGravity = false;
        collider.enabled = false;
    }

    private GameObject SpawnHeartCrackParticles()
    {
        if (_HeartCrackParticles == null)
        {
            return null;
        }

        return Instantiate(_HeartCrackParticles, transform.position + _ParticleOffset, Quaternion.identity) as GameObject;
    }

    private IEnumerator DisableHeartDrop()
    {
        RemoveAsPointOfInterest();
        yield return new WaitForSeconds(1.5f);

        // Particles are destroyed separately because they were instantiated without a parent, so
        // destroying the heart would leave them behind.
        for (var i = _ParticleSystems.Count - 1; i >= 0; i--)
        {
            Destroy(_ParticleSystems[i]);
        }

        Destroy(gameObject);
    }

    private void HideHeartSprite()
    {
        var heartSprite = GetComponentInChildren<tk2dSprite>();

        if (heartSprite == null)
        {
            return;
        }

        heartSprite.gameObject.SetActive(false);
    }
}
