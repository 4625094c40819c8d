using UnityEngine;

/// <summary>
/// Names a state and the animation clip its object plays when a screen change leaves or enters it.
/// </summary>
public class AnimatedChangeItemState : MonoBehaviour
{
    [SerializeField]
    private BaseState _TargetState;

    [SerializeField]
    private string _ClipName;

    public BaseState TargetState
    {
        get
        {
            return _TargetState;
        }
    }

    public string ClipName
    {
        get
        {
            return _ClipName;
        }
    }
}
