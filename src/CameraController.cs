using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// Frames every entry in targets plus the level's points of interest each frame, clamps the view to
/// the level's camera boundary, and lets the highest-priority trigger zone override position or
/// zoom.
/// </summary>
public class CameraController : SingletonBase<CameraController>
{
	[SerializeField]
	private ZoomInfo currentZoomInfo;				// zoom info for the current level

	public Transform UICameraAnchor;
	
	[SerializeField]
	private Vector3 defaultCameraShakeAmt;
	
	[SerializeField]
	private float zoomSpeed = 10;
	
	[SerializeField]
	private float cameraMoveSpeed = 4;
	[SerializeField]
	private float cameraMoveMinSpeed = 2;
	[SerializeField]
	private float cameraMoveMaxSpeed = 12;
	
	[SerializeField]
	private float uiShakeTime = 1;
	
	[SerializeField]
	private float zoomPaddingX = 5;
	[SerializeField]
	private float zoomPaddingY = 5;
	
	private bool isShaking;
	
	private Vector3 currentPosition;
	public GameObject shakeTarget;
	private Vector3 originalPosition;

	/// <summary>
	/// Box starts inverted (left/top at MaxValue, right/bottom at MinValue) so the first point sets
	/// every edge.
	/// </summary>
	private float playerBoxLeft = float.MaxValue;
	private float playerBoxTop = float.MaxValue;
	private float playerBoxRight = float.MinValue;
	private float playerBoxBottom = float.MinValue;

	/// <summary>
	/// Static, so the list outlives scene instances; Reset() is the only thing that empties it.
	/// </summary>
	static List<GameObject> targets = new List<GameObject>();			// targets can be anything (i.e. player, ufo player, etc.)
	
	private Vector2 cameraPosition;		// the target position for the camera
	private float currentZoomLevel;
	private tk2dCamera tkCamera;

	public float CurrentZoomLevel
	{
		get{ return currentZoomLevel; }
		set{
			currentZoomLevel = value;
			if ( camera != null )
			{
				camera.orthographicSize = currentZoomLevel;
			}
		}
	}
	
	public Vector2 CameraPosition
	{
		get{	return cameraPosition;		}
		set{
			cameraPosition = value;

			if ( camera != null )
			{
				camera.transform.position = new Vector3( cameraPosition.x, cameraPosition.y, camera.transform.position.z );
			}
		}
	}

	public ZoomInfo CurrentZoomInfo
	{
		get{ return currentZoomInfo; 	}
		set{ currentZoomInfo = value; }
	}

	void Awake()
	{
		// Keeps the first instance if one is already registered.
		if ( SingletonBase<CameraController>.instance == null ) {
			SingletonBase<CameraController>.instance = this;
		}

		// Created here rather than in Start because trigger callbacks from zones can arrive before
		// Start runs.
		inCameraZones = new List<CameraZone>();
	}
	
	void Start ()
	{
		// Re-registered on every reset in CRSceneReset, so registration appears to last for one
		// reset only.
		SingletonBase<WorldManager>.Instance.AddResetObject( gameObject );

		tkCamera = Camera.main.GetComponent<tk2dCamera>();
		
		if ( tkCamera == null )
		{
			Debug.LogError( "Missing tk2D Camera" );
		}
	}
	
	// playerToAdd can be any Player class (i.e. HeartShip, UFOPlayer, etc.)
	public static void AddPlayer( Player playerToAdd )
	{
		GameObject target = GetHeartTarget( playerToAdd );
		targets.Add( target );
	}
	
	public static void AddUFOPlayer( GameObject ufoPlayer )
	{
		targets.Add( ufoPlayer );
	}
	
	// playerToRemove can be any Player class (i.e. HeartShip, UFOPlayer, etc.)
	public static void RemovePlayer( Player playerToRemove )
	{
		GameObject target = GetHeartTarget( playerToRemove );
		targets.Remove( target );
	}
	
	public static void Reset()
	{
		targets.Clear();
	}

	/// <summary>
	/// Throws if the player has no Heart child; the Heart, not the player root, is what is added to
	/// and removed from targets.
	/// </summary>
	private static GameObject GetHeartTarget( Player player )
	{
		Heart targetHeart = player.GetComponentInChildren<Heart>();
		return targetHeart.gameObject;
	}

