using UnityEngine;

public class VariableKeyMagnitude {
	// Variable turn amount will be a number between 0 - 1 and will be passed to the player class to control turning amounts
	private const float initialTurnValue = .5f;
	private const float maxTurnValue = 1f;
	
	private float variableTurnValue;
	private float increaseMultiplier = 4f;
	
	
	/// <summary>
	/// The value starts at 0 until ResetMagnitude sets it to 0.5. It grows 4 per second, so it goes
	/// from 0.5 to 1 in 0.125 s and can pass 1 by one frame's step.
	/// </summary>
	public float StartIncrease() {
		if (variableTurnValue < maxTurnValue) {
			variableTurnValue += Time.deltaTime * increaseMultiplier;
		}
		return variableTurnValue;
	}
	
	public void ResetMagnitude() {
		variableTurnValue = initialTurnValue;
	}
	
	
}
