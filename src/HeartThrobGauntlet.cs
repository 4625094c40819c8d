/*
 * Runs a capture object that scores for its holder over time. Touching it in local play makes that
 * player the leader: their heart is shown, their propulsion is reduced, a secondary score is
 * counted, and the object is moved far away and taken off the points of interest. Every tickTime
 * seconds, Update gives pointsAwardedPerTick to the leader, or to each of the leader's teammates
 * in team mode, unless Finished is set. SceneReset puts the object back at its start and clears
 * the leader. The sparkles follow the leader's heart, or sit just in front of the object when no
 * one leads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeartThrobGauntlet : MonoBehaviour
{
    public float tickTime;
    public int pointsAwardedPerTick;
    public GameObject gauntletSparkles;

    private Player _currentLeader;
    private float _tickTimeLeft;
    private Vector3 originalPosition;

    private bool captured;
    private bool finished;

    public bool Finished { get { return finished; } set { finished = value; } }
    
	/// <summary>
	/// Set true only by a capture through touch; a plain SetLeader call clears it.
	/// </summary>
	public bool IsOnlyCapture { get; private set; }
    
    public bool Captured
    {
        get { return captured; }
        set { captured = value; }
    }

	// Use this for initialization
	void Start () 
    {
        // Starts the countdown. A tickTime of zero or less means Update never ticks.
        _tickTimeLeft = tickTime;
        originalPosition = transform.position;
        SingletonBase<WorldManager>.Instance.AddResetObject(gameObject);

	}

    public Player GetLeader()
    {
        return _currentLeader;
    }
   
    public void AddAsPointOfInterest()
    {
        if (SingletonBase<LevelManager>.Instance.CurrentLevel != null &&
            !SingletonBase<LevelManager>.Instance.CurrentLevel.PointsOfInterest.Contains(gameObject))
        {
            SingletonBase<LevelManager>.Instance.CurrentLevel.PointsOfInterest.Add(gameObject);
        }
    }
    void OnEnable()
    {
        SingletonBase<WorldManager>.Instance.AddResetObject(gameObject);
        StartCoroutine("DelayGauntletNodeAdd");
    }
    private IEnumerator DelayGauntletNodeAdd()
    {
        // Waits until the end of the frame before looking up the level's AI node parent, and is
        // skipped if there is no level or node parent.
        yield return new WaitForEndOfFrame();
        if (SingletonBase<LevelManager>.Instance.CurrentLevel != null &&
            SingletonBase<LevelManager>.Instance.CurrentLevel.AINodeParent != null)
        {
				PathFinder pathfinder = SingletonBase<LevelManager>.Instance.CurrentLevel.AINodeParent.GetComponent<PathFinder>();
				pathfinder.AddSceneAINode(gameObject);
        }
    }

    private void SceneReset()
    {
        Finished = false;
        transform.position = originalPosition;
        captured = false;
        // The new round starts with no leader: the old one gets its normal speed back and scores no more.
        if (_currentLeader != null)
        {
            _currentLeader.RestorePropulsionVelocity();
            _currentLeader = null;
        }
    }

	// Update is called once per frame
	void Update () 
    {
        // The countdown runs even with no leader; Tick itself checks for one.
        if (_tickTimeLeft > 0)
        {
            _tickTimeLeft -= Time.deltaTime;

            if (_tickTimeLeft <= 0)
            {
                Tick();
                // The restart is a full tickTime, so any overshoot is dropped. With tickTime 1, a
                // frame that leaves -0.03 still waits a full second for the next tick.
                _tickTimeLeft = tickTime;
            }
        }

        if (_currentLeader != null)
        {
            gauntletSparkles.transform.position = _currentLeader.GetHeartShineLocation();
        }
        else
        {
            // One unit along z from the object when no one leads.
            gauntletSparkles.transform.position = transform.position + new Vector3(0f, 0f, 1f);
        }
	}

    private void Tick()
    {
        if (_currentLeader != null && !Finished)
        {
            if (PlayerSettingsContainer.IsInTeamMode)
            {
                List<Player> teamMates = PlayerSettingsContainer.GetTeamMates(_currentLeader);

                foreach (Player teamMate in teamMates)
                {
                    teamMate.Score += pointsAwardedPerTick;
                }
            }
            else
            {
                _currentLeader.Score += pointsAwardedPerTick;
            }
        }
    }

    public void SetLeader(Player newLeader)
    {
        // Each call counts one for the new leader's secondary score, even if they already lead.
        MatchTypeController.CurrentMatchType.IncrementSecondaryScoreVariable(newLeader.PlayerNumber, 1);
        
        IsOnlyCapture = false;
        Debug.Log("Setting leader to "+newLeader);
        //restore previous leader's velocity
        if (_currentLeader != null)
        {
            _currentLeader.RestorePropulsionVelocity();
        }

        _currentLeader = newLeader;

        //turn off other hearts
        PlayerManager.DisableAllHearts();

        //turn on relevant hearts
        PlayerManager.EnablePlayerHeart(newLeader);

        //decrease new leader's velocity
        newLeader.ReducePropulsionVelocity();
    }

    void OnTriggerEnter(Collider collider)
    {
        // Only player-tagged colliders in local play capture, and the Player is read from the
        // collider's root object.
        if (collider.gameObject.IsPlayerByTag() && SingletonBase<PlayerOptions>.Instance.IsInLocalPlay)
        {
            SetLeader(collider.gameObject.transform.root.GetComponent<Player>());
            IsOnlyCapture = true;
            SingletonBase<LevelManager>.Instance.CurrentLevel.PointsOfInterest.Remove(gameObject);
            captured = true;
            // The object is moved far away rather than disabled, so Update keeps running the
            // scoring ticks and sparkle placement.
            transform.position = new Vector3(-9999, -9999, -9999);
        }
    }
}
