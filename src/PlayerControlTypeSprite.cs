using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A button prompt whose sprite follows the kind of control it is shown for, e.g. the leave button
/// of a keyboard layout or of a gamepad.
/// </summary>
public class PlayerControlTypeSprite : MonoBehaviour
{
    [SerializeField]
    private UISprite _Sprite;

    [SerializeField]
    private List<ControlTypeSprite> _ControlTypeSprites;

    /// <summary>
    /// Shows the sprite listed for the control type; a type with no sprite listed leaves the
    /// prompt as it is.
    /// </summary>
    public void SetSpriteType(AssignedControlType controlType)
    {
        ControlTypeSprite typeSprite = _ControlTypeSprites.Find(info => info.ControlType == controlType);
        if (typeSprite != null)
        {
            SetSprite(typeSprite.SpriteName);
        }
    }

    public void SetSprite(string spriteName)
    {
        _Sprite.spriteName = spriteName;
        _Sprite.MakePixelPerfect();
    }

    /// <summary>
    /// The sprite of one control type.
    /// </summary>
    [System.Serializable]
    public class ControlTypeSprite
    {
        public AssignedControlType ControlType;
        public string SpriteName;
    }
}
