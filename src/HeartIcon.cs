/*
 * Shows and hides a UI heart icon. The hide grows the icon fivefold while fading it out over half
 * a second, regardless of time scale. The sprite and original scale are looked up lazily, so
 * SetColor and Show work even before Start. When the hide finishes, scale and alpha are restored
 * before the icon is deactivated, so a later Show starts clean.
 */
using System.Collections;
using UnityEngine;

public class HeartIcon : MonoBehaviour
{
	private UISprite heartSprite;

	private Color heartcolor;

	private bool isShowing;

	private Vector3 originalPosition;

	private Vector3 originalScale = Vector3.zero;

	private void Start()
	{
		originalPosition = base.transform.localPosition;
		FindHeartSprite();
		GetOriginalScale();
	}

	private void FindHeartSprite()
	{
		if (heartSprite == null)
		{
			heartSprite = GetComponent<UISprite>();
		}
	}

	private void GetOriginalScale()
	{
		// Zero means the scale has not been captured yet, so the first non-zero scale seen is kept
		// from then on.
		if (originalScale == Vector3.zero)
		{
			originalScale = base.transform.localScale;
		}
	}

	public void SetColor(Color colorToSet)
	{
		FindHeartSprite();
		heartSprite.color = colorToSet;
	}

	public void Show()
	{
		GetOriginalScale();
		FindHeartSprite();
		heartSprite.alpha = 1f;
		base.gameObject.SetActive(true);
		base.transform.localScale = originalScale;
		isShowing = true;
		iTween.Stop(base.gameObject);
	}

	public void Hide(bool isLastHeart)
	{
		// Hiding the last heart does nothing here.
		if (!isLastHeart)
		{
			if (isShowing)
			{
				Vector3 hiddenScale = originalScale * 5f;
				float hideTime = 0.5f;
				iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;
				Hashtable scaleArgs = iTween.Hash("scale", hiddenScale, "time", hideTime, "ignoretimescale", true, "easetype", easeType, "oncomplete", "ScaleComplete");
				Hashtable fadeArgs = iTween.Hash("from", 1f, "to", 0f, "time", hideTime, "ignoretimescale", true, "easetype", easeType, "onupdate", "AlphaChangeUpdate");
				iTween.ScaleTo(base.gameObject, scaleArgs);
				iTween.ValueTo(base.gameObject, fadeArgs);
				isShowing = false;
			}
			else
			{
				// An icon that is not showing is switched off at once, without animation.
				base.gameObject.SetActive(false);
			}
		}
	}

	public void AnimateIn()
	{
		base.transform.localPosition = originalPosition;
		iTween.Stop(base.gameObject);
		// Slides the icon in from the local origin to its start position over 0.35 s.
		iTween.MoveFrom(base.gameObject, iTween.Hash("position", Vector3.zero, "time", 0.35f, "islocal", true, "ignoretimescale", true, "easetype", iTween.EaseType.easeInExpo));
	}

	private void ScaleComplete()
	{
		base.transform.localScale = originalScale;
		heartSprite.alpha = 1f;
		NGUITools.SetActive(base.gameObject, false);
	}

	private void AlphaChangeUpdate(float alphaValue)
	{
		heartSprite.alpha = alphaValue;
	}
}
