using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The players of the match: those still in it (ActivePlayers) and those too that have been
/// defeated (ActiveAndDefeatedPlayers), with the calls that spawn them and act on all of them.
/// Everything is static; the one object in MainScene holds the prefabs to spawn from and runs the
/// challenge respawn timer.
/// </summary>
public class PlayerManager : SingletonBase<PlayerManager>
{
	/// <summary>
	/// Player slots in player select and in a match.
	/// </summary>
	public const int MaxPlayers = 4;

	[SerializeField]
	private Player _PlayerPrefab;

	/// <summary>
	/// The saucer of the UFO match type.
	/// </summary>
	[SerializeField]
	private UFOPlayer _UFOPrefab;

	private static List<Player> _ActivePlayers = new List<Player>();
	private static List<Player> _ActiveAndDefeatedPlayers = new List<Player>();

	private static GameObject _SpawnPosition;

	private IndependentTimer _RespawnTimer;

	/// <summary>
	/// Raised for each player that joins the match.
	/// </summary>
	public static event Action<Player> PlayerAdded;

	/// <summary>
	/// Raised for each player that leaves the active players (defeated or cleared).
	/// </summary>
	public static event Action<Player> PlayerRemoved;

	public static List<Player> ActivePlayers
	{
		get { return _ActivePlayers; }
	}

	public static List<Player> ActiveAndDefeatedPlayers
	{
		get { return _ActiveAndDefeatedPlayers; }
	}

	/// <summary>
	/// The UFO of the UFO match type, when one is in play.
	/// </summary>
	public static UFOPlayer UFOPlayer { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		_RespawnTimer = gameObject.AddComponent<IndependentTimer>();
		_RespawnTimer.TimerFinished += RespawnTimer_TimerFinished;
	}

	/// <summary>
	/// Spawns the players of a versus match on the current level: one for each joined control, at
	/// the spawn point of its slot, in the colour, team and costume chosen for the slot, its HUD
	/// being the slot's player GUI. A computer's slot gets the AI. In a UFO match the UFO control
	/// gets its saucer too.
	/// </summary>
	public static void Spawn()
	{
		Level level = SingletonBase<LevelManager>.Instance.CurrentLevel;

		foreach (IPlayerControl control in PlayerControlManager.ActivePlayerControls)
		{
			Transform spawnPoint = level.SpawnPoints[control.PlayerSlotIndex];
			SpawnPlayer(control, spawnPoint.position, spawnPoint.rotation, IngameGUI.GetPlayerGUI(control.PlayerSlotIndex));
		}

		if (MatchTypeController.IsCurrentMatchType(MatchType.UFO) && PlayerControlManager.UFOCOntroller != null)
		{
			SpawnUFO(level.transform.position);
		}
	}

	/// <summary>
	/// Spawns the single challenge mode player, played by the first joined control in its slot's
	/// colour and costume, at the spawn position. It has no HUD.
	/// </summary>
	public static void SpawnDefaultPlayer()
	{
		SpawnPlayer(PlayerControlManager.ActivePlayerControls[0], _SpawnPosition.transform.position, _SpawnPosition.transform.rotation, null);
	}

	/// <summary>
	/// After the delay the defeated challenge player is cleared away and a new one spawned at the
	/// spawn position, free to move at once. Asking again while waiting starts the delay over.
	/// </summary>
	public static void StartRespawnTimer(float respawnTime)
	{
		Instance._RespawnTimer.StartTimer(respawnTime);
	}

	private void RespawnTimer_TimerFinished()
	{
		ClearPlayers();
		SpawnDefaultPlayer();
		StartCoroutine(CRReleaseRespawnedPlayer());
	}

	/// <summary>
	/// A new player holds itself still after its first physics step (Player.Awake); the respawned one
	/// is let go right after that.
	/// </summary>
	private IEnumerator CRReleaseRespawnedPlayer()
	{
		yield return new WaitForFixedUpdate();
		SetAllPlayersKinematic(false);
	}

