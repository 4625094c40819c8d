using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The AI's map of a level, on the level's AI node parent: its children are the path nodes, and two
/// nodes are linked when they are close enough and nothing solid lies between them. Beside the
/// nodes it keeps the scene's AI nodes, the moving things the computer players go for (each
/// player's node, the heart throb gauntlet), which add themselves at runtime.
/// </summary>
public class PathFinder : MonoBehaviour
{
	/// <summary>
	/// Nodes further apart than this are never linked.
	/// </summary>
	[SerializeField]
	private float _LinkDistance = 15f;

	/// <summary>
	/// The layers that block a link or a straight run (the level's walls).
	/// </summary>
	[SerializeField]
	private LayerMask _ObstacleLayers = 1;

	private List<Transform> _PathNodes;
	private Dictionary<Transform, List<Transform>> _Links;
	private List<GameObject> _SceneAINodes = new List<GameObject>();

	/// <summary>
	/// The static nodes of the level (the children).
	/// </summary>
	public List<Transform> PathNodes
	{
		get
		{
			if (_PathNodes == null)
			{
				_PathNodes = transform.Cast<Transform>().ToList();
			}
			return _PathNodes;
		}
	}

	/// <summary>
	/// The scene's AI nodes still in the scene.
	/// </summary>
	public List<GameObject> SceneAINodes
	{
		get
		{
			_SceneAINodes.RemoveAll(node => node == null);
			return _SceneAINodes;
		}
	}

	/// <summary>
	/// Adds something for the computer players to go for; an object already added is not added twice.
	/// </summary>
	public void AddSceneAINode(GameObject sceneAINode)
	{
		if (!_SceneAINodes.Contains(sceneAINode))
		{
			_SceneAINodes.Add(sceneAINode);
		}
	}

	/// <summary>
	/// The points to pass through from one position to another, the destination last: straight
	/// there when nothing is in the way, otherwise along the linked nodes from the one nearest the
	/// start to the one nearest the destination (the shortest way). When the nodes do not connect
	/// the two, straight there.
	/// </summary>
	public List<Vector3> FindPath(Vector3 from, Vector3 to)
	{
		List<Vector3> path = new List<Vector3>();
		if (PathNodes.Count > 0 && !IsClear(from, to))
		{
			List<Transform> nodes = FindNodePath(GetNearestNode(from), GetNearestNode(to));
			if (nodes != null)
			{
				path.AddRange(nodes.Select(node => node.position));
			}
		}
		path.Add(to);
		return path;
	}

	/// <summary>
	/// Nothing solid between the two points.
	/// </summary>
	private bool IsClear(Vector3 from, Vector3 to)
	{
		Vector3 direction = to - from;
		return !Physics.Raycast(from, direction, direction.magnitude, _ObstacleLayers);
	}

	/// <summary>
	/// The nearest node in clear sight of the position, or the nearest of all when none is.
	/// </summary>
	private Transform GetNearestNode(Vector3 position)
	{
		IEnumerable<Transform> byDistance = PathNodes.OrderBy(node => (node.position - position).sqrMagnitude);
		Transform inSight = byDistance.FirstOrDefault(node => IsClear(position, node.position));
		return inSight != null ? inSight : byDistance.First();
	}

	/// <summary>
	/// A* over the links; null when the goal cannot be reached.
	/// </summary>
	private List<Transform> FindNodePath(Transform start, Transform goal)
	{
		Dictionary<Transform, List<Transform>> links = GetLinks();
		Dictionary<Transform, float> costSoFar = new Dictionary<Transform, float> { { start, 0f } };
		Dictionary<Transform, Transform> cameFrom = new Dictionary<Transform, Transform>();
		List<Transform> open = new List<Transform> { start };

		while (open.Count > 0)
		{
			Transform current = open.OrderBy(node => costSoFar[node] + Vector3.Distance(node.position, goal.position)).First();
			if (current == goal)
			{
				List<Transform> path = new List<Transform> { goal };
				while (cameFrom.ContainsKey(path[0]))
				{
					path.Insert(0, cameFrom[path[0]]);
				}
				return path;
			}

			open.Remove(current);
			foreach (Transform next in links[current])
			{
				float cost = costSoFar[current] + Vector3.Distance(current.position, next.position);
				if (!costSoFar.ContainsKey(next) || cost < costSoFar[next])
				{
					costSoFar[next] = cost;
					cameFrom[next] = current;
					if (!open.Contains(next))
					{
						open.Add(next);
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The links, worked out the first time they are needed, when the level is all in place.
	/// </summary>
	private Dictionary<Transform, List<Transform>> GetLinks()
	{
		if (_Links == null)
		{
			_Links = PathNodes.ToDictionary(node => node, node => new List<Transform>());
			for (int i = 0; i < PathNodes.Count; i++)
			{
				for (int j = i + 1; j < PathNodes.Count; j++)
				{
					Transform a = PathNodes[i], b = PathNodes[j];
					if (Vector3.Distance(a.position, b.position) <= _LinkDistance && IsClear(a.position, b.position))
					{
						_Links[a].Add(b);
						_Links[b].Add(a);
					}
				}
			}
		}
		return _Links;
	}
}
