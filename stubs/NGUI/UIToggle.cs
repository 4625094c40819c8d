// Stand-in for NGUI's UIToggle: a checkbox whose value a click flips; each change runs its onChange delegates. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private bool _Value;
	private bool _Started;

	public bool value
	{
		get { return _Started ? _Value : startsActive; }
		set
		{
			if (_Started && _Value == value) return;
			_Started = true;
			_Value = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}

	private void Start()
	{
		if (!_Started) value = startsActive;
	}

	/// <summary>A click (the menu item's trigger) flips the value.</summary>
	private void OnClick()
	{
		value = !value;
	}
}
