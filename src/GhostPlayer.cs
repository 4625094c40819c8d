using System.Collections.Generic;
using UnityEngine;

public class GhostPlayer : MonoBehaviour
{
	#region Public Fields (8) 

    // The types of narwhal blocks
	public GameObject NarwhalPiece1;
	public GameObject NarwhalPiece2;
	public GameObject NarwhalPiece3;
	public GameObject NarwhalPiece4;
	public List<GhostFrameData> GhostReplayData;
	public int GhostReplayIndex;
    
    // the replayed narwhal's score/username label
    public GameObject LabelContainer; 
    public WorldSpaceLabel GhostLabelPrefab;

	#endregion Public Fields 

	#region Fields (3) 

	private GhostType ghostType;

	[HideInInspector]
    public ulong steamID;
	private WorldSpaceLabel worldSpaceLabel;

	#endregion Fields 

	#region Properties (1) 

	public GhostType GhostType
	{
		get { return ghostType; }
		set { ghostType = value; }
	}

	#endregion Properties 

	#region Methods (6) 

	// Private Methods (5) 

    /* Initializes the score/username label */
	private void Start()
	{
        // The label is parented to LabelContainer rather than the ghost, so OnDestroy must destroy
        // it separately.
        worldSpaceLabel = Instantiate(GhostLabelPrefab, transform.position, Quaternion.identity) as WorldSpaceLabel;
        worldSpaceLabel.transform.parent = LabelContainer.transform;
        worldSpaceLabel.transform.localScale = Vector3.one;
		worldSpaceLabel.GetComponent<SteamUsernameLabel>().SetID(steamID);
	}
    
    /* Calcualtes the average position of all four narwhal blocks */
    private Vector3 AveragePosition()
    {
        Vector3 avgPos = NarwhalPiece1.transform.position;
        avgPos += NarwhalPiece2.transform.position;
        avgPos += NarwhalPiece3.transform.position;
        avgPos += NarwhalPiece4.transform.position;
        avgPos = avgPos / 4;
        return avgPos;
    }

	/* Checks if a replay has finished or not */
	public bool IsPlaybackComplete()
	{
		// True once fewer than two frames lie ahead, since interpolation needs a frame at and
		// after the index.
		if (GhostReplayIndex >= GhostReplayData.Count - 2) //Subtract 2 so that we can interpolate between the last two frames
			return true;
		else
			return false;
	}

	private void Awake()
	{
        GhostReplayData = new List<GhostFrameData>();
	}

	private void OnDestroy()
	{
        if (worldSpaceLabel != null)
		    Destroy(worldSpaceLabel.gameObject);
	}

	private void Update()
	{
        // Tracks the average of the four pieces, e.g. pieces at x 0, 2, 4 and 6 put the label at x
        // 3.
        worldSpaceLabel.SetWorldPosition(this.AveragePosition());
	}
	#endregion Methods 

	#region Public Methods (2) 

    /* Sets the positions and rotations of the narwhal blocks - method used in the interpolation method*/
	public void SetPieces(GhostFrameData _frameData) {
		NarwhalPiece1.transform.position = _frameData.piece1Pos;
		NarwhalPiece2.transform.position = _frameData.piece2Pos;
		NarwhalPiece3.transform.position = _frameData.piece3Pos;
		NarwhalPiece4.transform.position = _frameData.piece4Pos;
		NarwhalPiece1.transform.rotation = Quaternion.Euler(_frameData.piece1Rotation);
		NarwhalPiece2.transform.rotation = Quaternion.Euler(_frameData.piece2Rotation);
		NarwhalPiece3.transform.rotation = Quaternion.Euler(_frameData.piece3Rotation);
		NarwhalPiece4.transform.rotation = Quaternion.Euler(_frameData.piece4Rotation);
	}

