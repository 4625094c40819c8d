/*
 * Serializable group of a label, a value and a sprite that are filled together and shown or hidden
 * together.
 */
using UnityEngine;

[System.Serializable]
public class ScoreScreenDetail {

	[SerializeField]
	private UILabel _DisplayLabel;

	[SerializeField]
	private UILabel _DisplayValue;

	[SerializeField]
	private UISprite _DisplaySprite;

	public void SetValues (string displayText, string scoreValue, string sprite = "") {
		
		_DisplayLabel.text = displayText;
		_DisplayValue.text = scoreValue;

		// A null or empty sprite name leaves the previous sprite in place.
		if (!string.IsNullOrEmpty(sprite)) {
			_DisplaySprite.spriteName = sprite;
		}

	}

	public void Show() {
		SetVisualState(true);
	}

	public void Hide() {
		SetVisualState(false);
	}

	public void SetVisualState (bool isVisible) {

		_DisplayLabel.gameObject.SetActive(isVisible);
		_DisplayValue.gameObject.SetActive(isVisible);
		_DisplaySprite.gameObject.SetActive(isVisible);
	}
}
