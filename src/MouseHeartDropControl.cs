using UnityEngine;

/**
 *  MouseHeartDropControl is the control for Mouse Heart Drop. In this case when the Player has bit a heart,
 *  if it's a RaceToTheColor level, there's a key particle that falls to the bottom of the stage. In order to
 *  grab this particle, you need to hold down the mouse button.
 */
public class MouseHeartDropControl : IHeartDropControl {

    #region Constructors

    /// <summary>
    /// This reads the left mouse button and the cursor position in screen pixels.
    /// </summary>
    public MouseHeartDropControl() { }

    #endregion

    #region IHeartDropControl Interface

    public Vector3 GetTouchPosition()
    {
        return Input.mousePosition;
    }

    public bool GetTouchDown()
    {
        return Input.GetMouseButtonDown(0);
    }

    public bool GetTouchUp()
    {
        return Input.GetMouseButtonUp(0);
    }

    #endregion

    
}
