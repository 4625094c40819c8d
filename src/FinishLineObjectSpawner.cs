/*
 * Makes _ObjectCount copies of a template cube under this transform and gives each a
 * FinishLineOrbitObject with its index. The copies read their radius range, scale range and tween
 * time through this spawner's read-only properties.
 */
using UnityEngine;

public class FinishLineObjectSpawner : MonoBehaviour
{
    [SerializeField]
    private GameObject _CubeObject;
    [SerializeField]
    private int _ObjectCount = 75;
    [SerializeField]
    private float _TweenTime = 1.1f;
    [SerializeField]
    private float _MinRadius = 9f;
    [SerializeField]
    private float _MaxRadius = 13f;
    [SerializeField]
    private float _MinScaleFactor = 10f;
    [SerializeField]
    private float _MaxScaleFactor = 12f;

    //
    // Properties
    //
    public float MinRadius
    {
        get { return _MinRadius; }
    }
    public float MaxRadius
    {
        get { return _MaxRadius; }
    }
    public float MinScaleValue
    {
        get { return _MinScaleFactor; }
    }
    public float MaxScaleValue
    {
        get { return _MaxScaleFactor; }
    }

    public float TweenTime
    {
        get { return _TweenTime; }
    }


    //
    // Methods
    //
    public void Spawn()
    {
        // The template is active only while it is copied, so each copy starts active; it is then
        // hidden so only the copies are seen.
        _CubeObject.SetActive(true);

        for (int i = 0; i < _ObjectCount; ++i)
        {
            GameObject gObject = Instantiate(_CubeObject) as GameObject;
            gObject.transform.parent = transform;
            FinishLineOrbitObject lineObject = gObject.AddComponent<FinishLineOrbitObject>();
            lineObject.Initialize(this, i);
        }
        _CubeObject.SetActive(false);
    }
}
