/*
 * Menu screen built around a CarouselSelector: Enter activates the icon camera, the icon panel and
 * the background and enters the selector, and Exit turns them off again. Each update reads the
 * continue and back buttons and lets the selector process the controls. It then runs the full base
 * update, or only the menu-item update while the selector is in its options selection. Navigation
 * keys are forwarded to the selector and briefly delay any ScreenStateChanger.
 */
using UnityEngine;

public class CarouselBaseScreen : BaseMenuScreen 
{
    [SerializeField]
    protected CarouselSelector _Selector;

    [SerializeField]
    protected GameObject _IconsParent;

    [SerializeField]
    protected tk2dCamera _IconCamera;
   

    [SerializeField]
    private GameObject _ScreenBackground;

    public bool AllowResetOfScreen { get; set; }

    void Awake()
    {
        // Icons start fully transparent until Enter sets the panel alpha to 1.
        SetIconPanelAlpha(0f);
    }

    public override void UpdateState()
    {
        if(PlatformOverlayController.IsOverlayOn)
        {
            return;
        }

        foreach(IPlayerControl playerControl in _MenuControls)
        {
            if (playerControl.CheckContinueButton())
            {
                // Continue only acts inside the options selection, but the break still ends the
                // scan at the first control pressing it.
                if (_Selector.IsInOptionsSelection)
                {                    
                    ContinueToNextScreen();
                }
                break;
            }
        }
        
        if (_Selector != null)
        {
            _Selector.UpdateSelector(_MenuControls);
        }

        foreach(IPlayerControl playerControl in _MenuControls)
        {
            if(playerControl.CheckBackButton())
            {
                ExitPressed();
                break;
            }
        }
        
        // In options selection the BaseScreen and base state updates are skipped, including the
        // OnUpdateScreen message.
        if (!_Selector.IsInOptionsSelection)
        {
            base.UpdateState();
        }
        else 
        {
            UpdateMenuItems();
        }
    }

    public virtual void ContinueToNextScreen()
    {
        SingletonBase<SFXManager>.Instance.PlaySound("SFX_UI_Screenswap");
    }

    private void SetIconPanelAlpha(float alphaValue)
    {
        UIPanel iconPanel = _IconsParent.GetComponent<UIPanel>();
        iconPanel.alpha = alphaValue;
    }

    public override void Enter()
    {
        SetScreenChangerState(false);
        _Selector.Enter(AllowResetOfScreen);
        _Selector.SetMenuScreen(this);
        // One-shot flag: a reset is passed to the selector only on the first Enter after the flag
        // was set.
        AllowResetOfScreen = false;

        SetCameraState(true);
        SetObjectState(_IconsParent, true);

        SetObjectState(_ScreenBackground, true);
        SetIconPanelAlpha(1f);

        base.Enter();

        // Runs after base.Enter, which is where the changers receive the menu controls.
        DelayStateChange(0.35f);
    }

    public override void Exit()
    {
        SetCameraState(false);
        SetObjectState(_IconsParent, false);
        SetObjectState(_ScreenBackground, false);

        SetIconPanelAlpha(0f);
        base.Exit();
    }

    protected override void OnSelect(KeyCode key)
    {
        DelayStateChange(0.3f);
        _Selector.OnSelect(key);
        base.OnSelect(key);
    }

    void SetCameraState(bool isEnabled)
    {
        if (_IconCamera == null) return;
        _IconCamera.gameObject.SetActive(isEnabled);
    }

    void SetObjectState(GameObject go, bool isEnabled)
    {
        if (go == null) return;
        go.SetActive(isEnabled);
    }

    protected void SetBackgroundState(bool isEnabled)
    {
        SetObjectState(_ScreenBackground, isEnabled);
    }

    protected void ExitPressed()
    {
        if (_Selector.IsInOptionsSelection)
        {
            _Selector.LeaveModeOptionsSelect();
        }
    }
}
