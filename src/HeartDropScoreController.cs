using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Tracks per-side scores against shared per-side targets.
/// </summary>
public class HeartDropScoreController : MonoBehaviour
{
    public event Action<HeartDropPlayerPointType, int> ScoreChanged;
    #region changes for registered event listeners
    //A Dictionary of the maximum scores for gamepad and narwals
    private static Dictionary<HeartDropPlayerPointType, int> _MaxScores = new Dictionary<HeartDropPlayerPointType, int>();

    //A Dictionary containing the current scores for gamepad and narwal players
    private Dictionary<HeartDropPlayerPointType, int> _CurrentScores = new Dictionary<HeartDropPlayerPointType, int>();

    void Start()
    {
        Reset();
    }


    /// <summary>
    /// Setups the maxScores dictionary
    /// </summary>
    /// <param name="maxScores">The tuple of maximum scores</param>
    public static void SetupMaxScores(Tuple<int, int> maxScores)
    {
        // Max scores are static and shared by every controller; SetupMaxScores must run before
        // IsFinalScore or GetMaxScore.
        _MaxScores[HeartDropPlayerPointType.Gamepad] = maxScores.Item1;
        _MaxScores[HeartDropPlayerPointType.Narwhal] = maxScores.Item2;
    }

    /// <summary>
    /// Resets the _CurrentScores Dictionary
    /// </summary>
    public void Reset()
    {
        _CurrentScores[HeartDropPlayerPointType.Narwhal] = 0;
        _CurrentScores[HeartDropPlayerPointType.Gamepad] = 0;
    }

    /// <summary>
    /// Increases the points of the player type given
    /// </summary>
    /// <param name="playerPointType">The type of the player to increase points</param>
    /// <param name="pointsAmount">The amount to increase by</param>
    public void IncreasePoints(HeartDropPlayerPointType playerPointType, int pointsAmount)
    {
        // Only the two sides set in Reset exist as keys; any other value throws.
        _CurrentScores[playerPointType] += pointsAmount;

        if (ScoreChanged != null)
        {
            ScoreChanged(playerPointType, _CurrentScores[playerPointType]);
        }
    }

    /// <summary>
    /// Checks to see if the player type given's current score meets or exceeds the maximum.  If so return true, otherwise return false
    /// </summary>
    /// <param name="playerPointType">The type of the player to check</param>
    public bool IsFinalScore(HeartDropPlayerPointType playerPointType)
    {
        return _CurrentScores[playerPointType] >= GetMaxScore(playerPointType);
    }

    /// <summary>
    /// Gets the current score of the player type given
    /// </summary>
    /// <param name="playerPointType">The type of the player to check</param>
    public int GetCurrentScore(HeartDropPlayerPointType playerPointType)
    {
        return _CurrentScores[playerPointType];
    }

    /// <summary>
    /// Gets the maximum score of the player type given
    /// </summary>
    /// <param name="playerPointType">The type of the player to check</param>
    public int GetMaxScore(HeartDropPlayerPointType playerPointType)
    {
        return _MaxScores[playerPointType];
    }

    #endregion
}

[System.Serializable]
public class HeartDropScoreValues
{
    public HeartDropPlayerPointType PlayerPointType;
    public int _Score;
}
