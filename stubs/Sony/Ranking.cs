// Stand-in for Sony NP's Ranking: the ranking error event, which nothing raises on this build, and the last error (none).
namespace Sony.NP
{
	public static class Ranking
	{
		public static event global::System.Action<Messages.PluginMessage> OnRankingError;

		/// <summary>No ranking call is ever made here, so there is never an error: the code is 0.</summary>
		public static void GetLastError(ref ResultCode result)
		{
			result = new ResultCode();
		}
	}
}
