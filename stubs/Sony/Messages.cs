// Stand-in for Sony NP's Messages: the message that the PlayStation Network plugin passes with its events.
namespace Sony.NP
{
	public static class Messages
	{
		public class PluginMessage
		{
		}
	}
}
