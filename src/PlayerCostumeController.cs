using UnityEngine;

/// <summary>
/// Dresses a player: of each part (head, body) the one piece whose object is named after the chosen
/// costume's title is shown, tinted in the player's colour, and the others of that part are hidden.
/// A "None" costume, whose title names no piece, hides them all.
/// </summary>
public class PlayerCostumeController : MonoBehaviour
{
	[SerializeField]
	private GameObject[] _HeadPieces = new GameObject[0];

	[SerializeField]
	private GameObject[] _BodyPieces = new GameObject[0];

	/// <summary>
	/// Puts the costume on; no costume (nothing chosen) leaves the player as it is.
	/// </summary>
	public void SetCostumePiece(CostumeData data, Color bodyColor)
	{
		if (data == null)
		{
			return;
		}

		GameObject[] pieces = data.CostumeType == CostumePartType.Head ? _HeadPieces : _BodyPieces;
		foreach (GameObject piece in pieces)
		{
			bool isChosen = piece.name == data.Title;
			piece.SetActive(isChosen);
			if (isChosen)
			{
				foreach (tk2dSprite sprite in piece.GetComponentsInChildren<tk2dSprite>(true))
				{
					sprite.color = bodyColor;
				}
			}
		}
	}
}
