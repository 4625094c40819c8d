/*
 * A plain record of one leaderboard entry: user ID, nickname, ranking, level system name and
 * version, and level time.
 */
using Prime31;
using SimpleJSON;
using UnityEngine;

public class HighScoreData
{

    #region Auto Properties (6) 

    public int LevelVersion { get; set; }

    public int Ranking { get; set; }

    public ulong UserID { get; set; }

    public string Nickname { get; set; }

    public string LvlSysName { get; set; }

    public float LevelTime { get; set; }

    #endregion Auto Properties 
}