	private static Player SpawnPlayer(IPlayerControl control, Vector3 position, Quaternion rotation, PlayerGUI playerGUI)
	{
		int playerIndex = control.PlayerSlotIndex;
		PlayerSettings settings = PlayerSettingsContainer.GetPlayerSettings(playerIndex);
		settings._PlayerType = control.ControllerType == AssignedControlType.AI ? PlayerType.Computer : PlayerType.Human;

		Player player = Instantiate(Instance._PlayerPrefab, position, rotation) as Player;
		// Numbers start at 1; the slot (settings index) is the number less one.
		player.PlayerNumber = playerIndex + 1;
		player.RegisterGUI(playerGUI);
		player.Initialize(settings._Color, "Player" + player.PlayerNumber);
		player.SetPlayerControlType(control);

		_ActivePlayers.Add(player);
		_ActiveAndDefeatedPlayers.Add(player);
		CameraController.AddPlayer(player);

		if (PlayerAdded != null)
		{
			PlayerAdded(player);
		}
		return player;
	}

	private static void SpawnUFO(Vector3 position)
	{
		UFOPlayer = Instantiate(Instance._UFOPrefab, position, Quaternion.identity) as UFOPlayer;
		UFOPlayer.SetPlayerControl(PlayerControlManager.UFOCOntroller);
		CameraController.AddUFOPlayer(UFOPlayer.gameObject);
	}

	/// <summary>
	/// Where the challenge player appears.
	/// </summary>
	public static void SetSpawnPosition(GameObject spawnPosition)
	{
		_SpawnPosition = spawnPosition;
	}

	/// <summary>
	/// Removes every player (and the UFO) of the last match and destroys their objects (at the end
	/// of the frame); the camera lets go of them.
	/// </summary>
	public static void ClearPlayers()
	{
		foreach (Player player in _ActivePlayers.ToList())
		{
			RemovePlayer(player);
		}

		foreach (Player player in _ActiveAndDefeatedPlayers)
		{
			if (player != null)
			{
				Destroy(player.gameObject);
			}
		}
		_ActiveAndDefeatedPlayers.Clear();

		if (UFOPlayer != null)
		{
			Destroy(UFOPlayer.gameObject);
		}
		UFOPlayer = null;

		CameraController.Reset();
	}

	/// <summary>
	/// Takes a defeated player out of the active players; it stays among the defeated ones for the
	/// results.
	/// </summary>
	public static void RemovePlayer(Player player)
	{
		if (_ActivePlayers.Remove(player) && PlayerRemoved != null)
		{
			PlayerRemoved(player);
		}
	}

	/// <summary>
	/// The player whose body the collider belongs to, or null.
	/// </summary>
	public static Player GetPlayerFromCollider(Collider collider)
	{
		return _ActiveAndDefeatedPlayers.FirstOrDefault(player => player != null && player.PlayerColliders.Contains(collider));
	}

	/// <summary>
	/// The active players within the distance of the position.
	/// </summary>
	public static IEnumerable<Player> GetPlayersWithingDistance(Vector3 position, float distance)
	{
		return _ActivePlayers.Where(player => Vector3.Distance(player.GetPlayerPosition(), position) <= distance).ToList();
	}

	/// <summary>
	/// Makes every active player's body kinematic (held in place) or free; applied at once, the
	/// returned routine only lets callers run it as a coroutine.
	/// </summary>
	public static IEnumerator SetAllPlayersKinematic(bool isKinematic)
	{
		foreach (Player player in _ActivePlayers)
		{
			player.ToggleKinematic(isKinematic);
		}
		return Enumerable.Empty<object>().GetEnumerator();
	}

	public static void LockAllActivePlayers()
	{
		SetActivePlayerLockStatus(true);
	}

	/// <summary>
	/// Locks or frees the controls of every active player, e.g. while a platform overlay is open.
	/// </summary>
	public static void SetActivePlayerLockStatus(bool isLocked)
	{
		foreach (Player player in _ActivePlayers)
		{
			player.LockControls = isLocked;
		}
	}

	public static void SetAllPlayersInvulnerable()
	{
		foreach (Player player in _ActivePlayers)
		{
			player.IsInvulnerable = true;
		}
	}

	/// <summary>
	/// Hides every active player's heart.
	/// </summary>
	public static void DisableAllHearts()
	{
		foreach (Player player in _ActivePlayers)
		{
			player.HeartSprite.SetActive(false);
		}
	}

	/// <summary>
	/// Shows this player's heart.
	/// </summary>
	public static void EnablePlayerHeart(Player player)
	{
		player.HeartSprite.SetActive(true);
	}

	/// <summary>
	/// Hands the player to the computer, or back: its AI component is switched on, or off again.
	/// </summary>
	public static void TogglePlayerAI(Player player)
	{
		AIPlayer aiPlayer = player.GetComponent<AIPlayer>();
		if (aiPlayer != null)
		{
			aiPlayer.enabled = !aiPlayer.enabled;
		}
	}
}
