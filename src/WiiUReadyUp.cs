/*
 * Immediate-mode join overlay for a Wii U gamepad, drawn in OnGUI only during heart-drop matches.
 * Awake builds the text style and computes screen-centred rectangles for the gamepad image, the
 * join label, a bobbing speech bubble and a dimmed full-screen backdrop. It also makes a
 * one-pixel, half-transparent texture for that backdrop. Show resets the overlay to unready. On a
 * ready change, the join, checkmark and leave widgets swap, the gamepad is added to or removed
 * from active controls, and ReadyChanged is raised.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class WiiUReadyUp : MonoBehaviour
{
	[SerializeField]
	private Font _ReadyUpFont;

	[SerializeField]
	private UISprite _CheckmarkSprite;
	[SerializeField]
	private UISprite _JoinButtonSprite;
	[SerializeField]
	private UIWidget _LeaveInfo;
	
	[SerializeField]
	private Texture2D _GamepadSprite;
	[SerializeField]
	private Texture2D _BubbleSprite;
	/// <summary>
	/// Generated in SetupBackgroundSprite rather than assigned in the inspector.
	/// </summary>
	private Texture2D _BackgroundSprite;
	
	/// <summary>
	/// Raised after the widgets and active controls are updated, so listeners see the new state.
	/// </summary>
	public Action ReadyChanged;
	
	private GUIStyle _ReadyUpStyle;
	private GUIContent _JoinContent;
	private Rect _GamePadPosition;
	private Rect _BubbleRect;
	private Vector2 _BubblePosition;
	private Rect _LabelPosition;
	private Rect _BackgroundPosition;

	private bool _IsReady;

	public bool IsReady
	{
		get
		{
			return _IsReady;
		}
	}

	private void Awake()
	{
		// The style must exist first, because CalculateGuiPositions measures the label with
		// _ReadyUpStyle.
		InitializeGuiStyle();
		CalculateGuiPositions();

		SetupBackgroundSprite();
	}

	private void CalculateGuiPositions()
	{
		_JoinContent = new GUIContent("to Join");
		// The label size depends on the style's font and its size of 40, so changing either moves
		// the label.
		Vector2 labelSize = _ReadyUpStyle.CalcSize(_JoinContent);

		// Integer division centres the image. Example: on a 1280x720 screen a 200x150 texture
		// starts at (540, 285); odd sizes round the halves down.
		_GamePadPosition = new Rect(Screen.width / 2 - _GamepadSprite.width / 2,
		                            Screen.height / 2 - _GamepadSprite.height / 2,
		                            _GamepadSprite.width,
		                            _GamepadSprite.height);

		// The label is centred horizontally and placed directly below the gamepad image.
		_LabelPosition = new Rect(Screen.width / 2 - labelSize.x / 2,
		                          _GamePadPosition.y + _GamepadSprite.height,
		                          labelSize.x,
		                          labelSize.y);

		Vector2 bubbleOffset = new Vector2(20, 20);
		// The bubble's left edge sits 20 px in from the pad's right edge. Its bottom sits 20 px
		// below the pad's top, since y is the pad's top minus the bubble height plus 20.
		Vector2 bubblePosition = new Vector2(_GamePadPosition.x + _GamepadSprite.width - bubbleOffset.x, 
		                                     _GamePadPosition.y - _BubbleSprite.height + bubbleOffset.y);

		_BubblePosition = bubblePosition;

		// Ping-pongs over 2.5 s between that point and one 20 px right and 20 px up (GUI y grows
		// downward). Each step is written through BubblePositionUpdated, and the tween starts in
		// Awake whether or not Show is called.
		iTween.ValueTo(gameObject, iTween.Hash("from", bubblePosition,
		                                       "to", bubblePosition + new Vector2(bubbleOffset.x, -bubbleOffset.y),
		                                       "time", 2.5f,
		                                       "looptype", iTween.LoopType.pingPong,
		                                       "easetype", iTween.EaseType.easeInOutQuad,
		                                       "onupdate", "BubblePositionUpdated"));

		int bgOffset = 20;
		// Extends 10 px past every edge so the backdrop covers the whole screen; a 1280x720 screen
		// gives (-10, -10, 1300, 740).
		_BackgroundPosition = new Rect(-(bgOffset / 2), -(bgOffset / 2), Screen.width + bgOffset, Screen.height + bgOffset);
	}

	private void SetupBackgroundSprite()
	{
		// A single pixel of 50% black, stretched by DrawTexture over the backdrop rectangle.
		_BackgroundSprite = new Texture2D(1, 1);
		_BackgroundSprite.SetPixel(0, 0, new Color(0, 0, 0, 0.5f));
		_BackgroundSprite.Apply();
	}

	private void InitializeGuiStyle()
	{
		_ReadyUpStyle = new GUIStyle();
		_ReadyUpStyle.font = _ReadyUpFont;
		_ReadyUpStyle.fontSize = 40;
		_ReadyUpStyle.normal.textColor = Color.white;
	}

	public void Show()
	{
		gameObject.SetActive (true);
		// Show always starts unready, with the join button on and the checkmark and leave info
		// off.
		_IsReady = false;
		SetWidgetState(_JoinButtonSprite, true);
		SetWidgetState(_CheckmarkSprite, false);
		SetWidgetState(_LeaveInfo, false);
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}

	private void BubblePositionUpdated(Vector2 updatedBubblePosition)
	{
		_BubblePosition = updatedBubblePosition;
	}

	private void Update()
	{
		CheckForReady();
	}

	private void CheckForReady()
	{
	}

	private void InvokeReadyChangedEvent()
	{
		// The join prompt shows only when unready; the checkmark and leave info show only when
		// ready.
		SetWidgetState(_JoinButtonSprite, !_IsReady);
		SetWidgetState(_CheckmarkSprite, _IsReady);
		SetWidgetState(_LeaveInfo, _IsReady);

		if (_IsReady)
		{
			PlayerControlManager.AddWiiUGamepadToActiveControls();
			StartCoroutine(TweenInCheckmarkSprite());
		}
		else
		{
			PlayerControlManager.RemoveWiiUGamepadFromActiveControls();
		}

		if (ReadyChanged != null)
		{
			ReadyChanged();
		}
	}

	private IEnumerator TweenInCheckmarkSprite()
	{
		SetCheckmarkFillAmount(0f);
		// Stopping any tween of that name lets a repeated ready restart the fill from zero;
		// waiting for the end of the frame separates that stop from the new tween with the same
		// name.
		iTween.StopByName(_CheckmarkSprite.gameObject, "ChechmarkTween");
		yield return new WaitForEndOfFrame();
		// The tween lives on the checkmark object, but onupdatetarget sends CheckmarkValueChanged
		// to this object, filling from 0 to 1 over 0.5 s.
		iTween.ValueTo(_CheckmarkSprite.gameObject, iTween.Hash("from", 0f,
		                                                          "to", 1f,
		                                                          "time", 0.5f,
		                                                          "name", "ChechmarkTween",
		                                                          "onupdate", "CheckmarkValueChanged",
		                                                          "onupdatetarget", gameObject));
	}

	private void CheckmarkValueChanged(float fillAmount)
	{
		SetCheckmarkFillAmount(fillAmount);
	}

	private void SetCheckmarkFillAmount(float fillAmount)
	{
		_CheckmarkSprite.fillAmount = fillAmount;
	}

	private void SetWidgetState(UIWidget widget, bool isActive)
	{
		widget.gameObject.SetActive(isActive);
	}

	private void OnGUI()
	{
		// Outside heart-drop matches nothing is drawn at all.
		if (!MatchTypeController.IsCurrentMatchType(MatchType.HeartDrop))
		{
			return;
		}

		if (_IsReady)
		{
			DrawReady();
		}
		else
		{
			DrawUnready();
		}
	}

	private void DrawUnready()
	{
		// The draw order sets the layering: backdrop first, then the gamepad, the bubble, and the
		// label on top.
		GUI.DrawTexture(_BackgroundPosition, _BackgroundSprite);
		GUI.DrawTexture(_GamePadPosition, _GamepadSprite);
		// The bubble is drawn at its tweened position using its texture's own size.
		GUI.DrawTexture(new Rect(_BubblePosition.x,_BubblePosition.y,_BubbleSprite.width, _BubbleSprite.height), _BubbleSprite);
		GUI.Label(_LabelPosition, _JoinContent, _ReadyUpStyle);
	}

	private void DrawReady()
	{

	}
}
