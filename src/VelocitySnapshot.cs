/*
 * Freezes a Player's rigidbodies while recording their velocities, then unfreezes them and
 * restores the motion. Init must run before Store, since the lists are null in a default struct.
 */
using UnityEngine;
using System.Collections.Generic;

public struct VelocitySnapshot
{
    public List<Vector3> LinearVelocities;
    public List<Vector3> AngularVelocities;

    public void Init()
    {
        LinearVelocities    = new List<Vector3>();
        AngularVelocities   = new List<Vector3>();
    }

    public void Store(Player _inPlayer)
    {
        // Entries are appended in GetComponentsInChildren order, and LoadFrom pairs them by index.
        // The hierarchy must therefore be unchanged, and Store should be called once per Init.
        Rigidbody[] rigidBodiesOnPlayer = _inPlayer.GetComponentsInChildren<Rigidbody>();
        for(int i=0;i<rigidBodiesOnPlayer.Length;++i)
        {
            LinearVelocities.Add(rigidBodiesOnPlayer[i].velocity);
            AngularVelocities.Add(rigidBodiesOnPlayer[i].angularVelocity);
            rigidBodiesOnPlayer[i].isKinematic = true;
        }
    }

    public void LoadFrom(Player _inPlayer)
    {
        Rigidbody[] rigidBodiesOnPlayer = _inPlayer.GetComponentsInChildren<Rigidbody>();
        for(int i=0;i<rigidBodiesOnPlayer.Length;++i)
        {
            rigidBodiesOnPlayer[i].isKinematic = false;
            // VelocityChange adds the stored velocity to the body's current one, whereas angular
            // velocity is assigned outright.
            rigidBodiesOnPlayer[i].AddForce(LinearVelocities [i], ForceMode.VelocityChange);
            rigidBodiesOnPlayer[i].angularVelocity  = AngularVelocities [i];
        }
    }
}
