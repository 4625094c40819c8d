/*
 * Holds a power pool and hands out tiers in the inspector array's order. TryGetPower takes the
 * next tier and subtracts its PointValue from the pool. RestorePower adds points back up to
 * _MaxPower, and RestorePowerOverTime adds one point per _PowerRestoreTime seconds when called
 * each frame. Reset rewinds to the first tier and refills the pool. HeartDropPowerTier holds each
 * tier's point value, lifetime and scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartDropPowerController : MonoBehaviour
{
    [SerializeField]
    private HeartDropPowerTier[] _PowerTiers;

    [SerializeField]
    private int _MaxPower = 6;

    [SerializeField]
    private float _PowerRestoreTime = 1.75f;

    private int _PowerLeft;
    private float _ElapsedTime;
    private LinkedList<HeartDropPowerTier> _PowerTiersList;
    private LinkedListNode<HeartDropPowerTier> _NextPowerTier;

    public bool HasPower
    {
        get
        {
            // TryGetPower subtracts without a floor, so the pool can reach zero or below; only a
            // positive value counts as power.
            return _PowerLeft > 0;
        }
    }

    private void Awake()
    {
        // The linked list lets TryGetPower step through tiers via Next, and lets Reset rewind to
        // First.
        _PowerTiersList = new LinkedList<HeartDropPowerTier>(_PowerTiers);
        _NextPowerTier = _PowerTiersList.First;
        Reset();
    }

    public void Reset()
    {
        _NextPowerTier = _PowerTiersList.First;
        _PowerLeft = _MaxPower;
        _ElapsedTime = 0f;
    }

    public void RestorePowerOverTime()
    {
        // Surplus time carries over. With a 1.75s restore time and 1.8s elapsed, one point is
        // added and 0.05s is kept. At most one point is added per call.
        _ElapsedTime += Time.deltaTime;
        if (_ElapsedTime >= _PowerRestoreTime)
        {
            _ElapsedTime -= _PowerRestoreTime;
            if (_PowerLeft < _MaxPower)
            {
                _PowerLeft++;
            }
        }
    }

    public bool TryGetPower(out HeartDropPowerTier powerTier)
    {
        powerTier = null;

        // Tiers are given out once each in array order until Reset, each taking its points from
        // the pool; after the last one this returns false.
        if (_NextPowerTier != null)
        {
            var nextNode = _NextPowerTier.Next;
            powerTier = _NextPowerTier.Value;
            _PowerLeft -= powerTier.PointValue;
            _NextPowerTier = nextNode;
            return true;
        }

        return false;
    }

    public void RestorePower(int powerAmount)
    {
        // With a max of 6, a pool of 5 and an amount of 2, the result is 6.
        _PowerLeft = Mathf.Min(_PowerLeft + powerAmount, _MaxPower);
    }

    public void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 100, 40), string.Format("Power: {0}", _PowerLeft));
    }
}

[System.Serializable]
public class HeartDropPowerTier
{
    [SerializeField]
    private int _PointValue;

    [SerializeField]
    private float _LifeSpan;

    [SerializeField]
    private float _ScaleAmount;

    public float LifeSpan
    {
        get
        {
            return _LifeSpan;
        }
    }

    public float ScaleAmount
    {
        get
        {
            return _ScaleAmount;
        }
    }

    public int PointValue
    {
        get
        {
            return _PointValue;
        }
    }
}
