using UnityEngine;

/**
 * DelayedButtonPress gives a duration for how long a button needs to be held down for.
 * This is useful for the slider on ready player. Where the player needs to hold down the back
 * button for a duration of time before returning back to the main menu.
 */
public class DelayedButtonPress
{
    private float duration;
    private float startTime;
    private float deltaTime;
    private bool previousButtonState;
    private bool countTimer = true;

    public DelayedButtonPress(float duration)
    {
        this.duration = duration;
    }

    /// <summary>
    /// This returns true once per hold, when the button has been down for duration seconds. The
    /// button must be released before it can fire again. delayValue reports 0 to 1 progress for a
    /// slider.
    /// </summary>
    public bool CheckPress(bool isDown, out float delayValue)
    {
        if (isDown)
        {
            // This maps last frame's elapsed time, so the progress lags by one frame. The range is
            // not clamped here; it depends on MathE.Map.
            delayValue = MathE.Map(deltaTime, 0, duration, 0f, 1f);

            // The start time is taken on the first frame the button is down.
            if (!previousButtonState)
                startTime = Time.realtimeSinceStartup;

            if (countTimer)
            {
                deltaTime = Time.realtimeSinceStartup - startTime;

                if (deltaTime >= duration)
                {
                    countTimer = false;
                    return true;
                }
            }
        }
        else
        {
            countTimer = true;
            deltaTime = 0;
            delayValue = 0;
        }

        previousButtonState = isDown;
        return false;
    }

    
}
