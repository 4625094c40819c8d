using System.Collections;
using UnityEngine;

/// <summary>
/// The word shown as play starts after the countdown: it pops in from double size, stays a moment
/// and hides itself.
/// </summary>
public class PierceText : MonoBehaviour
{
	[SerializeField]
	private float _DisplayTime = 1f;

	[SerializeField]
	private float _ScaleTime = 0.3f;

	private Vector3 _OriginalScale;
	private bool _HasOriginalScale;

	public void ShowPierceText()
	{
		if (!_HasOriginalScale)
		{
			_OriginalScale = transform.localScale;
			_HasOriginalScale = true;
		}

		NGUITools.SetActive(gameObject, true);

		iTween.Stop(gameObject);
		transform.localScale = _OriginalScale;
		iTween.ScaleFrom(gameObject, iTween.Hash("scale", _OriginalScale * 2f, "time", _ScaleTime, "ignoretimescale", true,
			"easetype", iTween.EaseType.easeInExpo));

		StopAllCoroutines();
		StartCoroutine(CRHideAfterDisplay());
	}

	private IEnumerator CRHideAfterDisplay()
	{
		yield return new WaitForSeconds(_DisplayTime);
		Hide();
	}

	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
