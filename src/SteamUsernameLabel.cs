using UnityEngine;

/// <summary>
/// Shows the name of a Steam user (a ghost's owner) on the UILabel beside it; offline the label
/// keeps its text.
/// </summary>
public class SteamUsernameLabel : MonoBehaviour
{
	public void SetID(ulong steamID)
	{
		if (StarwhalUser.IsOnline())
		{
			GetComponent<UILabel>().text = StarwhalUser.GetUsername(steamID);
		}
	}
}
