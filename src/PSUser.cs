/// <summary>
/// The signed-in PlayStation user. On this build nobody signs in, so its event is never raised.
/// </summary>
public static class PSUser
{
	public static event System.Action OnUnderageAccountSignedIn;

	public static void SignIn()
	{
	}
}
