using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The root of a level's scene: where the players spawn, what the camera keeps in view (points of
/// interest) and may not leave (camera boundary), the AI nodes and the world the level belongs to.
/// Everything of the level sits below this object, so destroying it removes the level.
/// </summary>
public class Level : MonoBehaviour
{
	/// <summary>
	/// Markers of the edges the camera view is kept inside; only their positions are read.
	/// </summary>
	[System.Serializable]
	public class CameraBoundary
	{
		public Transform PositionLeft;
		public Transform PositionRight;
		public Transform PositionTop;
		public Transform PositionBottom;
	}

	public CameraBoundary cameraBoundary = new CameraBoundary();

	/// <summary>
	/// One-based, as WorldType.WorldCategories counts the worlds.
	/// </summary>
	[SerializeField]
	private int _WorldCategory = 1;

	[SerializeField]
	private Transform[] _SpawnPoints = new Transform[0];

	[SerializeField]
	private GameObject[] _PointsOfInterest = new GameObject[0];

	/// <summary>
	/// Parent of the level's AI nodes; it carries the PathFinder that the AI players use.
	/// </summary>
	[SerializeField]
	private GameObject _AINodeParent;

	public int WorldCategory
	{
		get { return _WorldCategory; }
	}

	public Transform[] SpawnPoints
	{
		get { return _SpawnPoints; }
	}

	/// <summary>
	/// What the camera keeps in view besides the players. Objects that come and go during a match
	/// (hearts, the gauntlet) add and remove themselves.
	/// </summary>
	public List<GameObject> PointsOfInterest { get; private set; }

	public GameObject AINodeParent
	{
		get { return _AINodeParent; }
	}

	protected virtual void Awake()
	{
		// The list starts from the points placed in the level.
		PointsOfInterest = new List<GameObject>(_PointsOfInterest);
	}
}
