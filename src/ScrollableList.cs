using UnityEngine;

/// <summary>
/// Holds generated menu rows (its children) and slides them up and down so that the highlighted
/// row stays among the rows in view.
/// </summary>
public class ScrollableList : MonoBehaviour
{
	[SerializeField]
	private int _VisibleItemCount = 4;

	private Vector3 _StartPosition;
	private int _FirstVisibleIndex;
	private bool _IsInitialized;

	private void Awake()
	{
		_StartPosition = transform.localPosition;
	}

	/// <summary>
	/// Shows the list from its first row; called once the rows exist.
	/// </summary>
	public void Initialize()
	{
		_FirstVisibleIndex = 0;
		transform.localPosition = _StartPosition;
		_IsInitialized = true;
	}

	private void Update()
	{
		if (!_IsInitialized)
		{
			return;
		}

		MenuItemBase[] items = GetComponentsInChildren<MenuItemBase>();
		int highlightedIndex = System.Array.FindIndex(items, item => item.IsHighlighted);
		if (highlightedIndex < 0)
		{
			return;
		}

		if (highlightedIndex < _FirstVisibleIndex)
		{
			_FirstVisibleIndex = highlightedIndex;
		}
		else if (highlightedIndex >= _FirstVisibleIndex + _VisibleItemCount)
		{
			_FirstVisibleIndex = highlightedIndex - _VisibleItemCount + 1;
		}

		// The first row in view takes the place of the list's first row.
		transform.localPosition = _StartPosition - (items[_FirstVisibleIndex].transform.localPosition - items[0].transform.localPosition);
	}
}
