using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level piece that travels once through its positions, from the first to the last, and sends
/// MoveComplete to its object at the end (ReverseMoveablePiece then sends it back). A world reset
/// puts it back at its first position and starts the trip again.
/// </summary>
public class MoveablePiece : MonoBehaviour
{
	/// <summary>
	/// World positions, in the order the piece passes them.
	/// </summary>
	public List<Vector3> positions = new List<Vector3>();

	/// <summary>
	/// Seconds from one position to the next.
	/// </summary>
	[SerializeField]
	private float _TimeBetweenPositions = 1f;

	[SerializeField]
	private iTween.EaseType _EaseType = iTween.EaseType.linear;

	private List<Vector3> _OriginalPositions;
	private int _NextPositionIndex;

	private void Start()
	{
		// Kept for resets, as a reversing piece turns its list around on each trip.
		_OriginalPositions = new List<Vector3>(positions);

		SingletonBase<WorldManager>.Instance.AddResetObject(gameObject);
		ResetTween();
	}

	/// <summary>
	/// Puts the piece at the first position and starts the trip through the others.
	/// </summary>
	public void ResetTween()
	{
		iTween.Stop(gameObject);
		transform.position = positions[0];
		_NextPositionIndex = 1;
		MoveToNextPosition();
	}

	private void MoveToNextPosition()
	{
		if (_NextPositionIndex >= positions.Count)
		{
			SendMessage("MoveComplete", SendMessageOptions.DontRequireReceiver);
			return;
		}

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", positions[_NextPositionIndex],
			"time", _TimeBetweenPositions,
			"easetype", _EaseType,
			"oncomplete", "PositionReached"));
	}

	private void PositionReached()
	{
		_NextPositionIndex++;
		MoveToNextPosition();
	}

	private void SceneReset()
	{
		positions = new List<Vector3>(_OriginalPositions);
		ResetTween();

		// The world manager forgets its reset objects after each reset.
		SingletonBase<WorldManager>.Instance.AddResetObject(gameObject);
	}
}
