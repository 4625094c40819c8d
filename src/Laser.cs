using System.Collections.Generic;
using UnityEngine;

public class Laser : MonoBehaviour
{
    #region Fields (4) 

    /// <summary>
    ///     The bounding cube of the light ray
    /// </summary>
    public GameObject laserAsset;

    /// <summary>
    ///     Direction that the beam is pointing.
    /// </summary>
    private Vector3 direction;

    /// <summary>
    ///     The pool of available laser assets that we are going to hold on to
    /// </summary>
    private List<GameObject> laserAssetPool;

    /// <summary>
    ///     The number of beam segments (one per bounce) the laser can draw
    /// </summary>
    public int numBeams = 5;

    #endregion Fields 

    #region Properties (1) 

    public Vector3 Direction
    {
        get
        {
            return direction;
        }
        set
        {
            direction = value;
        }
    }

    #endregion Properties 

    #region Methods (6) 

    // Private Methods (6) 

    private void Start()
    {
        laserAssetPool = new List<GameObject>();

        // One pooled segment per possible bounce; numBeams must not change after Start, since
        // indexes are taken from it.
        for (int i = 0; i < numBeams; i++)
        {
            // Pooled segments are parked far off-screen when unused.
            GameObject beam = Instantiate(laserAsset, new Vector3(-9999f, -9999f, -9999f), Quaternion.identity) as GameObject;
            laserAssetPool.Add(beam);
        }
    }

    private void Update()
    {
        direction = transform.forward;
        // All segments are hidden each frame so those not reached by this frame's bounces don't
        // stay visible.
        ResetAllLaserPositions();
        CalculateLaser(0, transform.position, Direction);
    }

    // Moves every pooled beam out of view before the laser path is recalculated
    private void ResetAllLaserPositions()
    {
        foreach (GameObject beam in laserAssetPool)
        {
            beam.transform.position = new Vector3(-9999f, -9999f, -9999f);
        }
    }

    private void CalculateLaser(int _currentIndex, Vector3 _startPos, Vector3 _direction)
    {
        //Local variables
        Vector3 endPos = Vector3.zero;

        //Handle raycast out here, we they don't hit ground lol
        RaycastHit hit;
        hit = new RaycastHit();

        // Bit shift the index of each layer to get a bit mask
        int layerMask = 1 | (1 << 8) | (1 << 9) | (1 << 10) | (1 << 11) | (1 << 12);

        Ray hitPath = new Ray(_startPos, _direction);

        if (Physics.Raycast(hitPath, out hit, Mathf.Infinity, layerMask))
        {
            endPos = hit.point;
            // Any HeartTarget within 0.5 of the hit point is hit, and hitting one stops the bounce
            // chain.
            var overlaps = Physics.OverlapSphere(endPos, .5f);

            var collideWithSomething = false;
            //When hit, do this
            for (int i = 0; i < overlaps.Length; i++)
            {
                if (overlaps[i].GetComponent<HeartTarget>() != null)
                {
                    overlaps[i].SendMessage("ProjectileHit", 2);

                    collideWithSomething = true;
                }
            }



            // Handle bouncing
            if (!collideWithSomething && _currentIndex + 1 < numBeams)
            {


                Vector3 newStartPos = endPos;

                // Reflect off the surface we hit with the laser
                Vector3 newDirection = Vector3.Reflect(_direction, hit.normal);

                // Recursive call back into our function for the new direction vector
                CalculateLaser(_currentIndex + 1, newStartPos, newDirection);
            }
        }
        else
        {
            // If the raycast doesn't hit we just draw the ray for 300 units off into space
            endPos = _startPos + _direction * 300;
        }

        // Handle drawing the laser path
        Vector3 raydist = endPos - _startPos;
        // Height is half the length, fitting a primitive whose height is twice its y scale; e.g.
        // 10 units gives y scale 5.
        Vector3 laserScale = new Vector3(laserAsset.transform.localScale.x, raydist.magnitude / 2f, laserAsset.transform.localScale.z);
        // Centred at the midpoint and aligned with the segment so it spans both points.
        Vector3 laserPosition = _startPos + (raydist / 2f);

        GameObject laser = laserAssetPool[_currentIndex].gameObject;
        laser.transform.up = raydist;
        laser.transform.localScale = laserScale;
        laser.transform.position = laserPosition;
    }


    private void DrawBetweenTwoPoints()
    {
    }

    private void FaceCamera()
    {
        Vector3 lookDirection = transform.position - Camera.main.transform.position;
        lookDirection.x = 0;
        transform.rotation = Quaternion.LookRotation(lookDirection);
    }
    #endregion Methods 
}
