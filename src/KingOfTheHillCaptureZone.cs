using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Capture zone awarding points per tick to its leader and pushing everyone else out when taken.
/// </summary>
public class KingOfTheHillCaptureZone : MonoBehaviour
{
    public float tickTime;
    public int pointsAwardedPerTick;
    public float PushAmt = 100;
    private Player _currentLeader;

    private float _tickTimeLeft;
    private bool isFinished;

    public bool IsFinished
    {
        get { return isFinished; }
        set { isFinished = value; }
    }

    public Player CurrentLeader
    {
        get
        {
            return _currentLeader;
        }
    }

	// Use this for initialization
	void Start () 
    {
        _tickTimeLeft = tickTime;
	}

    void OnEnable()
    {
        SingletonBase<WorldManager>.Instance.AddResetObject(gameObject);
    }

    private void SceneReset()
    {
        _currentLeader = null;
    }
    public void UpdateCaptureZone()
    {
        // Ticks only advance when something calls UpdateCaptureZone; a non-positive tickTime stops
        // ticks for good.
        if (_tickTimeLeft > 0)
        {
            _tickTimeLeft -= Time.deltaTime;

            if (_tickTimeLeft <= 0)
            {
                Tick();
                _tickTimeLeft = tickTime;
            }
        }
    }

    private void Tick()
    {
        if (_currentLeader != null && !isFinished)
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

    public void PushPlayers(GameObject skipPlayer)
    {
        // Expects the root player object; comparing against the leader is done before any counting
        // or effects.
        Player startPlayer = skipPlayer.GetComponent<Player>();
        //if the player is already the leader no need to enact push
        if (startPlayer == _currentLeader) return;

        //track which players have already been pushed
        List<GameObject> pushedList = new List<GameObject>();

        MatchTypeController.CurrentMatchType.IncrementSecondaryScoreVariable(startPlayer.PlayerNumber, 1);
        //kickup a ton of particles
        SingletonBase<EffectController>.Instance.SpawnImpactParticles(transform.position);
        SingletonBase<SFXManager>.Instance.PlaySound("SFX_Zones_ChangeColour",1.0f,false);
        //if we end up pushing something on this cause the bumper sound
        bool pushed = false;
        //get anything in our radius
        Collider[] overlaps = Physics.OverlapSphere(transform.position, transform.localScale.x * 0.5f);

        //foreach collider in our overlap array 
        foreach (Collider c in overlaps)
        {
            // Root lookup lets several colliders of one player map to one entry, deduplicated by
            // pushedList.
            Player player = c.transform.root.gameObject.GetComponent<Player>();
            if (player == null) continue;

            GameObject playerRoot = c.transform.root.gameObject;

            //if what we hit isn't our skip player, and we haven't already pushed it
            if (playerRoot != skipPlayer && !pushedList.Contains(playerRoot))
            {
                //add it to the pushed list
                pushedList.Add(playerRoot);
                //apply as force
                Vector3 direction = Vector3.Normalize(playerRoot.GetComponent<Player>().GetPlayerPosition() - transform.position) * PushAmt;
                //force set the velocities to zero
                player.SetAllRigidbodyLinearVelocities(Vector3.zero);
                //add the force to the rigid body          
                player.AddForceToAllRigidbodies(direction);
                pushed = true;

                //set ai to wander 
                AIPlayer ai = player.GetComponent<AIPlayer>();
                if(ai != null && ai.enabled)
                {
                    ai.ChangeBehaviorBasedOnType(AIBehaviorType.wander);
                }            
            }
        }

        //if we did something play the bumper sfx
        if (pushed)
        {
            SingletonBase<SFXManager>.Instance.PlayZonesBumper();
        }
        //for the guy who stung the zone set his ai to attack type, its good to be him
        AIPlayer updatedPlayer = skipPlayer.GetComponent<AIPlayer>();
        if(updatedPlayer != null && updatedPlayer.enabled)
        {
            updatedPlayer.ChangeBehaviorBasedOnType(AIBehaviorType.attack);
        }
    }

    public void SetCurrentLeader(GameObject player)
    {
        _currentLeader = player.GetComponent<Player>();
    }

    /// <summary>
    /// Assumes a tag spot child exists; without one this throws.
    /// </summary>
    public void Reset()
    {
        var tagSpot = GetComponentInChildren<KingOfTheHillTagSpot>();
        tagSpot.Reset();
    }
}
