/*
 * Holds two HeartDropGUI panels: the gamepad side at index 0 and the narwhal side at index 1. It
 * routes score changes from the scene's HeartDropScoreController to the matching panel. The
 * controller is found and subscribed in Awake, so it must already exist then. Show reads each
 * side's maximum score from it.
 */
using UnityEngine;

public class HeartDropGUILayout : MonoBehaviour
{
	[SerializeField]
	private HeartDropGUI _GamePadUI;
	
	[SerializeField]
	private HeartDropGUI _NarwhalGUI;

	private HeartDropScoreController _ScoreController;

	private void Awake()
	{
		InitializeEvents();
		InitializeIndices();
	}

	private void InitializeEvents()
	{
		_ScoreController = FindObjectOfType<HeartDropScoreController>();
		_ScoreController.ScoreChanged += ScoreController_ScoreChanged;
	}

	private void InitializeIndices()
	{
		_GamePadUI.InitializeIndex(0);
		_NarwhalGUI.InitializeIndex(1);
	}

	private void ScoreController_ScoreChanged(HeartDropPlayerPointType playerPointType, int points)
	{
		if(playerPointType == HeartDropPlayerPointType.Gamepad)
		{
			GamepadScoreChanged(points);
		}
		else
		{
			NarwhalScoreChanged (points);
		}
	}
	
	public void Show()
	{
		gameObject.SetActive (true); 
		_GamePadUI.Show( _ScoreController.GetMaxScore(HeartDropPlayerPointType.Gamepad) );
		_NarwhalGUI.Show ( _ScoreController.GetMaxScore(HeartDropPlayerPointType.Narwhal) );
	}
	
	public void UpdateRoundInformation()
	{
		_GamePadUI.UpdateRoundInformation ();
		_NarwhalGUI.UpdateRoundInformation ();
	}
	
	public void Hide ()
	{
		gameObject.SetActive (false);
	}
	
	public void GamepadScoreChanged(int targetScore)
	{
		_GamePadUI.ScoreChanged (targetScore);
	}

	public void NarwhalScoreChanged(int targetScore)
	{
		_NarwhalGUI.ScoreChanged (targetScore);
	}
}
