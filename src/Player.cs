/*
 * Coordinates one player character: it caches the sibling movement, physics, costume, dissolve and
 * color controllers and forwards input to movement on each physics step. It also owns lives,
 * score, invulnerability and defeat. Damage enters through TakeDamage, which filters the hit,
 * starts invulnerability and hands off to HeartHit. HeartHit subtracts lives and, at zero, calls
 * PlayerDefeated, which notifies listeners and runs the dissolve-and-knockback defeat sequence.
 * IndependentTimer components added in Start clear flags such as isInvulnerable and canBump when
 * they finish. Costumes are looked up by PlayerNumber minus one, so PlayerNumber should be set
 * before Initialize.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

/// <summary>
/// These attributes make Unity add the listed controllers, so the GetComponent lookups in Awake,
/// SetColors and SetCostumePiece have something to find.
/// </summary>
[RequireComponent(typeof(PlayerMoveController))]
[RequireComponent(typeof(PlayerPhysicsController))]
[RequireComponent(typeof(PlayerCostumeController))]
[RequireComponent(typeof(PlayerDissolveController))]
[RequireComponent(typeof(PlayerColorController))]


public class Player : MonoBehaviour, IPausable {

    #region DelegatesAndEvents
    /// <summary>
    /// Raised from PlayerDefeated with this player as argument, before the camera drops the player
    /// and isDefeated is set.
    /// </summary>
    public event PlayerEvent PlayerDefeatedEvent;
    #endregion

    #region UnityExposedFields
    [SerializeField]
    private Color teamModeColorDifference;
    /// <summary>
    /// Template cloned by EmitHitParticles on every hit that shows particles.
    /// </summary>
    [SerializeField]
    private ParticleSystem hitParticles;

    [SerializeField]
    private GameObject heartSprite;
    /// <summary>
    /// GetPlayerPosition averages all of these, and GetReplayFrameData reads the first four and
    /// each one's first child, so replays need at least four sections that each have a child.
    /// </summary>
    [SerializeField]
    private GameObject[] playerSections;
    [SerializeField]
    private GameObject heartSection;
    /// <summary>
    /// Tinted with the body color only outside challenge mode.
    /// </summary>
    [SerializeField]
    private GameObject myIndicator;
    /// <summary>
    /// Prefab spawned by SpawnPointObject in front of the heart section.
    /// </summary>
    [SerializeField]
    private GameObject PlusOnePointObject;
    #endregion

    #region PublicExposedFields

    /// <summary>
    /// Seconds passed to the invulnerability timer on every accepted hit.
    /// </summary>
    public float playerInvulnerabilityLength;
    /// <summary>
    /// Seconds handed to PlayerManager.StartRespawnTimer when a challenge-mode player runs out of
    /// lives.
    /// </summary>
    public float challengeModeRespawnTime;
    public Transform cameraHelper;
    /// <summary>
    /// Index 0 is used when facing left and index 1 otherwise, so two entries are needed.
    /// </summary>
    public Transform[] heartShineLocations;

    #endregion

    #region PrivateFields
    /// <summary>
    /// One-based: InitCostumes subtracts one to get the player settings index.
    /// </summary>
    private int playerNumber;

    //the current type of control for this player
    private IPlayerControl controlType;
    private PlayerColors playerColor;
    private HeartTarget heartTarget;
    private PlayerGUI playerGUI;

    /// <summary>
    /// Set by StartInvulnerablilityTimer and cleared when invulnerabilityTimer finishes; while set,
    /// TakeDamage ignores non-negative damage.
    /// </summary>
    private bool isInvulnerable;
    private bool isDefeated;

    /// <summary>
    /// When true, FixedUpdate skips movement, the AI turn and propel calls do nothing and taunts
    /// are blocked.
    /// </summary>
    private bool lockControls;

    private VelocitySnapshot impactVelSnapshot;

    private IndependentTimer invulnerabilityTimer;
    private IndependentTimer challengeModeRespawnTimer;
    private IndependentTimer destroyWaitTimer;
    private IndependentTimer bumperTimer;

    private int score;
    /// <summary>
    /// Only a default: Start and Initialize both overwrite it with MatchOptions.GameLives.
    /// </summary>
    private int lives = 5;

    private float originalMaxSpeed;
    private float originalMaxAngularSpeed;

    /// <summary>
    /// Cleared by BumpPlayer and restored by bumperTimer 0.2 seconds later, so further bumps inside
    /// that window are dropped.
    /// </summary>
    private bool canBump;
    /// <summary>
    /// Cleared while the game is paused, through OnPause.
    /// </summary>
    private bool _CanTaunt = true;
    private TauntController tauntController;
    private PlayerColorController colorController;
    private PlayerCostumeController costumeController;
    private PlayerPhysicsController physicsController;
    private PlayerMoveController moveController;
    /// <summary>
    /// Started by SetControllerVibrate with the vibration length; when it finishes it calls
    /// StopControllerVibrate.
    /// </summary>
    private IndependentTimer _ControllerVibrateTimer;
    


    private PlayerDissolveController dissolveController;

    /// <summary>
    /// Filled once in Awake with the colliders on this object and its children.
    /// </summary>
    private List<Collider> playerColliders;


    #endregion

    #region PublicFieldAccessors
    public bool IsDefeated {
        get {return isDefeated;}
        set {isDefeated = value;}
    }
    public float MaxSpeed { get { return physicsController.MaxSpeed; } }
    public bool IsInvulnerable {
        get {return isInvulnerable;}
        set {isInvulnerable = value;}
    }
    public GameObject HeartSprite {
        get {return heartSprite;}
    }

    public Color TeamModeColorDifference
    {
        get {return teamModeColorDifference;}
    }
    public HeartTarget HeartTargetObject {
        get {return heartTarget;}
    }
    public int Score
    {
        get {return score;}
        set 
        {
            // Clamped to 0..250 before the GUI is told; for example, assigning 300 stores and
            // displays 250.
            score = Mathf.Clamp(value, 0, 250); 
            if (playerGUI != null)
                playerGUI.ScoreChanged(score);
        }
    }

    public bool IsFacingLeft
    {
        // True only when the yaw lies strictly between 179 and 181 degrees; any other yaw counts
        // as facing right.
        get { return transform.eulerAngles.y > 179 && transform.eulerAngles.y < 181; }
    }


    public bool LockControls
    {
        get { return lockControls; }
        set { lockControls = value;}
    }

    public GameObject HeartSection{
        get {return heartSection;}
    }
    
    public int PlayerNumber{
        get {return playerNumber;}
        set {playerNumber = value;}
    }
    
    public int Lives{
        get {return lives;}
        set {lives = value;}
    }
    public GameObject[] PlayerSections{
        get {return playerSections;}
    }
    
    public Color BodyColor{
        get {return playerColor.bodyColor;}
    }

    public PlayerPhysicsController PhysicsController { get { return physicsController; } }

    public ReadOnlyCollection<Collider> PlayerColliders
    {
        // Callers get a read-only view, so they cannot add or remove entries in the list.
        get { return playerColliders.AsReadOnly(); }
    }

    #endregion

    /// <summary>
    /// Uniform scale that Grow tweens to, while Shrink tweens back to scale one.
    /// </summary>
    public float GrowSize = 1.5f;

    #region MonoBehaviour

    private void Awake()
    {
        // Controllers are cached here rather than in Start, so other components' Start methods can
        // already call into them.
        dissolveController = GetComponent<PlayerDissolveController>();
        physicsController = GetComponent<PlayerPhysicsController>();
        moveController = GetComponent<PlayerMoveController>();
        FindPlayerColliders();
        // Makes the body kinematic after the first physics step; see DelayPlayerKinematic.
        StartCoroutine(DelayPlayerKinematic());
    }

    private void FindPlayerColliders()
    {
        playerColliders = new List<Collider>(GetComponentsInChildren<Collider>());
    }

    void Start() 
    {
        impactVelSnapshot.Init();

        // When the level has an AI node graph, this player's second child is registered as a scene
        // node for the PathFinder, which needs the player to have at least two children.
        if (SingletonBase<LevelManager>.Instance.CurrentLevel.AINodeParent != null)
        {
            PathFinder pf = SingletonBase<LevelManager>.Instance.CurrentLevel.AINodeParent.GetComponent<PathFinder>();
            pf.AddSceneAINode(transform.GetChild(1).gameObject);
        }

        lives = MatchOptions.GameLives;

        heartTarget = GetComponentInChildren<HeartTarget>();

        // Gives the heart target a back-reference to this player.
        if (heartTarget != null)
            heartTarget.SetPlayerParent(this);

        SetupTimers();

        tauntController = GetComponentInChildren<TauntController>();
    }

    private void SetupTimers()
    {
        // The invulnerability timer is only created if missing, while the bump and vibration
        // timers are added on every call.
        if (invulnerabilityTimer == null)
        {
            invulnerabilityTimer = gameObject.AddComponent<IndependentTimer>();
            invulnerabilityTimer.TimerFinished += new IndependentTimer.TimerEventHandler(InvulnerabilityTimer_Finished);
        }
        bumperTimer = gameObject.AddComponent<IndependentTimer>();
        bumperTimer.TimerFinished += new IndependentTimer.TimerEventHandler(BumperTimer_TimerFinished);
        // Starts true so the first bump is accepted.
        canBump = true;

        _ControllerVibrateTimer = gameObject.AddComponent<IndependentTimer>();
        _ControllerVibrateTimer.TimerFinished += delegate { StopControllerVibrate(); };
    }

    public void SetPlayerControlType(IPlayerControl targetControlType) 
    {
        controlType = targetControlType;
        // AI players are retagged "AIPlayer" and reported to PlayerManager; other control types
        // only replace controlType, which FixedUpdate and CheckForTaunt read.
        if (controlType.ControllerType == AssignedControlType.AI)
        {
            tag = "AIPlayer";
            PlayerManager.TogglePlayerAI(this);
        }
    }

    public Vector3 GetHeartShineLocation()
    {
        if (IsFacingLeft)
            return heartShineLocations[0].transform.position;

        return heartShineLocations[1].transform.position;
    }

    private void InvulnerabilityTimer_Finished() {
        isInvulnerable = false;
    }

    public void Initialize(PlayerColors playerColor, string layerToSet) {
        // Order matters: colors are set before costumes because SetCostumePiece does nothing while
        // playerColor is null.
        SetupLayers(layerToSet);
        lives = MatchOptions.GameLives;
        this.playerColor = playerColor;
        SetColors();
        InitCostumes();
    }

    public void InitializeCostumes(int playerIndex)
    {
        PlayerSettings playerSettings = PlayerSettingsContainer.GetPlayerSettings(playerIndex);
        // For computer players, the shared settings entry has its head costume replaced with the
        // AI costume; body then head are applied using the current body color.
        if (playerSettings._PlayerType == PlayerType.Computer)
        {
            playerSettings._HeadCostume = Costumes.GetAICostume();
        }
        SetCostumePiece(playerSettings._BodyCostume);
        SetCostumePiece(playerSettings._HeadCostume);
    }

    public void InitCostumes()
    {
        InitializeCostumes(playerNumber-1);
    }

    //used to set which layer all the player parts will be put into
    private void SetupLayers(string targetLayerName) {
        // While alive, only parts on a layer whose name contains "Player" or "Default" are moved,
        // and parts on other layers keep theirs. Once isDefeated is set, every part is moved,
        // which StartDefeat relies on for "DeadPlayer".
        int targetLayer = LayerMask.NameToLayer(targetLayerName);
        gameObject.layer = targetLayer;
        
        Transform[] parts = GetComponentsInChildren<Transform>();
        foreach(Transform part in parts) {
            if (isDefeated == false) {
                string layerName = LayerMask.LayerToName(part.gameObject.layer);
                if (layerName.Contains("Player") || layerName.Contains("Default"))
                {
                    part.gameObject.layer = targetLayer;
                }
            }
            else 
            {
                part.gameObject.layer = targetLayer;
            }
        }
    }
    //set the colors
    private void SetColors() {
        // Looked up on first use, because Awake does not cache this controller.
        if (colorController == null)
            colorController = GetComponent<PlayerColorController>();

        colorController.SetColor(playerColor);

        if (playerGUI != null)
            playerGUI.SetColor(playerColor);

        // The indicator is tinted only outside challenge mode.
        if (!SingletonBase<PlayerOptions>.Instance.IsInChallengeMode)
        {
            if (myIndicator != null)
            {
                PlayerIndicator indicator = myIndicator.GetComponent<PlayerIndicator>();
                if (indicator != null)
                    indicator.SetColor(playerColor.bodyColor);
            }
        }
    }
    public void SetForces(float torque, float propulsion) 
    {
        moveController.SetForces(torque, propulsion);
    }
    public void IncrementScore() {
        score++;
    }
    public void DecrementScore() {
        score--;
    }   
    
    /// <summary>
    /// Overload that always emits hit particles.
    /// </summary>
    public void HeartHit(Vector3 _worldPosition, int _damage) 
    {
        HeartHit(_worldPosition, _damage, true);
    }

    public void HeartHit(Vector3 _worldPosition, int _damage, bool _useParticles) 
    {
        // A damage of -1 means all remaining lives; for example, with 3 lives it becomes 3, lives
        // drop to 0 and the player is defeated.
        if (_damage == -1)
            _damage = lives;

        // Zero or other negative damage changes no lives. Lives can go below zero: 1 life hit for
        // 2 leaves -1.
        if (lives > 0 && _damage > 0)
        {
            if (playerGUI != null) 
                playerGUI.RemoveLifePoint(_damage);
            lives -= _damage;
        }

        if (_useParticles)
            EmitHitParticles(_worldPosition); 

        // Defeat needs positive damage, so a zero-damage hit never defeats even at zero lives.
        if (lives <= 0 && _damage > 0)
        {
            PlayerDefeated();
        }
    }

    public void EmitHitParticles(Vector3 position)
    {
        // The clone gets a self-destruct component and is parented to the current level, so it is
        // cleaned up with or by the level rather than the player.
        ParticleSystem particles = Instantiate(hitParticles, position, Quaternion.identity) as ParticleSystem;
        particles.gameObject.AddComponent<AutoDestructParticleSystem>();
        particles.transform.parent = SingletonBase<LevelManager>.Instance.CurrentLevel.transform;
        particles.transform.position = position;
        // Emits 33 particles from the clone, plus separate impact particles from EffectController.
        particles.Emit(33);

        SingletonBase<EffectController>.Instance.SpawnImpactParticles(position);
    }
    

    public void SpawnPointObject(Player attackerPlayer)
    {        
        Color attackerPlayerColor = attackerPlayer.BodyColor;
            
        // Offset half a unit toward the camera on z and tinted with the attacker's body color.
        GameObject go = Instantiate(PlusOnePointObject, HeartSection.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity) as GameObject;
        go.GetComponent<tk2dSprite>().color = attackerPlayerColor;
    }

    public void StartInvulnerablilityTimer()
    {
        invulnerabilityTimer.StartTimer(playerInvulnerabilityLength);
        isInvulnerable = true;
    }

    /// <summary>
    /// Skipped when invulnerable, unless the damage is negative, so the -1 all-lives hit bypasses
    /// invulnerability. Also skipped in local play when fewer than two players are active.
    /// </summary>
    public void TakeDamage(Vector3 _worldPosition, int _damage, bool showDamageParticles) 
    {
        if ((isInvulnerable && _damage >= 0) 
            || (SingletonBase<PlayerOptions>.Instance.IsInLocalPlay && PlayerManager.ActivePlayers.Count < 2))
        {
            return;
        }
            
        // Invulnerability starts before lives change, so a second hit in the same window is
        // rejected.
        StartInvulnerablilityTimer();
        HeartHit(_worldPosition, _damage, showDamageParticles);
        // In challenge mode, running out of lives also starts PlayerManager's respawn countdown.
        if(lives <= 0 && SingletonBase<PlayerOptions>.Instance.IsInChallengeMode) {
            PlayerManager.StartRespawnTimer(challengeModeRespawnTime);
        }
    }
    
    //when the player has been defeated, hide the GUI, notify listeners and start the defeat sequence.
    private void PlayerDefeated() {
        if(playerGUI != null)
        {
            playerGUI.Reset();
            playerGUI.Hide();
        }
        if(PlayerDefeatedEvent != null)
            PlayerDefeatedEvent(this);

        CameraController.RemovePlayer(this);

        // Set before StartDefeat so SetupLayers moves every part to "DeadPlayer", not only the
        // Player/Default ones.
        isDefeated = true;
        StartDefeat();
    }

    private void StartDefeat()
    {
        // Dissolves, switches to the dead layer and plays the death cry. It then destroys the
        // joints so the sections come apart, and knocks them away from the heart with force 5.
        dissolveController.StartDissolve();
        SetupLayers("DeadPlayer");
        SingletonBase<SFXManager>.Instance.PlayDeathCry();
        DestroyCharacterJoints();
        Knockback(5);
    }

    private void DestroyCharacterJoints()
    {
        CharacterJoint[] joints = GetComponentsInChildren<CharacterJoint>();
        foreach (CharacterJoint joint in joints)
        {
            Destroy(joint);
        }
    }

    private void BumperTimer_TimerFinished()
    {
        canBump = true;
    }

    private Vector3 GetExplosionDirection(Vector3 rigidBodyPosition, float pushAmount) 
    {
        // Unit direction from the heart to the given position, scaled; for example, a body 2 units
        // right of the heart with push 5 gives (5, 0, 0).
        Vector3 forceDir = rigidBodyPosition - heartSprite.transform.position;
        forceDir.Normalize();
        return forceDir * pushAmount;
    }

    public void Knockback(float pushAmount) 
    {
        // Pushes away from the heart sprite's position.
        physicsController.Knockback(heartSprite.transform.position, pushAmount);
    }

    public void BumpPlayer(Vector3 amount)
    {
        // Accepts at most one impulse every 0.2 seconds; calls inside the cooldown are discarded,
        // not queued.
        if (canBump)
        {
            AddImpulseToAllRigidbodies(amount);
            canBump = false;
            bumperTimer.StartTimer(0.2f);
        }
    }

    void FixedUpdate () 
    {
        // Dampening runs every physics step even while controls are locked.
        DampenSpeed();
        if (moveController != null && !lockControls)
            moveController.UpdateController(controlType);
    }

    private void Update()
    {
        CheckForTaunt();
    }

    public void Grow()
    {
        // Stopping first cancels any running scale tween, so Grow and Shrink never fight over the
        // scale; each takes 3.5 seconds.
        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * GrowSize, "time", 3.5f, "onupdate", "SizeUpdate", "onupdatetetarget", gameObject));
    }

    public void Shrink()
    {
        // Same cancel-then-tween as Grow, back to unit scale.
        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 3.5f, "onupdate", "SizeUpdate", "onupdatetarget", gameObject));
    }

    private void CheckForTaunt()
    {
        // Taunts need unlocked controls, a control type reporting a taunt, a TauntController child
        // and no pause.
        if (!lockControls && controlType != null && controlType.CheckTaunt() && tauntController != null && _CanTaunt)
        {
                tauntController.Taunt();
        }
    }

    private void DampenSpeed()
    {
        physicsController.DampenSpeed();
    }

    //used by AI to make them kuri un vophana!
    public void AITurnLeft() 
    {
        // Positive direction for turning left, negative for right.
        if (moveController != null && !lockControls)
            moveController.TurnHead(1);
    }
    //used by AI to make them kuri unta wana!
    public void AITurnRight() 
    {
        if (moveController != null && !lockControls)
            moveController.TurnHead(-1);
    }
    //same
    public void AIPropel() 
    {
        if (moveController != null && !lockControls)
            moveController.Propel(1);
    }
    #endregion

    #region MiscFunctions



    public void RegisterGUI(PlayerGUI playerGUI) {
        this.playerGUI = playerGUI;
        // The GUI starts at the match's life count, not the current lives.
        if (playerGUI != null)
            playerGUI.InitiateGUI(MatchOptions.GameLives);
    }

	public Vector3 GetPlayerPosition() {
		Vector3 sumOfPositions = Vector3.zero;

		foreach(GameObject playerSection in PlayerSections) 
        {
			sumOfPositions += playerSection.transform.position;
		}

		// Plain average of section positions; for example, sections at x 0, 2, 4 and 6 give x 3.
		return sumOfPositions / PlayerSections.Length;
	}

    public GhostFrameData GetReplayFrameData()
    {
        // Captures world positions of the first four sections and world Euler rotations of each
        // section's first child.
        return new GhostFrameData()
        {
            piece1Pos = playerSections[0].transform.position,
            piece2Pos = playerSections[1].transform.position,
            piece3Pos = playerSections[2].transform.position,
            piece4Pos = playerSections[3].transform.position,

            piece1Rotation = playerSections[0].transform.GetChild(0).transform.rotation.eulerAngles,
            piece2Rotation = playerSections[1].transform.GetChild(0).transform.rotation.eulerAngles,
            piece3Rotation = playerSections[2].transform.GetChild(0).transform.rotation.eulerAngles,
            piece4Rotation = playerSections[3].transform.GetChild(0).transform.rotation.eulerAngles
        };
    }

    public void SetAllRigidbodyLinearVelocities(Vector3 velocity)
    {
        physicsController.SetAllRigidbodyLinearVelocities(velocity);
    }

    public void AddImpulseToHead(Vector3 impulse)
    {
        physicsController.AddImpulseToHead(impulse);
    }

    public void AddImpulseToAllRigidbodies(Vector3 impulse)
    {
        physicsController.AddImpulseToAllRigidbodies(impulse);
    }

    public void AddForceToAllRigidbodies(Vector3 force)
    {
        physicsController.AddForceToAllRigidbodies(force);
    }

    public void DampenRigidBodies(float angularAmount, float velocityAmount)
    {
        physicsController.DampenRigidBodies(angularAmount, velocityAmount);
    }

    public Vector3 GetAverageVelocity()
    {
        return physicsController.GetAverageVelocity();
    }

    public void ToggleKinematic(bool setKinematic)
    {
        // Tolerates being called before Awake has cached the physics controller.
        if (physicsController == null)
            return;
        physicsController.ToggleKinematic(setKinematic);
    }

    private IEnumerator DelayPlayerKinematic() 
    {
        // Waits one physics step before going kinematic.
        yield return new WaitForFixedUpdate();
        ToggleKinematic(true);
    }

    public void ChangeColor(PlayerColors targetColor)
    {
        playerColor = targetColor;
        SetColors();
    }

    public void SetCostumePiece(CostumeData data) 
    {
        // Looked up on first use, because Awake does not cache this controller.
        if (costumeController == null)
            costumeController = GetComponent<PlayerCostumeController>();

        // Without a color, the piece is not applied at all.
        if(playerColor != null)
            costumeController.SetCostumePiece(data, playerColor.bodyColor);
    }

    public void OnPause(bool isPaused)
    {
        // Pausing disables taunts and forwards the pause to an AIPlayer only if one is present and
        // enabled.
        _CanTaunt = !isPaused;
        AIPlayer aiPlayer = GetComponent<AIPlayer>();
        if (aiPlayer != null && aiPlayer.enabled)
            aiPlayer.OnPause(isPaused);
    }

    public void ReducePropulsionVelocity()
    {
        moveController.ReducePropulsionVelocity();
    }

    public void RestorePropulsionVelocity()
    {
        moveController.RestorePropulsionVelocity();
    }

    public void SetControllerVibrate(float leftMotor, float rightMotor, float length)
    {
        // Only control types that implement IControllerVibrate vibrate; others ignore both calls.
        IControllerVibrate controlSurface = controlType as IControllerVibrate;
        if (controlSurface != null)
        {
            // The timer calls StopControllerVibrate after length seconds.
            _ControllerVibrateTimer.StartTimer(length);
            controlSurface.Vibrate(leftMotor, rightMotor);
        }
    }

    public void StopControllerVibrate()
    {
        IControllerVibrate controlSurface = controlType as IControllerVibrate;
        if (controlSurface != null)
        {
            controlSurface.StopVibrate();
        }
    }
    #endregion
}