    /* This method updates each of the narwhal replay blocks position by using the rpelay data - smoothing the movments via linear
     * interpolations.*/
	public void UpdatePosition(GameTimer gameTimer)
	{
		// Time excludes penalties, so the ghost follows the recorded timeline without them.
		float time = gameTimer.GetTimeInSecondsMinusPenalties();

		if (time < 0)
			return; //Don't update narwhals until the round is ready to go

		//Sanity checks on the indexes
		if (GhostReplayIndex > GhostReplayData.Count - 2)
			GhostReplayIndex = GhostReplayData.Count - 2;

		if (GhostReplayIndex < 0)
			GhostReplayIndex = 0;

		// Advances to the last frame whose successor is not earlier than the current time; checked
		// against the count, a one-frame list would read index 1.
		while (GhostReplayIndex <= GhostReplayData.Count - 2 && GhostReplayData[GhostReplayIndex + 1].time < time)
			GhostReplayIndex++;

        // With fewer than two frames there is nothing to interpolate, so nothing is drawn.
        if (GhostReplayData.Count < 2)
            return;

		//Sanity checks on the indexes
		if (GhostReplayIndex > GhostReplayData.Count - 2)
			GhostReplayIndex = GhostReplayData.Count - 2;
		
		if (GhostReplayIndex < 0)
			GhostReplayIndex = 0;
		
		GhostFrameData newFrame = new GhostFrameData();
		
		newFrame.time = time;
		
		//Interpolate between the last piece data and the next piece data
		
		//Time variables
		float firstTime, secondTime;
		
		firstTime = GhostReplayData[GhostReplayIndex].time;
		secondTime = GhostReplayData[GhostReplayIndex + 1].time;
		
		float diff = secondTime - firstTime;
		// Fraction between the two frames, e.g. time 1.25 between 1.0 and 1.5 gives 0.5. Equal
		// frame times divide by zero; past the last frame the value exceeds 1 and Lerp clamps it
		// to 1.
		float interpolateAmount = (time - firstTime) / diff;
		
		//Piece 1
		Vector3 p1Pos, p2Pos, p3Pos, p4Pos, p1Eulers, p2Eulers, p3Eulers, p4Eulers;
		
		p1Pos = GhostReplayData[GhostReplayIndex].piece1Pos;
		p2Pos = GhostReplayData[GhostReplayIndex + 1].piece1Pos;
		p1Eulers = GhostReplayData[GhostReplayIndex].piece1Rotation;
		p2Eulers = GhostReplayData[GhostReplayIndex + 1].piece1Rotation;
		
		newFrame.piece1Pos = Vector3.Lerp(p1Pos, p2Pos, interpolateAmount);
		// Rotations are blended as quaternions to avoid jumps where Euler angles wrap past 360.
		newFrame.piece1Rotation = Quaternion.Lerp(Quaternion.Euler(p1Eulers), Quaternion.Euler(p2Eulers), interpolateAmount).eulerAngles;


		//Piece 2
		p1Pos = GhostReplayData[GhostReplayIndex].piece2Pos;
		p2Pos = GhostReplayData[GhostReplayIndex + 1].piece2Pos;
		p1Eulers = GhostReplayData[GhostReplayIndex].piece2Rotation;
		p2Eulers = GhostReplayData[GhostReplayIndex + 1].piece2Rotation;
		
		newFrame.piece2Pos = Vector3.Lerp(p1Pos, p2Pos, interpolateAmount);
		newFrame.piece2Rotation = Quaternion.Lerp(Quaternion.Euler(p1Eulers), Quaternion.Euler(p2Eulers), interpolateAmount).eulerAngles;


		//Piece 3
		p1Pos = GhostReplayData[GhostReplayIndex].piece3Pos;
		p2Pos = GhostReplayData[GhostReplayIndex + 1].piece3Pos;
		p1Eulers = GhostReplayData[GhostReplayIndex].piece3Rotation;
		p2Eulers = GhostReplayData[GhostReplayIndex + 1].piece3Rotation;
		
		newFrame.piece3Pos = Vector3.Lerp(p1Pos, p2Pos, interpolateAmount);
		newFrame.piece3Rotation = Quaternion.Lerp(Quaternion.Euler(p1Eulers), Quaternion.Euler(p2Eulers), interpolateAmount).eulerAngles;


		//Piece 4
		p1Pos = GhostReplayData[GhostReplayIndex].piece4Pos;
		p2Pos = GhostReplayData[GhostReplayIndex + 1].piece4Pos;
		p1Eulers = GhostReplayData[GhostReplayIndex].piece4Rotation;
		p2Eulers = GhostReplayData[GhostReplayIndex + 1].piece4Rotation;
		
		newFrame.piece4Pos = Vector3.Lerp(p1Pos, p2Pos, interpolateAmount);
		newFrame.piece4Rotation = Quaternion.Lerp(Quaternion.Euler(p1Eulers), Quaternion.Euler(p2Eulers), interpolateAmount).eulerAngles;


		SetPieces(newFrame);

	}

	#endregion Public Methods 
}
