/*
 * State for an empty player slot; it only runs the base enter, which shows its objects.
 */
using UnityEngine;

public class UnjoinedState : BaseReadyUpState
{
    public override void Enter ()
    {
        base.Enter ();
    }
}
