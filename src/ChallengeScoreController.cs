using Prime31;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages challenge mode level times
/// </summary>
/// 
public class ChallengeScoreController : SingletonBase<ChallengeScoreController>
{
    #region Fields (3) 
    /// <summary>
    /// Best time per level id in seconds; -1 marks a cleared or reset level.
    /// </summary>
    private Dictionary<int, float> challengeModeTimes;   // The score of every level
    /// <summary>
    /// Times for the levels played in the current run only, keyed by level id; only Initialize
    /// creates it.
    /// </summary>
    private Dictionary<int, float> thisChallengeRunTimes;
    /// <summary>
    /// Level version each stored time was set against, compared in CheckSaveVersions.
    /// </summary>
    private Dictionary<int, int> challengeModeLevelVersion;

    #endregion Fields 

    #region Properties (1) 
    public Dictionary<int, float> ThisChallengeRunTimes
    {
        get { return thisChallengeRunTimes; }
    }
    #endregion Properties 

    // MAIN METHODS

    #region Methods (20) 


    public void ClearAllLevelScores() {
        Debug.Log("Clearing all level scores");

        // Clearing writes -1 into the save data for each level, then reloads the cache from it.
        foreach(var level in ChallengeLevelManager.GetAllLevels())
        {
            challengeModeTimes[level.id] = -1;
        }

        StoreLevelInformation();
        CacheChallengeModeTimes();
    }


    /// <summary>
    /// Sets the times.
    /// </summary>
    /// <param name="saveData">Save data.</param>
    public void SetTimes(SaveData saveData) {

		// Initialize also replaces the run and version dictionaries, so calling SetTimes first
		// wipes those too.
		if (challengeModeTimes == null) {
			Initialize();
		}
		challengeModeTimes.Clear();

		// Add throws if the save data holds a duplicate key; the dictionary was just cleared, so
		// only duplicates within HighScores can do that. 1500 stored becomes 1.5 seconds.
		foreach (var levelScores in saveData.HighScores) {
			challengeModeTimes.Add(levelScores.Key, levelScores.Value * 0.001f); //We're storing as MS
        }
    }

    /// <summary>
    /// Saves the current level run time.
    /// </summary>
    /// <param name="currentScoreInSeconds">Current score in seconds.</param>
    public void SaveCurrentLevelRunTime(float currentScoreInSeconds)
    {
        // Overwrites any earlier time for the same level, so a replayed level counts once in the
        // run total.
        ThisChallengeRunTimes[ChallengeLevelManager.GetCurrentLevelID()] = currentScoreInSeconds;
    }

    /// <summary>
    /// Writes a ghost replay when the score is below the threshold and Steam is online.
    /// </summary>
    /// <param name="ghostPlayerManager"></param>
    public void StoreGhostRecord(GhostPlayerManager ghostPlayerManager, float score)
    {
        // Only runs under 150 seconds are recorded, and only while the Steam user is online.
        if (score < 150f && SteamUser.IsOnline())
        {
            Debug.Log("Got high score. Recording a ghost now...");
            ghostPlayerManager.WriteReplay();
        }
    }

    public void ClearThisChallengeRun()
    {
        thisChallengeRunTimes.Clear();
    }

    /// <summary>
    /// Sum of this run's level times, e.g. 12.5 and 30.25 give a span of 42.75 seconds; an empty
    /// run gives zero.
    /// </summary>
    public TimeSpan GetThisRunTotalSeconds()
    {
        float totalSeconds = 0;

        foreach (KeyValuePair<int, float> levelScore in thisChallengeRunTimes)
        {
            totalSeconds += levelScore.Value;
        }

        return TimeSpan.FromSeconds(totalSeconds);
    }

    public float GetThisRunTotalSecondsInFloat()
    {
        float totalSeconds = 0;

        foreach (KeyValuePair<int, float> levelScore in thisChallengeRunTimes)
        {
            totalSeconds += levelScore.Value;
        }

        return totalSeconds;
    }

    /// <summary>
    /// The useLeaderboad flag is never read here, so every call saves to disk.
    /// </summary>
    public void SetLevelScore(int _levelID, float _timeInSeconds, bool useLeaderboad = true){
		Debug.Log("New score, Beginning SetLevelScore in PlayerOptions. Setting " + _levelID + " to " + _timeInSeconds);

        {
            challengeModeTimes[_levelID] = _timeInSeconds;
            // Throws if the level id is unknown to ChallengeLevelManager.
            challengeModeLevelVersion[_levelID] = ChallengeLevelManager.GetLevelFromID(_levelID).version;
            StoreLevelInformation();
        }
    }

