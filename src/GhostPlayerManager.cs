using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Records the challenge player's run as GhostFrameData frames on the run's clock (the game timer
/// less penalties) and replays the saved best run of the level through GhostPlayer objects.
/// A replay is a file under Application.persistentDataPath named after the leaderboard's ghost name
/// hash (level system name followed by the Steam user id) with ".ghost" added. It holds one frame a
/// line: the time, then the positions of pieces 1 to 4, then their rotations as Euler angles, each
/// as x y z; numbers are separated by spaces and written with a '.' decimal point.
/// </summary>
public class GhostPlayerManager : MonoBehaviour
{
	private const string ReplayFileExtension = ".ghost";

	[SerializeField]
	private GhostPlayer _GhostPlayerPrefab;

	[SerializeField]
	private GameObject _GhostLabelContainer;

	[SerializeField]
	private GameTimer _GameTimer;

	private List<GhostFrameData> _RecordedFrames = new List<GhostFrameData>();

	private List<GhostPlayer> _Ghosts = new List<GhostPlayer>();

	private bool _IsRecording;

	/// <summary>
	/// Starts recording a new run; the frames of the previous run are dropped.
	/// </summary>
	public void Init()
	{
		_RecordedFrames = new List<GhostFrameData>();
		_IsRecording = true;
	}

	/// <summary>
	/// Destroys the ghosts of the last run, with their labels.
	/// </summary>
	public void RemoveGhosts()
	{
		foreach (GhostPlayer ghost in _Ghosts)
		{
			Destroy(ghost.gameObject);
		}
		_Ghosts.Clear();
	}

	/// <summary>
	/// Sends every ghost back to the first frame of its replay.
	/// </summary>
	public void ReplayReset()
	{
		foreach (GhostPlayer ghost in _Ghosts)
		{
			ghost.GhostReplayIndex = 0;
		}
	}

	/// <summary>
	/// Puts a ghost in the level for the player's saved run of the current level, if there is one.
	/// </summary>
	public void LoadReplay()
	{
		string fileName = GetReplayFileName();
		if (fileName == null)
		{
			return;
		}

		string path = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(path))
		{
			Debug.Log("*GhostPlayerManager* - no replay for this level");
			return;
		}

		GhostData ghostData = new GhostData(fileName, File.ReadAllBytes(path));
		ghostData.userID = SteamUser.GetThisUserID();
		ghostData.ghostType = GhostType.Personal;
		SpawnGhost(ghostData);
	}

	/// <summary>
	/// Saves the run recorded since Init as the replay of the current level, replacing the one
	/// before, and ends the recording.
	/// </summary>
	public void WriteReplay()
	{
		_IsRecording = false;

		string fileName = GetReplayFileName();
		if (fileName == null)
		{
			return;
		}

		GhostData ghostData = new GhostData(fileName, FramesToBytes(_RecordedFrames));
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, ghostData.filename), ghostData.ghostData);
		Debug.Log("*GhostPlayerManager* - wrote replay " + ghostData.filename + " (" + _RecordedFrames.Count + " frames)");
	}

	private void Update()
	{
		if (_IsRecording)
		{
			RecordFrame();
		}

		foreach (GhostPlayer ghost in _Ghosts)
		{
			// A finished ghost stays where its run ended.
			if (!ghost.IsPlaybackComplete())
			{
				ghost.UpdatePosition(_GameTimer);
			}
		}
	}

	/// <summary>
	/// Adds a frame of the challenge player once the clock runs; a clock that has not moved on
	/// (before the start, after the finish, while paused) adds nothing, so frame times always rise.
	/// </summary>
	private void RecordFrame()
	{
		if (PlayerManager.ActivePlayers.Count == 0)
		{
			return;
		}

		float time = _GameTimer.GetTimeInSecondsMinusPenalties();
		if (time < 0f || (_RecordedFrames.Count > 0 && time <= _RecordedFrames[_RecordedFrames.Count - 1].time))
		{
			return;
		}

		GhostFrameData frame = PlayerManager.ActivePlayers[0].GetReplayFrameData();
		frame.time = time;
		_RecordedFrames.Add(frame);
	}

	/// <summary>
	/// A replay needs two frames to interpolate between, so a shorter one shows no ghost.
	/// </summary>
	private void SpawnGhost(GhostData ghostData)
	{
		List<GhostFrameData> frames = BytesToFrames(ghostData.ghostData);
		if (frames.Count < 2)
		{
			return;
		}

		GhostPlayer ghost = Instantiate(_GhostPlayerPrefab) as GhostPlayer;
		ghost.GhostType = ghostData.ghostType;
		ghost.steamID = ghostData.userID;
		ghost.LabelContainer = _GhostLabelContainer;
		ghost.GhostReplayData = frames;
		ghost.GhostReplayIndex = 0;
		ghost.SetPieces(frames[0]);
		_Ghosts.Add(ghost);
	}

	/// <summary>
	/// The replay file of the current level for this user, or null while there is no leaderboard
	/// to name it.
	/// </summary>
	private static string GetReplayFileName()
	{
		string ghostNameHash = Leaderboard.GetGhostNameHash(ChallengeLevelManager.CurrentLevelInformation.systemName);
		if (string.IsNullOrEmpty(ghostNameHash))
		{
			Debug.Log("*GhostPlayerManager* - no leaderboard, no replay file");
			return null;
		}
		return ghostNameHash + ReplayFileExtension;
	}

	private static byte[] FramesToBytes(List<GhostFrameData> frames)
	{
		StringBuilder text = new StringBuilder();
		foreach (GhostFrameData frame in frames)
		{
			float[] values = new float[]
			{
				frame.time,
				frame.piece1Pos.x, frame.piece1Pos.y, frame.piece1Pos.z,
				frame.piece2Pos.x, frame.piece2Pos.y, frame.piece2Pos.z,
				frame.piece3Pos.x, frame.piece3Pos.y, frame.piece3Pos.z,
				frame.piece4Pos.x, frame.piece4Pos.y, frame.piece4Pos.z,
				frame.piece1Rotation.x, frame.piece1Rotation.y, frame.piece1Rotation.z,
				frame.piece2Rotation.x, frame.piece2Rotation.y, frame.piece2Rotation.z,
				frame.piece3Rotation.x, frame.piece3Rotation.y, frame.piece3Rotation.z,
				frame.piece4Rotation.x, frame.piece4Rotation.y, frame.piece4Rotation.z
			};

			for (int i = 0; i < values.Length; i++)
			{
				if (i > 0)
				{
					text.Append(' ');
				}
				text.Append(values[i].ToString(CultureInfo.InvariantCulture));
			}
			text.Append('\n');
		}
		return Encoding.UTF8.GetBytes(text.ToString());
	}

	private static List<GhostFrameData> BytesToFrames(byte[] bytes)
	{
		List<GhostFrameData> frames = new List<GhostFrameData>();
		string[] lines = Encoding.UTF8.GetString(bytes).Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		foreach (string line in lines)
		{
			string[] parts = line.Split(' ');
			float[] v = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				v[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			}

			frames.Add(new GhostFrameData(
				new Vector3(v[1], v[2], v[3]), new Vector3(v[4], v[5], v[6]),
				new Vector3(v[7], v[8], v[9]), new Vector3(v[10], v[11], v[12]),
				new Vector3(v[13], v[14], v[15]), new Vector3(v[16], v[17], v[18]),
				new Vector3(v[19], v[20], v[21]), new Vector3(v[22], v[23], v[24]),
				v[0]));
		}
		return frames;
	}
}
