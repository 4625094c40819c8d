// Stand-in for the Unity engine's GameObject: components, activation, tags, layers and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> ComponentList = new List<Component>();
		private bool _ActiveSelf;
		internal bool IsPrefab;
		private Transform _Transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) : this(name, true, null)
		{
			foreach (var type in components) AddComponent(type);
		}

		internal GameObject(string name, bool active, Transform parent)
		{
			this.name = name;
			_ActiveSelf = active;
			tag = "Untagged";
			_Transform = new Transform();
			_Transform.Attach(this);
			ComponentList.Add(_Transform);
			Engine.Register(this);
			if (parent != null) _Transform.SetParentInternal(parent);
		}

		public Transform transform { get { return _Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is stored as the tag here, while Unity reports an error when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get; set; }
		/// <summary>
		/// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
		/// others.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return _ActiveSelf; } }
		public bool activeInHierarchy { get { return _ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>Activating wakes the components that become active (Awake, OnEnable); deactivating calls OnDisable and stops their coroutines.</summary>
		public void SetActive(bool value)
		{
			if (value == _ActiveSelf) return;
			bool wasActive = activeInHierarchy;
			_ActiveSelf = value;
			bool isActive = activeInHierarchy;
			if (wasActive == isActive) return;
			if (isActive) Engine.Awaken(this);
			else Engine.Deactivate(this);
		}

		/// <summary>
		/// This is a plain string comparison, so an undefined tag just gives false here, where
		/// Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string value) { return tag == value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = AddComponentUnawakened(type);
			if (activeInHierarchy) Engine.AwakenComponent(c);
			return c;
		}

		internal Component AddComponentUnawakened(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			ComponentList.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && GetComponent(needed) == null && !needed.IsAbstract) AddComponentUnawakened(needed);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return ComponentList.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.IsDestroyed); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return ComponentList.Where(c => type.IsInstanceOfType(c) && !c.IsDestroyed).ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		/// <summary>This object first, then its children depth first; inactive ones only when asked for.</summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var found = new List<Component>();
			Collect(this, type, includeInactive, found);
			return found.ToArray();
		}

		private static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.GetComponents(type));
			foreach (Transform child in go.transform) Collect(child.gameObject, type, includeInactive, found);
		}

		public T GetComponentInParent<T>() { return GetComponentsInParent<T>().FirstOrDefault(); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			for (var t = transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Send(this, methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Broadcast(this, methodName, parameter, options);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