    void Awake() {
      
	}

    /// <summary>
    /// Gets the level score.
    /// </summary>
    /// <returns>The level score.</returns>
    /// <param name="_levelID">Level ID.</param>
    public float? GetLevelScore(int _levelID){
		float? score =null;
		if (challengeModeTimes.ContainsKey(_levelID)){
			score = challengeModeTimes[_levelID];
            float time = score.Value;
            if (time == -1)
                score = null;
		}
		return score;
	}

    public float? GetCurrentLevelScore()
    {
        return GetLevelScore(ChallengeLevelManager.CurrentLevelInformation.id);
    }

    /// <summary>
    /// Must run before GetLevelScore, CountMedals or SetLevelScore, which all use the cached
    /// dictionaries.
    /// </summary>
    public void CacheChallengeModeTimes() { //For storing challengeModeTimes on Game Start

		string[] allLevelSystemNames = ChallengeLevelManager.GetAllLevelSystemNames();
		
		LoadLevelInformation (allLevelSystemNames);
	    CountMedals ();
	}


    public void LoadLevelInformation(string[] _levelNames)
    {
        // Replaces the dictionaries with the save data's own, so later writes go through to them
        // directly.
        challengeModeTimes = UserSaving.GameSaveData.GetHighScoreFloats();
        challengeModeLevelVersion = UserSaving.GameSaveData.LevelVersions;
    }


    public MedalCount CountMedals()
    {
        IEnumerable<ChallengeLevelStoredData> allLevels = ChallengeLevelManager.GetAllLevels();
        MedalCount newMedalCount = new MedalCount();
        foreach (var levelData in allLevels)
        {
            if (challengeModeTimes.ContainsKey(levelData.id))
            {
                float? levelTime = challengeModeTimes[levelData.id];

                // Negative times, including the -1 cleared marker, earn no medal.
                if (!levelTime.HasValue || (levelTime.HasValue && levelTime.Value < 0))
                {
                    
                    continue;
                }

                levelData.medalTimes.AddMedalCountByTime(levelTime, ref newMedalCount);
            }
        }
        return newMedalCount;
    }



    /// <summary>
    /// Stores the level information.
    /// </summary>
    public void StoreLevelInformation(){
        UserSaving.GameSaveData.SetHighScoresFromFloats(challengeModeTimes);
        UserSaving.Save();
	}

	public TimeSpan GetGroupRecord(string groupTitle){

		// A missing key reads as 0, and the clamp turns negative values such as -1 into zero.
		float time = PlayerPrefs.GetFloat(groupTitle);

        return TimeSpan.FromSeconds(Mathf.Clamp(time, 0, float.MaxValue));
	}

    public float GetTimeFromLevel(int _levelID)
    {
        // Throws KeyNotFoundException for a level with no stored time, unlike GetLevelScore.
        return challengeModeTimes[_levelID];
    }


	void Start () {
	}


    /// <summary>
    /// Initialize this instance.
    /// </summary>
	public void Initialize() { //Reset all values for new game
		thisChallengeRunTimes = new Dictionary<int, float> ();
	    challengeModeTimes = new Dictionary<int,float>();
	    challengeModeLevelVersion = new Dictionary<int, int>();
				
	}



    /// <summary>
    /// Checks the save versions.
    /// </summary>
    public void CheckSaveVersions() { //If a level is different, means the user got new information from server, so reset their time

        IEnumerable<ChallengeLevelStoredData> allLevels = ChallengeLevelManager.GetAllLevels();
        foreach (var level in allLevels)
        {
            Debug.Log("checking level " + level.title);
            if (challengeModeLevelVersion.ContainsKey(level.id))
            {
                if (challengeModeLevelVersion[level.id] > 0)
                {
                    if (level.version != challengeModeLevelVersion[level.id])
                    {
                        Debug.Log("level " + level.title + " is out of date (ours:" + challengeModeLevelVersion[level.id] + ", xml version:" + level.version + ") and will be reset");
                        // Resetting saves to disk once per out-of-date level.
                        SetLevelScore(level.id, -1, false);
                    }
                }
            }
        }
	}



    #endregion Methods 


}
