/// <summary>
/// The situations in which the PS4 overlay shows a dialog; a dialog's close is mapped back to its context.
/// </summary>
public enum PS4DialogContext
{
	SignedOut,
	AgeRestriction,
	ResetSaveWarning,
	ResetSave,
	PatchAvailable
}
