// Stand-in for NGUI's UILocalize: sets its label's text from the text table by key when it is enabled and when the language changes.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	private void OnEnable()
	{
		OnLocalize();
	}

	private void OnLocalize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key))
		{
			label.text = Localization.Get(key);
		}
	}
}
