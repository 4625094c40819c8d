// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: lifecycle, coroutines and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		private GameObject _GameObject;

		internal void Attach(GameObject go) { _GameObject = go; }

		public GameObject gameObject { get { return _GameObject; } }
		public Transform transform { get { return _GameObject.transform; } }
		public override string name { get { return _GameObject.name; } set { _GameObject.name = value; } }
		public string tag { get { return _GameObject.tag; } set { _GameObject.tag = value; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public bool CompareTag(string value) { return _GameObject.CompareTag(value); }
		public T GetComponent<T>() { return _GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _GameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return _GameObject.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _GameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { _GameObject.SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _GameObject.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { _GameObject.BroadcastMessage(methodName, null, options); }
	}

	public class Behaviour : Component
	{
		private bool _Enabled = true;

		/// <summary>Turning a MonoBehaviour on or off while its object is active calls OnEnable or OnDisable.</summary>
		public bool enabled
		{
			get { return _Enabled; }
			set
			{
				if (_Enabled == value) return;
				_Enabled = value;
				if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.HasAwoken)
					Messages.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}

		internal void SetEnabledSilently(bool value) { _Enabled = value; }

		public bool isActiveAndEnabled { get { return _Enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool HasAwoken;
		internal bool HasStarted;
		internal readonly List<Coroutine> Coroutines = new List<Coroutine>();

		/// <summary>Runs the routine up to its first yield at once; an inactive object can't start one, as in Unity.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var method = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)method.Invoke(this, value == null ? new object[0] : new[] { value });
			return StartCoroutine(routine, methodName);
		}

		private Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine, methodName);
			Coroutines.Add(coroutine);
			Engine.StartCoroutine(coroutine);
			return coroutine;
		}

		public void StopCoroutine(string methodName) { foreach (var c in Coroutines.Where(c => c.MethodName == methodName).ToList()) c.Stop(); }
		public void StopAllCoroutines() { foreach (var c in Coroutines.ToList()) c.Stop(); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		/// <summary>
		/// Only the one-type constructor exists here, so m_Type1 and m_Type2 always stay null;
		/// Unity's RequireComponent also has constructors that take two or three types.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DefaultExecutionOrder : Attribute
	{
		public readonly int order;
		public DefaultExecutionOrder(int order) { this.order = order; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	/// <summary>
	/// Unity's PropertyAttribute also has an order property that sets which property drawer is
	/// applied first; this stub has no such member.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public abstract class PropertyAttribute : Attribute { }
	public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
}
