using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rotorz.Tile;


/// <summary>
/// Handles connections to the respective dialogs and provides an open API to show them
/// </summary>
public class DialogController : MonoBehaviour {
	
	[SerializeField]
	private YesNoDialog _YesNoDialog;
	
	[SerializeField]
	private OkDialog _OkDialog;
	
	/// <summary>
	/// Handles mapping the various dialogs to their open event
	/// </summary>
	private Dictionary<ModalDialogType, ModalDialog> _Dialogs = new Dictionary<ModalDialogType, ModalDialog>();
	
	/// <summary>
	/// Holds various mappings so we can send context events based on the active modal dialog
	/// </summary>
	private List<DialogContextMapping> _ContextEventMapping;
	
	/// <summary>
	/// Event that allows other classes to listen in on the game overlay toggle methods
	/// </summary>
	public event System.Action<bool> OverlayToggled;
	
	/// <summary>
	/// Holds a queue of dialogs that are waiting to be shown
	/// </summary>
	private Queue<ModalDialogInfo> _DialogInfo = new Queue<ModalDialogInfo>();
	
	/// <summary>
	/// 	Indicates whether this instance is currently displaying a dialog.
	/// </summary>
	private bool _IsShowingDialog;
	
	/// <summary>
	/// HookUpEvents and MapDialogTypes both dereference the serialized dialogs, so both fields must
	/// be assigned in the inspector or Awake throws.
	/// </summary>
	private void Awake ()
	{	
		HookUpEvents();
		MapDialogTypes();
	}
	
	/// <summary>
	/// Maps dialogs to their open type
	/// </summary>
	private void MapDialogTypes ()
	{
		// Dictionary.Add throws on a duplicate key, so each ModalDialogType maps to exactly one
		// dialog.
		_Dialogs.Add(ModalDialogType.YesNo, _YesNoDialog);
		_Dialogs.Add(ModalDialogType.Ok, _OkDialog);
	}
	
	/// <summary>
	/// Hooks the dialogs up to the OnClosed events
	/// </summary>
	private void HookUpEvents ()
	{
		_YesNoDialog.OnClosedEvent += DialogOnClosed;
		_OkDialog.OnClosedEvent += DialogOnClosed;
	}
	
	/// <summary>
	/// Adds the event mappings so that the proper function can be called from the button press
	/// </summary>
	/// <param name='contextEvenetMapping'>
	/// Context even list.
	/// </param>
	public void AddEventMappings (List<DialogContextMapping> contextEvenetMapping)
	{
		_ContextEventMapping = contextEvenetMapping;
	}
	
	/// <summary>
	/// Anything that needs to run after a dialog is closed should be here
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments, includes what button was pressed
	/// </param>
	private void DialogOnClosed (DialogEventArgs eventArgs)
	{
		//Handle context specific look ups
		FireProperContextEvent(eventArgs);
		// Release the overlay and the showing flag before starting the next dialog, so ShowDialog
		// can raise them again.
		SetOverlayState(false);
		_IsShowingDialog = false;
		StartCoroutine(ShowNextDialog());
	}
	
	private IEnumerator ShowNextDialog ()
	{
		// Waiting until end of frame keeps the next dialog from opening in the same frame as the
		// close that triggered it.
		yield return new WaitForEndOfFrame();
		if (_DialogInfo.Count > 0) {
			ModalDialogInfo nextDialogInfo = _DialogInfo.Dequeue();
			if (nextDialogInfo != null) {
				ShowDialog(nextDialogInfo);
			}
		}
	}
	
	/// <summary>
	/// Fires the proper context event.
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void FireProperContextEvent (DialogEventArgs eventArgs)
	{
		if(eventArgs == null)
		{
			return;
		}
		
		// Throws if AddEventMappings was never called, because _ContextEventMapping is still null;
		// only the first matching mapping fires.
		DialogContextMapping properMapping = _ContextEventMapping.Find(mapping => mapping.IsProperMapping(eventArgs.DialogContext, eventArgs.EventType));
		if (properMapping == null) {
			return;
		}
		properMapping.TriggerEvent();
	}
	
	/// <summary>
	/// Pushes a modal dialog onto the queue
	/// </summary>
	/// <param name='dialogInfo'>
	/// Dialog info.
	/// </param>
	public void TryShowDialog (ModalDialogInfo dialogInfo)
	{
		// While a dialog is showing, a new request is queued unless an equal one is already
		// waiting. With no dialog showing, it is shown at once.
		if (_IsShowingDialog) {
			if (DialogNotAlreadyInQueue(dialogInfo)) {
				_DialogInfo.Enqueue(dialogInfo);
			}
		} else {
			ShowDialog(dialogInfo);
		}
	}
	
	/// <summary>
	/// Check to see if a particular dialog is already in the queue
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance dialog not already in queue the specified dialogInfo; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='dialogInfo'>
	/// Dialog info.
	/// </param>
	private bool DialogNotAlreadyInQueue (ModalDialogInfo dialogInfo)
	{
		return !_DialogInfo.Contains(dialogInfo);
	}
	
	/// <summary>
	/// Shows the dialog by grabbing the proper type and then calling convert function that each
	/// modal dialog implements.
	/// </summary>
	/// <param name='dialogInfo'>
	/// Dialog info.
	/// </param>
	private void ShowDialog (ModalDialogInfo dialogInfo)
	{
		// The flag and overlay are set even for a null info, so a null request locks input until
		// HideDialog or a close event.
		_IsShowingDialog = true;
		SetOverlayState(true);
		if (dialogInfo != null) {
			// The indexer throws KeyNotFoundException for a type that MapDialogTypes did not
			// register.
			ModalDialog dialog = _Dialogs[dialogInfo.DialogType];
			dialog.Show(new DialogEventArgs(dialogInfo.Context), dialogInfo.Title, dialogInfo.Description);
		}
	}
	
	/// <summary>
	/// This only lowers the overlay; _IsShowingDialog stays set and the queue is not advanced.
	/// </summary>
	public void HideDialog ()
	{
		SetOverlayState(false);
	}
	
	/// <summary>
	/// Sets the overlay state.
	/// </summary>
	/// <param name='isToggled'>
	/// If set to <c>true</c> is toggled.
	/// </param>
	private void SetOverlayState (bool isToggled)
	{
		if (OverlayToggled != null) {
			OverlayToggled(isToggled);
		}
	}
	
}
