using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The touch player's side of a heart drop level: reads PlayerControlManager.HeartDropControl while
/// a heart drop round is played. A touch down (with power left in the power controller) spawns a
/// heart under the touch; the held heart follows the touch, slowing near the level's walls; the
/// touch up launches it (or cancels it, when released before it could spawn). The points a heart
/// pays when it ends go to the scene's HeartDropScoreController. Each round starts with the full
/// power; when it is decided, a heart still held is cancelled and the hearts in play count no more.
/// </summary>
public class HeartDropController : MonoBehaviour
{
	[SerializeField]
	private HeartDropObject _HeartDropPrefab;

	[SerializeField]
	private HeartDropPowerController _PowerController;

	/// <summary>
	/// The layers of the level's walls, which the held heart slows down in front of.
	/// </summary>
	[SerializeField]
	private LayerMask _EnvironmentLayers;

	private HeartDropScoreController _ScoreController;
	private HeartDropObject _HeldHeart;
	private List<HeartDropObject> _HeartsInPlay = new List<HeartDropObject>();
	private bool _IsDropping;

	private void Start()
	{
		_ScoreController = FindObjectOfType<HeartDropScoreController>();
	}

	private void Update()
	{
		IHeartDropControl heartDropControl = PlayerControlManager.HeartDropControl;
		if (heartDropControl == null || !IsRoundPlaying())
		{
			if (_IsDropping)
			{
				StopDropping();
			}
			return;
		}

		if (!_IsDropping)
		{
			// Each round starts with the full power and the first tier.
			_PowerController.Reset();
			_IsDropping = true;
		}

		_PowerController.RestorePowerOverTime();

		if (_HeldHeart == null)
		{
			if (heartDropControl.GetTouchDown() && _PowerController.HasPower)
			{
				SpawnHeart(GetTouchWorldPosition(heartDropControl));
			}
			return;
		}

		if (heartDropControl.GetTouchUp())
		{
			HeartDropObject releasedHeart = _HeldHeart;
			_HeldHeart = null;
			releasedHeart.TouchUpEvent();
			return;
		}

		MoveHeldHeart(GetTouchWorldPosition(heartDropControl));
	}

	private static bool IsRoundPlaying()
	{
		MatchTypeHeartDrop heartDrop = MatchTypeController.CurrentMatchType as MatchTypeHeartDrop;
		return heartDrop != null && heartDrop.IsRoundPlaying;
	}

	private void SpawnHeart(Vector3 position)
	{
		_HeldHeart = Instantiate(_HeartDropPrefab, position, Quaternion.identity) as HeartDropObject;
		// Under the level, so the hearts go with it.
		_HeldHeart.transform.parent = transform;
		_HeldHeart.Initialize(_PowerController);
		_HeldHeart.PointAction += Heart_PointAction;
		_HeartsInPlay.Add(_HeldHeart);
	}

	/// <summary>
	/// The held heart is steered toward the touch; a wall between them closer than a unit slows it.
	/// </summary>
	private void MoveHeldHeart(Vector3 targetPosition)
	{
		Vector3 heartPosition = _HeldHeart.transform.position;
		Vector3 toTarget = targetPosition - heartPosition;
		RaycastHit hit;
		bool didHitEnvironment = Physics.Raycast(heartPosition, toTarget, out hit, toTarget.magnitude, _EnvironmentLayers);
		_HeldHeart.UpdatePosition(targetPosition, didHitEnvironment, hit.distance);
	}

	/// <summary>
	/// The touch's point on the plane of the level (the controller's depth), seen through the main
	/// camera.
	/// </summary>
	private Vector3 GetTouchWorldPosition(IHeartDropControl heartDropControl)
	{
		Camera camera = Camera.main;
		Vector3 screenPosition = heartDropControl.GetTouchPosition();
		screenPosition.z = transform.position.z - camera.transform.position.z;
		Vector3 worldPosition = camera.ScreenToWorldPoint(screenPosition);
		worldPosition.z = transform.position.z;
		return worldPosition;
	}

	private void Heart_PointAction(HeartDropPlayerPointType playerPointType, int points)
	{
		_ScoreController.IncreasePoints(playerPointType, points);
	}

	/// <summary>
	/// Out of play: the held heart is cancelled (its points go back to the power controller) and the
	/// hearts still in play finish without paying.
	/// </summary>
	private void StopDropping()
	{
		_IsDropping = false;

		if (_HeldHeart != null)
		{
			_HeldHeart.EndSpawnEvent();
			_HeldHeart = null;
		}

		foreach (HeartDropObject heart in _HeartsInPlay)
		{
			heart.PointAction -= Heart_PointAction;
		}
		_HeartsInPlay.Clear();
	}
}
