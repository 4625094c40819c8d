/*
 * Lightning bolt effect made of child UISprites, inactive ones included. Show activates it, plays
 * an impact sound and tweens each bolt's alpha from 1 to 0 over one second. ChangeColor recolours
 * the bolts while keeping each one's current alpha.
 */
using UnityEngine;

public class PlayerSelectLightning : MonoBehaviour
{
	private UISprite[] _LightningSprites;
	public UISprite[] LightningSprites
	{
		get
		{
			// The lazy fill covers access before Awake has run, such as ChangeColor on an object
			// that has never been active.
			if (_LightningSprites == null)
			{
				_LightningSprites = GetComponentsInChildren<UISprite>(true);
			}
			return _LightningSprites;
		}
	}

	private void Awake()
	{
		_LightningSprites = GetComponentsInChildren<UISprite>(true);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		// iTween calls UpdateBoltFade by name on every update with the tweened value.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "EaseOutCirc", "onupdate", "UpdateBoltFade"));
		SingletonBase<SFXManager>.Instance.PlaySound("SFX_Impact");
	}

	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}

	public void ChangeColor(Color targetColor)
	{
		foreach (UISprite bolt in LightningSprites)
		{
			float currentAlpha = bolt.alpha;
			bolt.color = targetColor;
			// Assigning color also overwrites alpha, so the saved alpha is put back to keep a
			// running fade intact.
			bolt.alpha = currentAlpha;
		}
	}

	private void UpdateBoltFade(float currentValue)
	{
		foreach (UISprite bolt in LightningSprites)
		{
			bolt.alpha = currentValue;
		}
	}
}