	private Vector3 cameraBottomLeftWorldPosition;
	private Vector3 cameraTopRightWorldPosition;

	void Update()
	{
		// Viewport corners are sampled before this frame's zoom and move, so the clamp below uses
		// last frame's view size.
		cameraBottomLeftWorldPosition = camera.ViewportToWorldPoint(Vector3.zero);
		cameraTopRightWorldPosition = camera.ViewportToWorldPoint(Vector3.one);

		// With no targets the camera neither moves nor zooms.
		if ( targets != null && targets.Count > 0 )
		{
			CalculateZoom();
			CalculatePosition();
		}
	}
	
	Vector3 GetCameraPosZone( bool _immediate )
	{
		CameraZone priorityCamZone = GetPriorityCameraZone();
		
		if ( ( priorityCamZone != null ) && ( priorityCamZone.lockCameraPosition == true ) )
		{
			if ( _immediate )
			{
				return priorityCamZone.targetPosition.position;
			}
			
			// Assumes at least one active player whenever a locking zone is entered; an empty list
			// throws here.
			Player player = PlayerManager.ActivePlayers[0];
			
			//get our velocity
			float velocity = Mathf.Max( player.GetAverageVelocity().magnitude, lastSpeedWhenEnteredZone );
			
			//lerp our speed
			float posLerp = MathE.Map( velocity, 0, player.MaxSpeed, cameraMoveMinSpeed, cameraMoveMaxSpeed );
			return Vector3.Lerp( transform.position, priorityCamZone.targetPosition.position,  posLerp * Time.deltaTime );
		}
		else
		{
			return GetCameraPosDefault( _immediate );
		}
	}

	/// <summary>
	/// Despite the name, "top" holds the smallest y and "bottom" the largest; the midpoint and the
	/// absolute height below do not depend on which is which.
	/// </summary>
	public void CalculateBoxValues()
	{
		// find out the upper, left, right, and bottom of the player positions
		// store those in the corresponding member positions
		playerBoxLeft = float.MaxValue;
		playerBoxTop = float.MaxValue;
		playerBoxRight = float.MinValue;
		playerBoxBottom = float.MinValue;

		// calculate box values based on player locations
		foreach ( Player curPlayer in PlayerManager.ActivePlayers )
		{
			Vector3 position2D = curPlayer.GetPlayerPosition();
	
			CalculateBoxPositions( position2D );
		}

		// The UFO player is only framed in UFO matches outside challenge mode.
		if ( !SingletonBase<PlayerOptions>.Instance.IsInChallengeMode &&
		     MatchTypeController.IsCurrentMatchType( MatchType.UFO ) && 
		     PlayerManager.UFOPlayer != null 
		   )
		{
			CalculateBoxPositions ( PlayerManager.UFOPlayer.GetPosition() );
		}
		
		// calculate box position using level's points of interest
		foreach ( GameObject interestPoint in SingletonBase<LevelManager>.Instance.CurrentLevel.PointsOfInterest )
		{
			Vector3 position2D = interestPoint.transform.position;
			CalculateBoxPositions( position2D );
		}	
	}

	void CalculateBoxPositions( Vector3 position2D )
	{
		// bounding box calculations
		if ( position2D.x < playerBoxLeft )
		{
			playerBoxLeft = position2D.x;
		}
		if ( position2D.x > playerBoxRight )
		{
			playerBoxRight = position2D.x;
		}
		if ( position2D.y < playerBoxTop )
		{
			playerBoxTop = position2D.y;
		}
		if ( position2D.y > playerBoxBottom )
		{
			playerBoxBottom = position2D.y;
		}
	}
	
