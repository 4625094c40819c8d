using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows one of the menu and level backgrounds at a time.
/// </summary>
public class BackgroundManager : SingletonBase<BackgroundManager>
{
	/// <summary>
	/// The backgrounds by index; index 0 is the title screen's.
	/// </summary>
	[SerializeField]
	private GameObject[] _Backgrounds;

	private GameObject _CurrentBackground;

	/// <summary>
	/// Hides the background shown last, if any.
	/// </summary>
	public void TurnOffPreviousLevelBackground()
	{
		if (_CurrentBackground != null)
		{
			_CurrentBackground.SetActive(false);
			_CurrentBackground = null;
		}
	}

	/// <summary>
	/// Shows the background with this index in place of the current one and calls onLoaded once
	/// it is in place, on the next frame.
	/// </summary>
	public void LoadBackground(int index, Action onLoaded)
	{
		StartCoroutine(CRLoadBackground(index, onLoaded));
	}

	private IEnumerator CRLoadBackground(int index, Action onLoaded)
	{
		TurnOffPreviousLevelBackground();

		if (_Backgrounds != null && index < _Backgrounds.Length)
		{
			_CurrentBackground = _Backgrounds[index];
			_CurrentBackground.SetActive(true);
		}

		yield return null;

		if (onLoaded != null)
		{
			onLoaded();
		}
	}
}
