/// <summary>
/// Last man standing with a saucer in play (PlayerManager spawns it for the UFO control): the
/// narwhals' lives, hits and ranks count as in last man standing.
/// </summary>
public class MatchTypeUFO : MatchTypeLastManStanding
{
	public override MatchType VersusMatchType
	{
		get { return MatchType.UFO; }
	}
}
