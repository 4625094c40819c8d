/*
 * Reverses its MoveablePiece's positions and restarts the tween when a move completes.
 */
using UnityEngine;

[RequireComponent(typeof(MoveablePiece))]
public class ReverseMoveablePiece : MonoBehaviour {

	public ReverseMoveablePiece() {}
	void MoveComplete() {
		MoveablePiece mp = GetComponent<MoveablePiece>();
		mp.positions.Reverse();
		mp.ResetTween();
	}
}
