// Stand-in for Sony NP's System: the connection events of the PlayStation Network, which nothing raises on this build.
namespace Sony.NP
{
	public static class System
	{
		public static event global::System.Action<Messages.PluginMessage> OnConnectionDown;
	}
}
