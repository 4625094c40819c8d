/*
 * Turns PlayStation Network, save and ranking events into OK dialogs on the shared
 * DialogController, and re-raises that controller's overlay toggles as its own OverlayToggled
 * event. Start first gives the controller a table that pairs each dialog context with the handler
 * to run when OK closes it, and only then subscribes to the platform events. Resetting the save
 * takes two dialogs: OK on the warning deletes the save and then requests a second confirmation
 * dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class PS4Overlay : MonoBehaviour, IPlatformOverlay
{
    /// <summary>
    /// Compared against the ranking error code once that code is formatted as eight uppercase hex
    /// digits.
    /// </summary>
    private const string SCE_ERR_PATCH_AVAILABLE_PS4 = "8055000F";
    
	public event System.Action<bool> OverlayToggled;
    
	[SerializeField]
	private DialogController _DialogController;

    void Start() 
    {
        // The mapping list is handed over before any event can open a dialog, because
        // DialogController searches that list with Find whenever a dialog closes.
        CreateEventMappings();
        HookUpEvents();
    }
    
    /// <summary>
    /// Creates the event mappings.
    /// Need to provide the mapping between the dialog context and the events that need to occur as a result
    /// </summary>
    private void CreateEventMappings ()
    {
        // DialogController runs the first entry whose context and button match the closed dialog;
        // a context with no entry closes with no follow-up.
        List<DialogContextMapping> contextEventMapping = new List<DialogContextMapping>() {
			new DialogContextMapping(PS4DialogContext.SignedOut, DialogEventType.Ok, () => { Continue(); }),
			new DialogContextMapping(PS4DialogContext.AgeRestriction, DialogEventType.Ok, () => { AgeRestrictionOK(); }), // if the ageRestriction Dialog OK'd, we're done.
			new DialogContextMapping(PS4DialogContext.ResetSaveWarning, DialogEventType.Ok, () => { ResetSaveOK(); }), // if the reset save dialog OK'd, let's do the save flush and show our next dialog.
			new DialogContextMapping(PS4DialogContext.ResetSave, DialogEventType.Ok, () => { ResetSaveDone(); }), // reset save done.
            new DialogContextMapping(PS4DialogContext.PatchAvailable, DialogEventType.Ok, () => { Continue(); }) // if the patch dialog is ok'd, need to continue to the game.
        };
        
        _DialogController.AddEventMappings(contextEventMapping);
    }
    
    private void HookUpEvents()
    {
        _DialogController.OverlayToggled += SetOverlayState;

        Sony.NP.System.OnConnectionDown += OnConnectionDown;
        Sony.NP.User.OnSignedOut += OnSignedOut;
        Sony.NP.User.OnSignInError += OnSignInError;
        PS4UserSaving.ResetUserSave += DeletedSaveFile;
        PSLeaderboard.AgeRestrictedUserSignIn += OnAgeRestrictedUserSignedIn;
        PSUser.OnUnderageAccountSignedIn += SubAccountEvent;
        Sony.NP.Ranking.OnRankingError += OnRankingError;
    }
	
	private void SetOverlayState (bool isToggled)
	{
		if (OverlayToggled != null) {
			OverlayToggled(isToggled);
		}
	}
    
    private void ShowSignedOut()
    {
        // Kiosk builds never show the signed-out dialog.
        if (DemoManager.GameVersionType != VersionType.Kiosk)
        {
            PS4OverlayDebugLog("ShowSignedOut event in PS4Overlay");
			_DialogController.TryShowDialog(new ModalDialogInfo(ModalDialogType.Ok, PS4DialogContext.SignedOut, "PSN_Signed_Out", "PSN_Signed_Out"));
        }
    }
    
    private void OnSignedOut(Sony.NP.Messages.PluginMessage msg)
    {
        PS4OverlayDebugLog("OnSignedOut event");
        ShowSignedOut();
    }
    
    private void OnSignInError(Sony.NP.Messages.PluginMessage msg)
    {
    }

    private void OnConnectionDown(Sony.NP.Messages.PluginMessage msg)
    {
    }
    
    private void OnRankingError(Sony.NP.Messages.PluginMessage msg)
    {
        Sony.NP.ResultCode resultCode = new Sony.NP.ResultCode();
        Sony.NP.Ranking.GetLastError( ref resultCode );

       
        // GetLastError fills resultCode by reference, and X8 zero-pads it to eight uppercase hex
        // digits, the same form as the constant; any other ranking error shows nothing.
        string result = resultCode.lastErrorSCE.ToString("X8"); 
       
        if (result == SCE_ERR_PATCH_AVAILABLE_PS4)
        {
            // Here the title is a literal string and the description is already localized text,
            // while the other dialogs pass keys.
            _DialogController.TryShowDialog(new ModalDialogInfo(ModalDialogType.Ok, PS4DialogContext.PatchAvailable, 
                                            "Patch Available", GameDataUtil.GetLocalizedText("PSN_Update_Available")));
        }
        
    }
    
    private void OnAgeRestrictedUserSignedIn ()
    {
        ShowAgeRestrictionDialog();
    }
    private void SubAccountEvent ()
    {
        ShowAgeRestrictionDialog();
    }
    
    /// <summary>
    /// Both age-restriction events lead to this one dialog request.
    /// </summary>
    private void ShowAgeRestrictionDialog ()
    {
        _DialogController.TryShowDialog(new ModalDialogInfo(ModalDialogType.Ok, PS4DialogContext.AgeRestriction, "Age Restriction", "PSN_Age_Restriction"));
    }
                 
    private void DeletedSaveFile ()
    {
        PS4OverlayDebugLog("Warning user their save will be deleted");
        _DialogController.TryShowDialog(new ModalDialogInfo(ModalDialogType.Ok, PS4DialogContext.ResetSaveWarning, "Reset", "PSN_Reset_Save_Warning"));
    }
    
    private void Reconnect()
    {
        PS4OverlayDebugLog("Got a yes on reconnect question.");
        PSUser.SignIn();
    }
    
    // All Generic Continue Functions will go through a Continue method.
    private void Continue()
    {
        PS4OverlayDebugLog("Got a generic continue/OK event");
    }
    
    private void AgeRestrictionOK()
    {
        PS4OverlayDebugLog("Got an age restriction dialog return - pressed OK.");
    }
    
    private void ResetSaveOK()
    {
        PS4OverlayDebugLog("Got an Reset Save Warning return - pressed OK.");
        // This runs from DialogController.DialogOnClosed before that method clears its showing
        // flag, so the confirmation below is queued rather than shown at once, and it appears
        // after the end of the frame once the warning has closed.
        UserSaving.Delete();
        _DialogController.TryShowDialog(new ModalDialogInfo(ModalDialogType.Ok, PS4DialogContext.ResetSave, "Reset", "PSN_Reset_Save"));
    }
    
    private void ResetSaveDone()
    {
        
        PS4OverlayDebugLog("Finished resetting the save file.");
        
    }
    
    private void PS4OverlayDebugLog(string message)
    {
        Debug.Log("*PS4Overlay* " + message);
    }

    void Update ()
    {

        
    }
}
