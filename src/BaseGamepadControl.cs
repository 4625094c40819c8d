using UnityEngine;

/**
 * BaseGamepadControls takes care of the values for the analog sticks on gamepads. Since both
 * PSBaseControl and Gamepad Control need these values, you can put this class as a base for them to 
 * inherit and retrieve the values for the analog stick as well as Dpad.
 */
public class BaseGamepadControl
{
    /// <summary>
    /// Stick values within plus or minus 0.24 are ignored as drift for player turning.
    /// </summary>
    protected const float ThumbstickTolerance = 0.24f;
    protected float mNextEvent = 0;


    /// <summary>
    /// GetDirection returns only -1, 0 or +1, so the 0.01 test is simply "not zero".
    /// </summary>
    protected bool GetMenuMultiplier(float axisValue, out float multiplier)
    {
        multiplier = GetDirection(axisValue);
        return System.Math.Abs(multiplier) > 0.01F;
    }

    protected bool GetPlayerLeft(float axisValue, out float multiplier)
    {
        multiplier = 0.0f;
        if (axisValue < -ThumbstickTolerance)
        {
            // This negates, so a left push of -0.5 gives +0.5.
            multiplier = -axisValue;
            return true;
        }
        return false;
    }

    protected bool GetPlayerRight(float axisValue, out float multiplier)
    {
        multiplier = 0.0f;
        if (axisValue > ThumbstickTolerance)
        {
            // This also negates, so a right push gives a negative multiplier. This matches
            // KeyboardControl, where right turns are negative too.
            multiplier = -axisValue;
            return true;
        }       
        return false;
    }

    /// <summary>
    /// This function returns the direction from the 
    /// specified value. It defines an interval mNextEvent,
    /// so that if the input state stays the same for a repeated
    /// call to GetDirection no new event is produced before
    /// the interval has passed.
    /// </summary>
    /// <param name="val">The axis value</param>
    /// <returns>+1, -1 or 0 when there is no event</returns>
    protected int GetDirection(float val)
    {
        const float delayTime = 0.15f;

        // Unscaled real time is used, so menu repeat still works while Time.timeScale is zero.
        float t = Time.realtimeSinceStartup;
        int res = 0;

        //only react, if the interval up to mNextEvent has passed
        if (mNextEvent < t)
        {
            // Menu navigation needs a stronger push, beyond 0.75, than turning does. Once an event
            // fires, the same input is ignored for 0.15 s. For example, holding right steps once
            // about every 0.15 s.
            if (val > 0.75f)
            {
                //Set up the interval to the next possible event
                mNextEvent = t + delayTime;
                res = +1;
            }

            if (val < -0.75f)
            {
                mNextEvent = t + delayTime;
                res = -1;
            }
        }

        //return the event
       
        return res;
    }

}
