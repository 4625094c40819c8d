using UnityEngine;

/// <summary>
/// Plays the clips of a screen change on the Animation of the state left and the state entered.
/// The state change itself is made by the caller.
/// </summary>
public class AnimatedStateChange : MonoBehaviour
{
    public void StartChangeState(BaseStateManager stateManager, AnimatedChangeItemState fromState, AnimatedChangeItemState toState)
    {
        PlayClip(fromState);
        PlayClip(toState);
    }

    /// <summary>
    /// A missing state, clip name or Animation plays nothing.
    /// </summary>
    private void PlayClip(AnimatedChangeItemState itemState)
    {
        if (itemState == null || itemState.TargetState == null || string.IsNullOrEmpty(itemState.ClipName))
        {
            return;
        }

        Animation stateAnimation = itemState.TargetState.animation;
        if (stateAnimation != null)
        {
            stateAnimation.Play(itemState.ClipName);
        }
    }
}
