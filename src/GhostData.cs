/*
 * Holds one ghost replay's raw bytes with its level, user, file name and type; each constructor
 * sets the bytes and either the file name or the level ID, leaving the other fields at their
 * defaults.
 */
using System;
using UnityEngine;

public class GhostData 
{
	#region Fields (5) 

	public String filename;
	public int levelID;
    public ulong userID;
	public byte[] ghostData;
	public GhostType ghostType;

	#endregion Fields 

	#region Constructors (2) 

	public GhostData(String filename, byte[] byteData)
	{
		ghostData = byteData;
		this.filename = filename;
	}

	public GhostData(int levelID, byte[] byteData)
	{
		ghostData = byteData;
		this.levelID = levelID;
	}

	#endregion Constructors 

}