	private Vector3 GetCameraPosDefault( bool _immediate )
	{
		CalculateBoxValues();

		float cameraSpeed = cameraMoveSpeed;	
		// Midpoint of the box, e.g. x from -4 to 10 gives 3.
		Vector3 calcedPosition = new Vector3( (playerBoxLeft + playerBoxRight) / 2.0f, (playerBoxBottom + playerBoxTop) / 2.0f, transform.position.z );

		// clamp position to level stuff
		Level boundaryLevel = null;

		// In challenge mode clamping is skipped unless the level has a left boundary marker; the
		// other three markers are then assumed present.
		if ( SingletonBase<PlayerOptions>.Instance.IsInChallengeMode )
		{
			if ( ChallengeLevelManager.CurrentLevel != null &&
			     ChallengeLevelManager.CurrentLevel.cameraBoundary.PositionLeft != null )
			{
				boundaryLevel = ChallengeLevelManager.CurrentLevel;
			}
		}
		else
		{
			boundaryLevel = SingletonBase<LevelManager>.Instance.CurrentLevel;
		}

		if ( boundaryLevel != null )
		{
			// calculate min and max positions
			float minPositionX = boundaryLevel.cameraBoundary.PositionLeft.position.x;
			float maxPositionX = boundaryLevel.cameraBoundary.PositionRight.position.x;
			float maxPositionY = boundaryLevel.cameraBoundary.PositionTop.position.y;
			float minPositionY = boundaryLevel.cameraBoundary.PositionBottom.position.y;

			// calculate half of world camera dimensions
			float cameraHalfUnitsX = Mathf.Abs( ( cameraBottomLeftWorldPosition.x - cameraTopRightWorldPosition.x ) / 2.0f );
			float cameraHalfUnitsY = Mathf.Abs( ( cameraBottomLeftWorldPosition.y - cameraTopRightWorldPosition.y ) / 2.0f );

			// clamping
			bool yTopCheck = false;
			bool yBottomCheck = false;
			bool xLeftCheck = false;
			bool xRightCheck = false;

			// clamp to bottom 
			if ( ( calcedPosition.y - cameraHalfUnitsY ) < minPositionY )
			{
				yBottomCheck = true;
				calcedPosition = new Vector3( calcedPosition.x, minPositionY + cameraHalfUnitsY, calcedPosition.z );
			}

			// clamp to top
			if ( ( calcedPosition.y + cameraHalfUnitsY ) > maxPositionY )
			{
				yTopCheck = true;
				calcedPosition = new Vector3( calcedPosition.x, maxPositionY - cameraHalfUnitsY, calcedPosition.z );

				// if this clamp went past the bottom bound, the view spans both bounds
				if ( ( calcedPosition.y - cameraHalfUnitsY ) < minPositionY )
				{
					yBottomCheck = true;
				}
			}

			// clamp to left
			if ( ( calcedPosition.x - cameraHalfUnitsX ) < minPositionX )
			{
				xLeftCheck = true;
				calcedPosition = new Vector3( minPositionX + cameraHalfUnitsX, calcedPosition.y, calcedPosition.z );
			}

			// clamp to right
			if ( ( calcedPosition.x + cameraHalfUnitsX ) > maxPositionX )
			{
				xRightCheck = true;
				calcedPosition = new Vector3( maxPositionX - cameraHalfUnitsX, calcedPosition.y, calcedPosition.z );

				// if this clamp went past the left bound, the view spans both bounds
				if ( ( calcedPosition.x - cameraHalfUnitsX ) < minPositionX )
				{
					xLeftCheck = true;
				}
			}


			// if we're at the top and bottom of the map
			if ( yTopCheck && yBottomCheck )
			{
				// use the middle height
				calcedPosition = new Vector3( calcedPosition.x, (maxPositionY + minPositionY) / 2.0f, calcedPosition.z );
			}
			// if we're at the left and the right of the map
			if ( xLeftCheck && xRightCheck )
			{
				// use the middle width
				calcedPosition = new Vector3( ( maxPositionX + minPositionX ) / 2.0f, calcedPosition.y, calcedPosition.z );
			}
		
		}

		if ( _immediate )
		{
			return new Vector3( calcedPosition.x, calcedPosition.y, transform.position.z);
		}
		
		//lerp to the default position
		Vector3 pos = iTween.Vector3Update( transform.position, calcedPosition, cameraSpeed );
		return new Vector3(pos.x, pos.y, transform.position.z);
	}
	
	void CalculatePosition( bool _immediate = false )
	{
		if ( inCameraZones.Count > 0 )
		{
			transform.position = GetCameraPosZone( _immediate );
		}
		else
		{
			transform.position = GetCameraPosDefault( _immediate );
		}
	}
	
