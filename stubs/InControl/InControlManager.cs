// Stand-in for InControl's InControlManager: the scene object whose Update advances InputManager each frame.
using UnityEngine;

namespace InControl
{
	/// <summary>Runs before the game's scripts each frame, so they read this frame's input.</summary>
	[DefaultExecutionOrder(-100)]
	public class InControlManager : MonoBehaviour
	{
		/// <summary>There is no hardware to look for: devices come from the host through InputManager.AttachDevice.</summary>
		public void Setup()
		{
		}

		void Update()
		{
			InputManager.Update();
		}
	}
}
