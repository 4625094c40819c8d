using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The computer's hands on a player, switched on (enabled) for computer slots. With attack it goes
/// for the nearest of the scene's AI nodes that is not its own (another player still in the match
/// and not a team mate, or the heart throb gauntlet); with wander it roams from one random path
/// node of the level to the next for _WanderTime seconds, then attacks again. It follows the
/// level's PathFinder, turning the head toward the next point and propelling when it points
/// roughly that way, through the same calls as a control (Player.AITurnLeft, AITurnRight,
/// AIPropel).
/// </summary>
[RequireComponent(typeof(Player))]
public class AIPlayer : MonoBehaviour
{
	[SerializeField]
	private AIBehaviorType _BehaviorType = AIBehaviorType.attack;

	[SerializeField]
	private float _WanderTime = 3f;

	/// <summary>
	/// Seconds between working out the way again, as the target moves.
	/// </summary>
	[SerializeField]
	private float _RepathTime = 0.5f;

	/// <summary>
	/// A point of the way this close counts as reached.
	/// </summary>
	[SerializeField]
	private float _ReachedDistance = 1.5f;

	/// <summary>
	/// The head turns while it points further off than this (degrees).
	/// </summary>
	[SerializeField]
	private float _TurnTolerance = 10f;

	/// <summary>
	/// The player propels while the head points within this of the way (degrees).
	/// </summary>
	[SerializeField]
	private float _PropelAngle = 45f;

	private Player _Player;
	private PlayerMoveController _MoveController;
	private PathFinder _PathFinder;
	private List<Vector3> _Path = new List<Vector3>();
	private float _RepathTimeLeft;
	private float _WanderTimeLeft;
	private Transform _WanderNode;
	private bool _IsPaused;

	private void Awake()
	{
		_Player = GetComponent<Player>();
		_MoveController = GetComponent<PlayerMoveController>();
	}

	private void Start()
	{
		// A level without AI nodes leaves the AI idle.
		GameObject aiNodeParent = SingletonBase<LevelManager>.Instance.CurrentLevel.AINodeParent;
		if (aiNodeParent != null)
		{
			_PathFinder = aiNodeParent.GetComponent<PathFinder>();
		}
	}

	/// <summary>
	/// Switches what the player is after, from now: a new wander starts its time over.
	/// </summary>
	public void ChangeBehaviorBasedOnType(AIBehaviorType behaviorType)
	{
		_BehaviorType = behaviorType;
		_WanderTimeLeft = _WanderTime;
		_WanderNode = null;
		_RepathTimeLeft = 0f;
	}

	/// <summary>
	/// While paused the AI gives no input.
	/// </summary>
	public void OnPause(bool isPaused)
	{
		_IsPaused = isPaused;
	}

	private void FixedUpdate()
	{
		if (_IsPaused || _Player.IsDefeated || _Player.LockControls || _PathFinder == null)
		{
			return;
		}

		UpdateBehavior();
		UpdatePath();
		Steer();
	}

	private void UpdateBehavior()
	{
		if (_BehaviorType == AIBehaviorType.wander)
		{
			_WanderTimeLeft -= Time.deltaTime;
			if (_WanderTimeLeft <= 0f)
			{
				ChangeBehaviorBasedOnType(AIBehaviorType.attack);
			}
		}
	}

	private void UpdatePath()
	{
		_RepathTimeLeft -= Time.deltaTime;
		if (_RepathTimeLeft <= 0f)
		{
			_RepathTimeLeft = _RepathTime;
			Vector3 target;
			if (TryGetTarget(out target))
			{
				_Path = _PathFinder.FindPath(_Player.GetPlayerPosition(), target);
			}
			else
			{
				_Path.Clear();
			}
		}

		// Points passed are dropped; the last one (the target) is kept.
		while (_Path.Count > 1 && Vector3.Distance(_Player.GetPlayerPosition(), _Path[0]) < _ReachedDistance)
		{
			_Path.RemoveAt(0);
		}
	}

	private bool TryGetTarget(out Vector3 target)
	{
		if (_BehaviorType == AIBehaviorType.wander)
		{
			return TryGetWanderTarget(out target);
		}
		return TryGetAttackTarget(out target);
	}

	private bool TryGetWanderTarget(out Vector3 target)
	{
		target = Vector3.zero;
		List<Transform> nodes = _PathFinder.PathNodes;
		if (nodes.Count == 0)
		{
			return false;
		}

		if (_WanderNode == null || Vector3.Distance(_Player.GetPlayerPosition(), _WanderNode.position) < _ReachedDistance)
		{
			_WanderNode = nodes[Random.Range(0, nodes.Count)];
		}
		target = _WanderNode.position;
		return true;
	}

	private bool TryGetAttackTarget(out Vector3 target)
	{
		target = Vector3.zero;
		Vector3 position = _Player.GetPlayerPosition();
		float nearestDistance = float.MaxValue;
		bool found = false;

		foreach (GameObject node in _PathFinder.SceneAINodes)
		{
			if (!IsAttackTarget(node))
			{
				continue;
			}

			float distance = Vector3.Distance(position, node.transform.position);
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				target = node.transform.position;
				found = true;
			}
		}
		return found;
	}

	/// <summary>
	/// Anything but this player's own node, a defeated player's or a team mate's.
	/// </summary>
	private bool IsAttackTarget(GameObject node)
	{
		Player nodePlayer = node.transform.root.GetComponent<Player>();
		if (nodePlayer == null)
		{
			return true;
		}
		if (nodePlayer == _Player || nodePlayer.IsDefeated)
		{
			return false;
		}
		return !(PlayerSettingsContainer.IsInTeamMode && PlayerSettingsContainer.AreSameTeam(_Player, nodePlayer));
	}

	private void Steer()
	{
		if (_Path.Count == 0)
		{
			return;
		}

		Transform head = _MoveController.Head;
		Vector3 toPoint = _Path[0] - head.position;
		Vector3 facing = head.right;
		// Signed angle on the screen's plane from where the head points to the point; positive is
		// counterclockwise, a left turn.
		float angle = Mathf.Atan2(facing.x * toPoint.y - facing.y * toPoint.x, facing.x * toPoint.x + facing.y * toPoint.y) * Mathf.Rad2Deg;

		if (angle > _TurnTolerance)
		{
			_Player.AITurnLeft();
		}
		else if (angle < -_TurnTolerance)
		{
			_Player.AITurnRight();
		}

		if (Mathf.Abs(angle) < _PropelAngle)
		{
			_Player.AIPropel();
		}
	}
}
