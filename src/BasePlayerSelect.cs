/*
 * Abstract menu screen base for player-selection screens, requiring a CanStart check.
 */
using UnityEngine;

public abstract class BasePlayerSelect : BaseMenuScreen
{
    public virtual void ControllerConnectedChanged() { }

    protected abstract bool CanStart();
}
