// Stand-in for Sony NP's User: the sign-in events of the PlayStation Network, which nothing raises on this build.
namespace Sony.NP
{
	public static class User
	{
		public static event global::System.Action<Messages.PluginMessage> OnSignedOut;

		public static event global::System.Action<Messages.PluginMessage> OnSignInError;
	}
}
