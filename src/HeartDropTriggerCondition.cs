/// <summary>
/// What must enter a heart drop target area to catch the heart.
/// </summary>
public enum HeartDropTriggerCondition
{
	/// <summary>Any part of a narwhal.</summary>
	Narwhal,
	/// <summary>A narwhal's tusk.</summary>
	Tusk,
	/// <summary>Only the tip of a tusk.</summary>
	TuskTip
}
