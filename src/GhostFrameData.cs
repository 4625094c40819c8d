/*
 * One replay sample: world positions and Euler rotations of four pieces at one moment, which
 * GhostPlayer compares against the game timer's seconds minus penalties. The empty constructor
 * leaves every field zero so GhostPlayer can fill in an interpolated frame.
 */
using UnityEngine;


public class GhostFrameData {

	public Vector3 piece1Pos, piece2Pos, piece3Pos, piece4Pos;
	public Vector3 piece1Rotation, piece2Rotation, piece3Rotation, piece4Rotation;
	public float time;

	public GhostFrameData(Vector3 piece1Pos, Vector3 piece2Pos, Vector3 piece3Pos, Vector3 piece4Pos,
	                      Vector3 piece1Rotation, Vector3 piece2Rotation, Vector3 piece3Rotation, Vector3 piece4Rotation,
	                      float time){
		this.piece1Pos = piece1Pos;
		this.piece2Pos = piece2Pos;
		this.piece3Pos = piece3Pos;
		this.piece4Pos = piece4Pos;
		this.piece1Rotation = piece1Rotation;
		this.piece2Rotation = piece2Rotation;
		this.piece3Rotation = piece3Rotation;
		this.piece4Rotation = piece4Rotation;
		this.time = time;
	}

	public GhostFrameData(){

	}

}
