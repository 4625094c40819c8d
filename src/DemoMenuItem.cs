/*
 * Marks a menu item as usable or locked, depending on whether the current game type permits its
 * version flags. A locked item shows its lock icon, has its paint stroke greyed out and sends a
 * disable message to its children. Permission is asked of DemoManager each time it is needed
 * rather than cached.
 */
using UnityEngine;

public class DemoMenuItem : MonoBehaviour
{
	[SerializeField]
	private bool _LockOnStart = false;
	[SerializeField]
	private UIWidget _LockIcon = null;
	[SerializeField,EnumFlags]
	public VersionType _AllowedGameVersions = VersionType.Full;

	public VersionType AllowedGameVersions
	{
		set
		{
			_AllowedGameVersions = value;

			// Setting the flags takes effect at once: a disallowed value disables the item and
			// shows the lock icon, while an allowed one only hides the icon.
			bool isItemAllowed = DemoManager.IsItemAllowedInCurrentGameType(_AllowedGameVersions);
			if(!isItemAllowed)
			{
				Disable();
			}

			SetLockIconState(!isItemAllowed);
		}
		get
		{
			return _AllowedGameVersions;
		}
	}

	private void Awake()
	{
		if(_LockOnStart)
		{
			SetLockIconState(!DemoManager.IsItemAllowedInCurrentGameType(AllowedGameVersions));
		}
	}

	public void Disable()
	{
		TryResetPaintStroke();

		// DontRequireReceiver lets the broadcast pass quietly when nothing on this object or its
		// children defines DisableMenuItem.
		BroadcastMessage("DisableMenuItem", SendMessageOptions.DontRequireReceiver);
	}

	private void TryResetPaintStroke()
	{
		PaintStroke paintStroke = GetComponentInChildren<PaintStroke>();
		if(paintStroke != null)
		{
			paintStroke.SetTintColor(new Color(0.2f, 0.2f, 0.2f), Color.red);
		}
	}

	public bool IsSelectable()
	{
		return DemoManager.IsItemAllowedInCurrentGameType(AllowedGameVersions);
	}

	public void SetLockIconState(bool isEnabled)
	{
		if(_LockIcon == null)
		{
			return;
		}
		else
		{
			_LockIcon.gameObject.SetActive(isEnabled);
		}
	}
}
