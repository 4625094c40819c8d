/*
 * Each spawned cube starts at the spawner's centre (radius 0) at an angle chosen by noise, tweens
 * out to a random radius, waits 0.1 s, then tweens back to the centre. It spins at a constant
 * random rate the whole time. The spherical coordinates live in one field, so the outward and
 * return tweens share the same angles and differ only in radius.
 */
using UnityEngine;
using System.Collections;

public class FinishLineOrbitObject : MonoBehaviour
{
    #region Fields (5) 

    private SphericalCoordinates _SphericalCoordinates;
    private Vector3 _RotationSpeed;
    private FinishLineObjectSpawner _ObjectSpawner;
    private iTween.EaseType _MoveOutEaseType = iTween.EaseType.easeInExpo;
    private iTween.EaseType _MoveInEaseType = iTween.EaseType.easeOutExpo;

    #endregion Fields 

    #region Methods (8) 

    // Public Methods (1) 

    public void Initialize(FinishLineObjectSpawner objectSpawner, int index)
    {
        _ObjectSpawner = objectSpawner;

        // Besides returning the start point, this call fills _SphericalCoordinates, whose angles
        // the lines below keep while changing only Radius.
        transform.localPosition = GetRandomSphereLocation(0f, index);
        transform.rotation = GetRandomRotation(360f);
        // Each axis gets 0 to 50 and is used in Update as degrees per second.
        _RotationSpeed = GetRandomRotation(50f).eulerAngles;
        _SphericalCoordinates.Radius = GetRandomRadius();
        // Scale shrinks as radius grows: at radius 9 with factors 10 to 12 the scale lands between
        // 1.11 and 1.33, at radius 13 between 0.77 and 0.92.
        float scaleFactor = 1f / _SphericalCoordinates.Radius;
        transform.localScale = GetRandomScale(scaleFactor * _ObjectSpawner.MinScaleValue, scaleFactor * _ObjectSpawner.MaxScaleValue);
        // islocal makes the target relative to the spawner, which is this object's parent.
        iTween.MoveTo(gameObject, iTween.Hash(
            "position", _SphericalCoordinates.GetCartesianCoordinates(),
            "time", _ObjectSpawner.TweenTime,
            "easetype", _MoveInEaseType,
            "islocal", true,
            "oncomplete", "FirstTweenComplete"
            ));
    }
    // Private Methods (7) 

    float GetRandomRadius()
    {
        // The result lies within 0.5 of one of the two bounds, e.g. 8.5 to 9.5 or 12.5 to 13.5
        // with the spawner defaults; values in between are not produced.
        float radiusRange = .5f;
        float oneRadiusMeasure = _ObjectSpawner.MinRadius;

        if (RandomE.SplitChance())
        {
            oneRadiusMeasure = _ObjectSpawner.MaxRadius;
        }

        return UnityEngine.Random.Range(oneRadiusMeasure - radiusRange, oneRadiusMeasure + radiusRange);
    }

    void FirstTweenComplete()
    {
        StartCoroutine(DelaySecondTween());
    }

    IEnumerator DelaySecondTween()
    {
        yield return new WaitForSeconds(.1f);
        // Radius 0 sends the cube back to the spawner's centre along the same angles it went out
        // on.
        _SphericalCoordinates.Radius = 0f;
        iTween.MoveTo(gameObject, iTween.Hash(
            "position", _SphericalCoordinates.GetCartesianCoordinates(),
            "time", _ObjectSpawner.TweenTime,
            "easetype", _MoveOutEaseType,
            "islocal", true
            ));
    }

    void Update()
    {
        transform.Rotate(_RotationSpeed * Time.deltaTime, Space.Self);
    }

    private Vector3 GetRandomSphereLocation(float radius, float index)
    {
        // Perlin noise is sampled at the index along one axis and a random point along the other,
        // and the result is then mapped from 0..1 to -10..10.
        float randomPolarUnit = Mathf.PerlinNoise(index, UnityEngine.Random.Range(0f, 1f));
        float randomElevationUnit = Mathf.PerlinNoise(UnityEngine.Random.Range(0f, 1f), index);

        _SphericalCoordinates = new SphericalCoordinates()
        {
            Radius = radius,
            Polar = MathE.Map(randomPolarUnit, 0f, 1f, -10f, 10f),
            Elevation = MathE.Map(randomElevationUnit, 0f, 1f, -10f, 10f)
        };

        return _SphericalCoordinates.GetCartesianCoordinates();
    }

    private Quaternion GetRandomRotation(float maxRotation)
    {
        return Quaternion.Euler(new Vector3(
            UnityEngine.Random.Range(0f, maxRotation),
            UnityEngine.Random.Range(0f, maxRotation),
            UnityEngine.Random.Range(0f, maxRotation)));
    }

    private Vector3 GetRandomScale(float minScale, float maxScale)
    {
        float newScale = UnityEngine.Random.Range(minScale, maxScale);

        return new Vector3(newScale, newScale, newScale);
    }
    #endregion Methods 
}
