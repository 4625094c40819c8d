using UnityEngine;

/// <summary>
/// Tints a player in its colour: the body sprites, the taunt sprites and the particles of its heart
/// cracking. Works on an inactive player too (the menu dummies), since it looks its parts up when
/// asked.
/// </summary>
public class PlayerColorController : MonoBehaviour
{
	/// <summary>
	/// The sprites drawn in the body colour.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] _BodySprites = new tk2dSprite[0];

	/// <summary>
	/// A slot nobody joined has no colour (the score screens' spare dummies): the player keeps its own.
	/// </summary>
	public void SetColor(PlayerColors playerColor)
	{
		if (playerColor == null)
		{
			return;
		}

		Color bodyColor = playerColor.bodyColor;

		foreach (tk2dSprite sprite in _BodySprites)
		{
			sprite.color = bodyColor;
		}

		TauntController tauntController = GetComponentInChildren<TauntController>(true);
		if (tauntController != null)
		{
			tauntController.SetColor(bodyColor);
		}

		HeartCrack heartCrack = GetComponentInChildren<HeartCrack>(true);
		if (heartCrack != null)
		{
			heartCrack.SetHeartColor(bodyColor);
		}
	}
}