	//send in max size if you want to force the zoom
	public float GetZoomDefault( float inMaxX = -1, float inMaxY = -1 )
	{
		tk2dCamera tkCam = Camera.main.GetComponent<tk2dCamera>();
		Vector2 realResolution = tkCam.NativeResolution;
		
		float aspect = realResolution.x / realResolution.y;
		float pixPerMeter = tkCam.CameraSettings.orthographicPixelsPerMeter;
		
		float maxX = inMaxX;
		float maxY = inMaxY;
		//use the player box plus padding when no size is forced
		if ( inMaxX < 0 )
		{
			maxX = Mathf.Abs( playerBoxRight - playerBoxLeft ) + zoomPaddingX;
		}
		if ( inMaxY < 0 )
		{
			maxY = Mathf.Abs( playerBoxTop - playerBoxBottom ) + zoomPaddingY;
		}

		// maxY of zero (a zero-height box with zero padding) gives an infinite aspect, so width
		// becomes the constraint.
		float levelAspect = maxX / maxY;
		
		float minZoomValue = currentZoomInfo.MinZoomLevel;
		// Compares the framed area's aspect with the screen's to decide which axis limits the
		// zoom; e.g. 1920 px at 100 px per metre over a 12 m wide area gives 1.6.
		if ( levelAspect > aspect )
		{
			//width is the constrain
			minZoomValue = realResolution.x / pixPerMeter / maxX;
		}
		else
		{
			//height is the constrain
			minZoomValue = realResolution.y / pixPerMeter / maxY;
		}
		
		// clamp zoom level
		float zoomLevelClamped = Mathf.Clamp( minZoomValue, currentZoomInfo.MinZoomLevel, currentZoomInfo.MaxZoomLevel );
		return zoomLevelClamped;
		
	}
	
	private CameraZone GetPriorityCameraZone()
	{
		CameraZone priorityZone = null;
		
		foreach ( CameraZone zone in inCameraZones )
		{
			// Ties keep the zone added first.
			if ( ( priorityZone == null ) ||
			     ( zone.priority > priorityZone.priority ) )
			{
				priorityZone = zone;
			}
		}
		
		return priorityZone;
	}
	
	float GetZoomCameraZone()
	{
		CameraZone cameraZone = GetPriorityCameraZone();
		return cameraZone.zoomAmount;
	}
	
	void CalculateZoom( bool immediate = false )
	{
		float theZoom = 0;
		
		// A box-sized zone writes its computed zoom back into zoomAmount, overwriting the
		// inspector value.
		if ( inCameraZones.Count > 0 )
		{
			if ( GetPriorityCameraZone().zoomToBoxSize )
			{
				theZoom = GetZoomCameraZoneBox();
				GetPriorityCameraZone().zoomAmount = theZoom;
			}
			else
			{
				theZoom = GetZoomCameraZone();
			}
			
		}
		else
		{
			theZoom = GetZoomDefault();
		}
	
		if ( immediate )
		{
			tkCamera.ZoomFactor = theZoom;
		}
		else
		{
			tkCamera.ZoomFactor = Mathf.Lerp( tkCamera.ZoomFactor, theZoom, zoomSpeed * Time.deltaTime );
		}
	}
	
	float GetZoomCameraZoneBox()
	{
		return GetZoomCameraZoneBox( GetPriorityCameraZone() );
		
	}
	public float GetZoomCameraZoneBox( CameraZone inZone )
	{
		// Uses the collider's local size, so zone scaling is not taken into account.
		BoxCollider boxCollider = inZone.GetComponent<BoxCollider>();
		return GetZoomDefault( boxCollider.size.x, boxCollider.size.y);
	}
	
	
	
	//test for tweening from the shake
	public void ShakeSmall()
	{
		float shakeTime = 0.4f;
		// Ignored while another shake is running; isShaking clears only in OnShakeComplete or a
		// scene reset.
		if ( !isShaking && GameOptions.AllowCameraShake == true )
		{
			isShaking = true;
			iTween.ShakePosition(shakeTarget, iTween.Hash("amount", new Vector3(50f,50f,50f).normalized, "time", shakeTime));
			iTween.ShakeRotation(gameObject, iTween.Hash("amount", new Vector3(0f,0f,1), "time", shakeTime, "ignoretimescale", true, "oncomplete", "OnShakeComplete"));
		}
	}
	
