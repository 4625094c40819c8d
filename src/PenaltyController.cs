/*
 * Instantiates the penalty prefab at a world position and writes "+{penalty}sec" into its UILabel,
 * so 5 gives "+5sec". It gives the same position to its WorldSpaceLabel and PenaltyTime components
 * and returns the instance. The prefab must carry all three components.
 */
using UnityEngine;

public class PenaltyController : MonoBehaviour
{
	public GameObject _PenaltyTimePrefab;

	public GameObject SpawnPenaltyTime(int penalty, Vector3 position)
	{
		GameObject penaltyTime = Instantiate(_PenaltyTimePrefab, position, Quaternion.identity) as GameObject;
		penaltyTime.GetComponent<UILabel>().text = "+" + penalty.ToString() + "sec";
		penaltyTime.GetComponent<WorldSpaceLabel>().SetWorldPosition(position);
		penaltyTime.GetComponent<WorldSpaceLabel>().ConvertToWorldPosition();
		penaltyTime.GetComponent<PenaltyTime>().StartPosition = position;
		return penaltyTime;
	}
}
