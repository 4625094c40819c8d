/*
 * Raises TargetTriggered when a collider entering this trigger matches the configured condition.
 * The condition can be a player-tagged object, a collider tagged Spear, or one named
 * collisionspot. Any other condition never triggers.
 */
using UnityEngine;
using System;

public class HeartDropTargetArea : MonoBehaviour
{
    [SerializeField]
    private HeartDropTriggerCondition _TriggerCondition;
    public event Action TargetTriggered;

    private void OnTriggerEnter(Collider other)
    {
        if (CheckTriggerCondition(other))
        {
            if (TargetTriggered != null)
            {
                // Raised on every matching entry, so several can arrive; the active state ignores
                // those after it has left.
                TargetTriggered();
            }
        }
    }

    private bool CheckTriggerCondition(Collider other)
    {
        switch (_TriggerCondition)
        {
            case HeartDropTriggerCondition.Narwhal:
                return other.gameObject.IsPlayerByTag();

            case HeartDropTriggerCondition.Tusk:
                return other.CompareTag("Spear");

            case HeartDropTriggerCondition.TuskTip:
                return other.name == "collisionspot";

            default:
                return false;
        }
    }
}
