using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;

// Required for saving/loading to disk
public class ChallengeLevelStoredData
{
	// the index of the level in the list
	public int order;

	// XB1 requires ids for scoring to track level completion
	public int id;

	// the system name of the level (needed for loading the right scene)
	public string systemName;

	// the title of the level (shown to the user)
	public string title;

	// if the level is locked
	public bool locked;

	// an icon to use for the level list screen
	public string icon;

	// the challenge package for which this level was created
	public int package;

	// version number
	public int version;

	// used for determining the medal you get for this level
	public MedalTimes medalTimes;
	
	public int worldCategory;
	public ChallengeLevelDifficulty difficulty;

	// versions of the game this level can be played in
	public VersionType allowedGameVersions = VersionType.Full;
}

public class ChallengeLevelCollection
{
	public List<ChallengeTypeStoredData> ChallengeTypes;
}

public class ChallengeTypeStoredData
{
	[XmlAttribute]
	public int id;

	[XmlAttribute]
	public string name;
	
	[XmlElement]
	public List<ChallengeGroupStoredData> groups;
}

public class ChallengeGroupStoredData
{
	[XmlAttribute]
	public int id;
	
	[XmlAttribute]
	public bool enabledInGame;
	
	[XmlAttribute]
	public string name;

	[XmlElement]
	public List<ChallengeLevelStoredData> levels;

	[XmlElement]
	public MedalTimes medalTimes; // used for generating level menus when contains All levels
}

/// <summary>
/// Thresholds in the same units as the time passed in; a smaller time is better, so platinum should
/// be the smallest value.
/// </summary>
public class MedalTimes
{
	[XmlElement]
	public int bronze;   // "good job!" time
	
	[XmlElement]
	public int silver;   // "awesome stuff!" time
	
	[XmlElement]
	public int gold;     // "splendid!"
	
	[XmlElement]
	public int platinum; // "ohmygoshhowdidyoudothatsoperfect!" time

	// each of these times should be faster than the one before it (platinum > gold > silver > bronze)
	// if you don't meet one of these thresholds you will be awarded medal.none
	public MedalType GetMedalType( float time )
	{
		// A zero or negative time counts as no result.
		if ( time <= 0.0f ) { return MedalType.none; }
		// Strict less-than: a time equal to a threshold earns the next medal down; e.g. gold 30
		// and time 30 gives silver.
		if ( time < platinum )	{	return MedalType.platinum;	}
		if ( time < gold ) 		{	return MedalType.gold;		}
		if ( time < silver )	{	return MedalType.silver;	}
		if ( time < bronze )	{	return MedalType.bronze;	}
		return MedalType.none;
	}

	public MedalType GetMedalType( float? time )
	{
		// Unlike the float overload, a zero or negative time here still earns platinum.
		if ( time != null )
		{
			if ( time < platinum )	{	return MedalType.platinum;	}
			if ( time < gold ) 		{	return MedalType.gold;		}
			if ( time < silver )	{	return MedalType.silver;	}
			if ( time < bronze )	{	return MedalType.bronze;	}
			return MedalType.none;
		}

		return MedalType.none;
	}

	/// <summary>
	/// Does nothing for a null time or one at or above bronze.
	/// </summary>
	public void AddMedalCountByTime( float? time, ref MedalCount currentCount )
	{
		if ( time != null )
		{
			// cumulative counts since go in order of rank
			if ( time < platinum )	
			{	
				currentCount.Platinum++;
				currentCount.Gold++;
				currentCount.Silver++;
				currentCount.Bronze++;
			}
			else if ( time < gold ) 		
			{	
				currentCount.Gold++;
				currentCount.Silver++;
				currentCount.Bronze++;
			}
			else if ( time < silver )	
			{	
				currentCount.Silver++;
				currentCount.Bronze++;
			}
			else if ( time < bronze )	
			{	
				currentCount.Bronze++;
			}
		}
	}
}

public class MedalCount
{
	public int Bronze;
	public int Silver;
	public int Gold;
	public int Platinum;

	public override string ToString()
	{
		return "Bronze: "+Bronze+", Silver: "+Silver+", Gold: "+Gold+", Platinum: "+Platinum;
	}
}
