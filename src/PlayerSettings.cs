using UnityEngine;

/// <summary>
/// What one player slot has chosen in player select: colour, team, costume and whether a person
/// or the computer plays it.
/// </summary>
[System.Serializable]
public class PlayerSettings
{
	public PlayerColors _Color;
	public TeamColor _Team;
	public CostumeData _HeadCostume;
	public CostumeData _BodyCostume;
	public PlayerType _PlayerType;
}
