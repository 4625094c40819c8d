/*
 * Static front for one LeaderboardBase back end chosen by Initialize. Each request is forwarded
 * only while a back end is set; before Initialize, or after Initialize(null), the calls do nothing
 * and GetGhostNameHash returns an empty string. Results come back through SetHighScoreData, which
 * replaces the stored list and then calls the single registered callback.
 */
using Prime31;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Leaderboard
{
    #region Fields (3) 


    static List<HighScoreData> _Highscores = new List<HighScoreData>();  // List of high scores acquired from the leaderboard system.
    static LeaderboardBase _Leaderboard;
    static Action _HighscoresRecievedAction;

    #endregion Fields 

    #region Properties (1) 

    public static HighScoreData[] Highscores
    {
        // Returns a new array each time, so callers cannot change the stored list through it.
        get { return _Highscores.ToArray(); }
    }

    #endregion Properties 

    #region Methods (14) 

    public static void Initialize(LeaderboardBase leaderboard)
    {
        _Leaderboard = leaderboard;

        if (_Leaderboard != null)
        {
            _Leaderboard.Initialize();
        }
    }
    public static void GetGlobalTop(string levelSystemName)
    {
        if (!IsConnected()) return;

        _Leaderboard.GetGlobalTop(levelSystemName);
    }
    public static void GetGlobalRanking(string levelSystemName)
    {
        if (!IsConnected()) return;

        _Leaderboard.GetGlobalPersonalRank(levelSystemName);
    }
    public static void GetFriendsRank(string levelSystemName)
    {
        if (!IsConnected()) return;

        _Leaderboard.GetFriendsRank(levelSystemName);
    }
    public static void SaveScore(HighScoreData myData)
    {
        if (!IsConnected()) return;

        _Leaderboard.SaveScore(myData);
    }
    public static void SaveScore(float scoreToSave)
    {
        if (!IsConnected()) return;

        _Leaderboard.SaveScore(scoreToSave);
    }
    public static void ChooseFriendID(string lvlSystemName)
    {
        if (!IsConnected()) return;

        _Leaderboard.ChooseFriendID(lvlSystemName);
    }
    public static void ChooseRivalID(string lvlSystemName)
    {
        if (!IsConnected()) return;

        _Leaderboard.ChooseRivalID(lvlSystemName);
    }
    private static void ClearData()
    {
        if (!IsConnected()) return;

        _Highscores.Clear();
    }
    public static void SetHighScoreData(HighScoreData[] highScoreData)
    {
        if (!IsConnected()) return;

        ClearData();

        // A null array just leaves the list empty; the callback below still runs.
        if (highScoreData != null)
        {
            _Highscores.AddRange(highScoreData);
        }

        if (_HighscoresRecievedAction != null)
        {
            _HighscoresRecievedAction();
        }
    }

    public static void GetLeaderboardData(LeaderboardViewType viewType)
    {
        if (!IsConnected()) return;
        
        // The level always comes from the current level, not from a parameter.
        string lvlSystemName = ChallengeLevelManager.CurrentLevelInformation.systemName;
        _Leaderboard.GetLeaderboardData(lvlSystemName, viewType);
    }

    /// <summary>
    /// Replaces any earlier callback instead of adding to it, and is dropped if no back end is set
    /// yet, so registration must come after Initialize.
    /// </summary>
    public static void RegisterHighscoreRecievedAction(Action highscoreRecievedAction)
    {
        if (!IsConnected()) return;
        _HighscoresRecievedAction = highscoreRecievedAction;
    }

    public static string GetGhostNameHash(string levelSystemName, ulong? userID = null)
    {
        if (!IsConnected()) return string.Empty;
        return _Leaderboard.GetGhostNameHash(levelSystemName, userID);
    }

    public static bool IsConnected()
    {
        return _Leaderboard != null;
    }
    #endregion Methods 
}
