// Stand-in for Sony NP's ResultCode: an error code of the PlayStation Network (0: no error).
namespace Sony.NP
{
	public struct ResultCode
	{
		public int lastErrorSCE;
	}
}
