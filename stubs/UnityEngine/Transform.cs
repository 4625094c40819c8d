// Stand-in for the Unity engine's Transform: the parent and children hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform _Parent;
		private readonly List<Transform> _Children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return _Parent; }
			set { SetParent(value, true); }
		}

		/// <summary>Keeps the world position and rotation unless asked not to; activity of the children follows the new parent.</summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == _Parent) return;
			Vector3 pos = position; Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			SetParentInternal(newParent);
			if (worldPositionStays) { position = pos; rotation = rot; }
			bool isActive = gameObject.activeInHierarchy;
			if (wasActive != isActive)
			{
				if (isActive) Engine.Awaken(gameObject);
				else Engine.Deactivate(gameObject);
			}
		}

		internal void SetParentInternal(Transform newParent)
		{
			if (_Parent != null) _Parent._Children.Remove(this);
			_Parent = newParent;
			if (newParent != null) newParent._Children.Add(this);
		}

		internal void DetachForDestroy() { if (_Parent != null) _Parent._Children.Remove(this); _Parent = null; }

		public Transform root { get { var t = this; while (t._Parent != null) t = t._Parent; return t; } }
		public Transform GetChild(int index) { return _Children[index]; }
		public IEnumerator GetEnumerator() { return _Children.ToList().GetEnumerator(); }
		public bool IsChildOf(Transform other) { for (var t = this; t != null; t = t._Parent) if (t == other) return true; return false; }

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (var part in path.Split('/'))
			{
				current = current._Children.FirstOrDefault(c => c.name == part);
				if (current == null) return null;
			}
			return current;
		}

		public Vector3 position
		{
			get { return _Parent == null ? localPosition : _Parent.TransformPoint(localPosition); }
			set { localPosition = _Parent == null ? value : _Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _Parent == null ? localRotation : _Parent.rotation * localRotation; }
			set { localRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value; }
		}

		/// <summary>
		/// Scales multiply per axis and ignore the parent's rotation; Unity's lossyScale also
		/// reflects the skew of a rotated, scaled parent, so the two differ in that case.
		/// </summary>
		public Vector3 lossyScale { get { return _Parent == null ? localScale : Vector3.Scale(_Parent.lossyScale, localScale); } }

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}

	public enum Space { World, Self }
}
