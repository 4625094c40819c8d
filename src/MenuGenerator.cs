/*
 * Clones a template row once per data item and stacks the clones downward under the template's
 * parent. The caller configures each clone, then the rows are linked and completion is signalled.
 * Created rows are tracked until ClearPreviousItems destroys them, so callers clear them before
 * generating again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuGenerator : MonoBehaviour
{
	[SerializeField]
	private GameObject menuItemObject = null;
	[SerializeField]
	protected MenuItemLinker _MenuLinker = null;
	[SerializeField]
	private float _VerticalSpacing = 0.1f;

	private List<GameObject> _CurrentItems = new List<GameObject>();

	public void Generate<T>(IEnumerable<T> itemsToGenerate, Action<GameObject, T> onItemCreatedAction, Action onMenuGenerated)
	{
		Vector3 defaultPosition = menuItemObject.transform.position;
		// The template itself is hidden and serves only as the source for clones.
		menuItemObject.SetActive(false);

		float verticalSpacing = DetermineVerticalSpacing();

		Vector3 currentOffsetPosition = Vector3.zero;

		if(itemsToGenerate == null)
		{
			// A null list returns here, after the template has been hidden, without linking or
			// calling onMenuGenerated.
			return;
		}

		foreach(T item in itemsToGenerate)
		{
			// Clones start at the template's world position, and setting the parent afterwards
			// keeps that position.
			GameObject newItem = Instantiate(menuItemObject, defaultPosition + currentOffsetPosition, Quaternion.identity) as GameObject;
			newItem.SetActive(true);
			newItem.transform.parent = menuItemObject.transform.parent;
			newItem.transform.localScale = menuItemObject.transform.localScale;

			// Call the item create delegate
			if(onItemCreatedAction != null)
			{
				onItemCreatedAction(newItem, item);
			}

			_CurrentItems.Add(newItem);

			// With spacing 0.1 and aspect 1.6, the factor 0.8791209 gives about 0.0879, so rows
			// sit at 0, -0.0879 and -0.1758 below the template.
			currentOffsetPosition = new Vector3(0, currentOffsetPosition.y - verticalSpacing, 0);
		}

		if(_MenuLinker != null)
		{
			_MenuLinker.LinkMenuItems();
		}

		if(onMenuGenerated != null)
		{
			onMenuGenerated();
		}
	}

	protected float DetermineVerticalSpacing()
	{
		float verticalSpacing = 0;

		// Aspects strictly between 1.59 and 1.62, or between 1.3 and 1.4, shrink the spacing, and
		// all others use it unchanged.
		if(Camera.main.aspect > 1.59 && Camera.main.aspect < 1.62)
		{
			verticalSpacing = _VerticalSpacing * 0.8791209f;
		}
		else if(Camera.main.aspect > 1.3 && Camera.main.aspect < 1.4)
		{
			verticalSpacing = _VerticalSpacing * 800 / 1050;
		}
		else
		{
			verticalSpacing = _VerticalSpacing;
		}

		return verticalSpacing;
	}

	public void ClearPreviousItems()
	{
		foreach(GameObject item in _CurrentItems)
		{
			// Destroy takes effect at the end of the frame, so the rows still exist until then.
			Destroy(item);
		}

		_CurrentItems.Clear();
	}
}
