/// <summary>
/// The PlayStation ranking service; it reports a sign-in by an age-restricted user. Not raised on this build.
/// </summary>
public static class PSLeaderboard
{
	public static event System.Action AgeRestrictedUserSignIn;
}
