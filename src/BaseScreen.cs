/*
 * Base screen state that shows and hides its GameObject through NGUITools on Enter and Exit. It
 * forwards timing and active flags to the ScreenStateChanger components on the same object.
 * InitializeState must run first: it collects those changers, and until then the forwarding
 * methods do nothing.
 */
using UnityEngine;

public class BaseScreen : BaseState
{
    private bool _DelayHide;

    [SerializeField]
    protected bool _HideOnInitialize = true;

    protected ScreenStateChanger[] _ScreenStateChangers; 

    public bool DelayHide
    {
        get { return _DelayHide; }
        set { _DelayHide = value; }
    }

    public bool HasBeenInitialized{ get; private set; }

    public override void InitializeState()
    {
        _ScreenStateChangers = GetComponents<ScreenStateChanger>();
        HasBeenInitialized = true;
        base.InitializeState();

        // Screens start hidden unless _HideOnInitialize is cleared; Enter shows them again.
        if (_HideOnInitialize)
        {
            Hide();
        }
    }

    public override void UpdateState()
    {
        // Sent to this GameObject's own components before the base update; a missing receiver is
        // ignored.
        Notify("OnUpdateScreen");
        base.UpdateState();
    }

    public virtual void ExitStatePressed()
    {
    }

    public virtual void CurrentItemTriggered(bool isItemActive)
    {
    }

    public override void Enter()
    {        
        Show();
        base.Enter();
    }

    public override void Exit()
    {
        // With DelayHide set, Exit leaves the object active and only the base exit runs.
        if (!_DelayHide)
        {
            Hide();
        }

        base.Exit();
    }

    public virtual void Show()
    {
        NGUITools.SetActive(gameObject, true);
    }

    public virtual void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    private void Notify(string methodName)
    {
        if (methodName == null) return;
        SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
    }

    protected void SetScreenChangerState(bool isActive)
    {
        if(_ScreenStateChangers == null)        
            return;

        foreach(ScreenStateChanger changer in _ScreenStateChangers)
        {
            changer.IsActive = isActive;
        }
    }

    protected void DelayStateChange(float delayTime)
    {
        if (_ScreenStateChangers == null)
            return;

        foreach(ScreenStateChanger changer in _ScreenStateChangers)
        {
            changer.DelayChangeState(delayTime);
        }
    }
}
