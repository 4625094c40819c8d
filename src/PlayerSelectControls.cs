/*
 * Fills the control prompts for a player. SetSprites sets the leave prompt from the controller
 * type. For AI it instead picks a sprite name from the first entry whose platform flags include
 * the current platform, falling back to a default name. ShowControls activates the widget that
 * matches the controller type and deactivates the rest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerSelectControls : MonoBehaviour
{
    [SerializeField]
    private List<PlayerControlWidget> _ControlWidgets;

    [SerializeField]
    private PlayerControlTypeSprite _LeaveControlSprite;

    [SerializeField]
    private List<AIControlSpriteInfo> _AISpriteInfo;

    public void SetSprites(AssignedControlType controllerType)
    {
        if (controllerType != AssignedControlType.AI)
        {
            _LeaveControlSprite.SetSpriteType(controllerType);
        }
        else
        {
            string spriteName = "gui_prompt_keyboard_O";
            // The mask test passes when every bit of the current platform is set in the entry's
            // flags, so one entry can cover several platforms; the first match in list order wins.
            AIControlSpriteInfo aiSpriteInfo = _AISpriteInfo.Find(ai => (ai.Platform & PlatformController.GetCurrentPlatform()) == PlatformController.GetCurrentPlatform());
            if (aiSpriteInfo != null)
            {
                spriteName = aiSpriteInfo.SpriteName;
            }

            _LeaveControlSprite.SetSprite(spriteName);
        }
    }

    public void ShowControls(AssignedControlType controllerType)
    {
        // First throws InvalidOperationException when no widget has this control type, so each
        // type shown needs a widget in the list; if two match, only the first is activated.
        PlayerControlWidget matchingWidget = _ControlWidgets.First(widget => widget.ControlType == controllerType);
        foreach (PlayerControlWidget widget in _ControlWidgets)
        {
            if (widget == matchingWidget)
            {
                widget.gameObject.SetActive(true);
            }
            else
            {
                widget.gameObject.SetActive(false);
            }
        }
    }
}

[System.Serializable]
public class AIControlSpriteInfo
{
    [EnumFlags]
    public CustomRuntimePlatforms Platform;
    public string SpriteName;
}
