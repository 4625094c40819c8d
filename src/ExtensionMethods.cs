using System.Collections.Generic;
using UnityEngine;

// Namespace of the game's extension methods; ScoreScreenDetails imports it. The extensions that
// the game calls without importing anything are in GameExtensions below, outside the namespace.
namespace ExtensionMethods
{
}

/// <summary>
/// Extension methods the game calls on engine and collection types.
/// </summary>
public static class GameExtensions
{
	/// <summary>
	/// A random element of the list.
	/// </summary>
	public static T RandomElement<T>(this IList<T> list)
	{
		return list[Random.Range(0, list.Count)];
	}

	/// <summary>
	/// The object is part of a player: its root object carries a Player component.
	/// </summary>
	public static bool IsPlayer(this GameObject gameObject)
	{
		return gameObject.transform.root.GetComponent<Player>() != null;
	}

	/// <summary>
	/// The object is part of a player by tag: its root object is tagged "Player", or "AIPlayer"
	/// for a computer player.
	/// </summary>
	public static bool IsPlayerByTag(this GameObject gameObject)
	{
		GameObject root = gameObject.transform.root.gameObject;
		return root.CompareTag("Player") || root.CompareTag("AIPlayer");
	}
}
