using UnityEngine;

/// <summary>
/// The picture of one kind of control (a keyboard layout, a gamepad) with its buttons, shown in a
/// player's panel when that kind of control plays the slot.
/// </summary>
public class PlayerControlWidget : MonoBehaviour
{
    [SerializeField]
    private AssignedControlType _ControlType;

    public AssignedControlType ControlType
    {
        get { return _ControlType; }
    }
}
