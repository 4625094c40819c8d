// Stand-in for NGUI's UIToggle: takes startsActive as its value when it starts; nothing is drawn.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	public bool value;

	private void Start()
	{
		value = startsActive;
	}
}
