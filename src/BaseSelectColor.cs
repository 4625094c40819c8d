/*
 * Shared colour-picking logic for the colour selectors. With no direction, ChangeColor keeps the
 * current colour if this slot is the only one holding it. Otherwise it asks the colour container
 * for the next colour in a direction. The result goes to the parent item, the colour sprite and
 * the preview player. Reset hands the colour back to the container unless settings are kept.
 */
using UnityEngine;

public class BaseSelectColor : PlayerSettingsItem
{
	[SerializeField]
	protected UISprite _ColorSprite;
	protected PlayerColors _CurrentColor;
	protected int _CurrentIndex = -1;

	private void OnDisable ()
	{
		// Disabling marks the previous state to be kept; Reset clears this flag again.
		_SavePreviousState = true;
	}

	public override void OnPlayerRemove ()
	{
		base.OnPlayerRemove ();
	}

	protected void ChangeColor(PlayerSettingsItemDirection direction)
	{
		if (ParentSelectItem != null)
		{
			PlayerColors newColor = null;
			bool hasBeenSelected = false;
			if (direction == PlayerSettingsItemDirection.None)
			{
				if (PlayerColorContainer.IsOnlySlotWithColor(ParentSelectItem, _CurrentColor))
				{
					newColor = _CurrentColor;
					hasBeenSelected = true;
				}
			}
			// Falls through to picking a new colour when the current one could not be kept, or
			// when the kept value was null, as for a slot that has no colour yet.
			if (!hasBeenSelected || (hasBeenSelected && newColor == null))
			{
				if (direction == PlayerSettingsItemDirection.None)
				{
					// select right if the initial load is none
					direction = PlayerSettingsItemDirection.Right;
				}
				// Example: on a first load with direction None and no colour kept, direction
				// becomes Right, and the container steps right from _CurrentColor.
				newColor = PlayerColorContainer.SelectNextColor(direction, _CurrentColor);
			}
			if (newColor != null)
			{
				_CurrentColor = newColor;
				ParentSelectItem.SetItemColor (newColor);
				SetColorSprite(newColor);
				SetDummyPlayerColor(newColor);
			}
		}
		// Runs even when no parent was found or no colour came back, using Right in place of None
		// in the fallback case.
		HighlightDirectionalArrow(direction);
    }

	protected override void OnHighlight ()
	{
		base.OnHighlight ();
	}

	protected void SetDummyPlayerColor(PlayerColors color)
	{
		if (_DummyObject != null)
		{
			_DummyObject.ChangeColor(color);
			_DummyObject.InitializeCostumes(_PlayerIndex);
		}
	}

	protected void SetColorSprite(PlayerColors color)
	{
		if (_ColorSprite != null)
		{
			_ColorSprite.color = color.bodyColor;
		}
	}

	public override void Reset (bool keepSettings)
	{
		if (_CurrentColor != null && !keepSettings)
		{
			PlayerColorContainer.ReleaseColor (_CurrentColor);
			_CurrentColor = null;
		}
		base.Reset (keepSettings);
	}
}
