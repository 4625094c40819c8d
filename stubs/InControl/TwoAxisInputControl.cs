// Stand-in for InControl's two-axis stick control: a device's X and Y axes read together as a Vector2.
using UnityEngine;

namespace InControl
{
	public class TwoAxisInputControl
	{
		private readonly InputControl x;
		private readonly InputControl y;

		public TwoAxisInputControl(InputControl x, InputControl y)
		{
			this.x = x;
			this.y = y;
		}

		public Vector2 Vector
		{
			get { return new Vector2(x.Value, y.Value); }
		}
	}
}
