// Stand-in for InControl's InControlManager: the scene object whose Update advances InputManager each frame.
using UnityEngine;

namespace InControl
{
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