	public void Shake( float _shakeTime )
	{
		Shake( _shakeTime, defaultCameraShakeAmt, 0f, null );
	}
	
	public void Shake( float _shakeTime, Vector3 _shakeAmount, float _shakeDelay, GameObject _startCallbackObject )
	{
		Hashtable param = iTween.Hash(	"time"				, _shakeTime, 
										"delay"				, _shakeDelay, 
										"ignoretimescale"	, true, 
										"oncomplete"		, "OnShakeComplete", 
										"onstart"			, "OnStart"	);

		// prevent call to OnShakeComplete from being processed if we're already trying to shake
		if ( !isShaking )
		{
			isShaking = true;
	
			if ( _startCallbackObject != null )
			{
				param.Add("onstarttarget"	, _startCallbackObject );
			}

			// only actually shake if we're allowing this in game options
			if ( GameOptions.AllowCameraShake == true )
			{
				param.Add( "amount", _shakeAmount );
				iTween.ShakeRotation( gameObject, param );
			}
			// this got its own else in case we switch this back to not shaking and it needs to wait for OnShakeComplete message
			else
			{
				// A dummy value tween of the same time and delay stands in for the shake so
				// "oncomplete" and "onstart" still fire.
				param.Add( "to", 0.0f );
				param.Add( "from", 2.0f );
				param.Add( "onupdate", "FakeFunctionForShakeHash" );
				iTween.ValueTo( gameObject, param );
			}
		}
		

	}
	
	// this exists because iTween gets angry without the update.  if we're not going to shake the camera,
	// we snub the update function by calling this empty function
	void FakeFunctionForShakeHash(float fakeFloat) {}
	
	public void ShakeUI()
	{
		// Rotation is zeroed and old tweens stopped first so overlapping UI shakes don't
		// accumulate an offset.
		UICameraAnchor.transform.rotation = Quaternion.identity;
		iTween.Stop( UICameraAnchor.gameObject );
		//tween stuff
		iTween.ShakeRotation(UICameraAnchor.gameObject, iTween.Hash("amount", new Vector3(0.3f,0.5f,0.7f) * 1.5f, "time", uiShakeTime));
		iTween.ShakePosition(UICameraAnchor.gameObject, iTween.Hash("amount", new Vector3(0.02f,0.02f,0.02f), "time", uiShakeTime));
	}
	
	public void OnShakeComplete()
	{
		isShaking = false;
	}

	void SceneReset()
	{
		StartCoroutine( CRSceneReset() );
	}
	
	IEnumerator CRSceneReset()
	{
		// Waits to the end of the frame so the stop and re-registration run after the rest of the
		// reset in that frame.
		yield return new WaitForEndOfFrame();

		isShaking = false;
		iTween.Stop( gameObject );
		SingletonBase<WorldManager>.Instance.AddResetObject( gameObject );
	}
	
	private List<CameraZone> inCameraZones;
	
	public void SetCameraZone( CameraZone _cameraZone )
	{
		if ( !inCameraZones.Contains( _cameraZone ) )
		{
			inCameraZones.Add( _cameraZone );

			// Speed is recorded only when the new zone becomes, or ties, the top priority, and
			// only in challenge mode.
			if ( inCameraZones.Count == 1 || _cameraZone.priority >= GetPriorityCameraZone().priority )
			{
				// don't record velocity if no players - happens when testing game from minigame level
				if ( PlayerManager.ActivePlayers.Count > 0 && SingletonBase<PlayerOptions>.Instance.IsInChallengeMode )
				{
					lastSpeedWhenEnteredZone = PlayerManager.ActivePlayers[0].GetAverageVelocity().magnitude;
				}
			}
		}
	}
	
	/// <summary>
	/// Floor for the locked-zone follow speed, so the camera keeps moving at entry speed even if
	/// the player slows.
	/// </summary>
	private float lastSpeedWhenEnteredZone;
	
	public void UnsetCameraZone( CameraZone _cameraZone )
	{
		inCameraZones.Remove( _cameraZone );
	}
	
	public void ClearAllCameraZones()
	{
		inCameraZones.Clear();
	}

	// snap to center bewteen players. Can be used for instances like intro cutscene
	public void SnapToDestination()
	{
		CalculatePosition( true );
		CalculateZoom( true );
	}

}
