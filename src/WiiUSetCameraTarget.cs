/*
 * Holds a single public WiiUTargetScreen field and has no behaviour.
 */
using UnityEngine;

public class WiiUSetCameraTarget : MonoBehaviour
{
	public WiiUTargetScreen TargetScreen;
}
