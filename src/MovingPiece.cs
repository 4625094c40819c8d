using UnityEngine;

/// <summary>
/// A level piece that moves to and fro between where it starts and that place plus its movement,
/// for as long as it is enabled. Challenge levels keep theirs disabled until the player is in. A
/// world reset puts it back at its start.
/// </summary>
public class MovingPiece : MonoBehaviour
{
	/// <summary>
	/// From the start to the far end.
	/// </summary>
	[SerializeField]
	private Vector3 _Movement = Vector3.zero;

	/// <summary>
	/// Seconds for one way.
	/// </summary>
	[SerializeField]
	private float _TravelTime = 2f;

	private Vector3 _StartPosition;
	private float _TimeMoving;

	private void Awake()
	{
		_StartPosition = transform.position;
	}

	private void OnEnable()
	{
		SingletonBase<WorldManager>.Instance.AddResetObject(gameObject);
	}

	private void Update()
	{
		_TimeMoving += Time.deltaTime;
		transform.position = _StartPosition + _Movement * Mathf.PingPong(_TimeMoving / _TravelTime, 1f);
	}

	private void SceneReset()
	{
		_TimeMoving = 0f;
		transform.position = _StartPosition;

		// The world manager forgets its reset objects after each reset.
		SingletonBase<WorldManager>.Instance.AddResetObject(gameObject);
	}
}
