// Stand-in for the Unity engine's Object: names, Unity's null for destroyed objects, Instantiate, Destroy and the Find calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int _NextId = 1;
		private readonly int _Id = _NextId++;
		private string _Name = "";
		internal bool IsDestroyed;

		public virtual string name { get { return _Name; } set { _Name = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return _Id; }
		/// <summary>
		/// This gives the short type name, as "Cube (GameObject)", where Unity gives the full one,
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }

		/// <summary>Objects are destroyed at the end of the frame (or after t seconds), as in Unity.</summary>
		public static void Destroy(Object obj, float t = 0f) { if (obj != null) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj != null) Engine.DestroyNow(obj); }
		/// <summary>
		/// This does nothing here, unlike Unity, where the object is kept when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		/// <summary>Only objects active in the hierarchy are found, as in Unity.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Engine.AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (var c in go.ComponentList)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	/// <summary>Copies a GameObject with its children and their components' fields, pointing references inside the copy at the copy.</summary>
	internal static class Cloner
	{
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset(original);
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Engine.Awaken(copy);
			return original is GameObject ? copy : map[original];
		}

		private static Object CloneAsset(Object original)
		{
			// Fields are copied as they are, so arrays, lists and other reference fields end up
			// shared by the original and the copy, while an asset instantiated in Unity gets its
			// own copies of its serialized data.
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			foreach (var f in AllFields(original.GetType(), typeof(Object)))
				f.SetValue(copy, f.GetValue(original));
			copy.name = original.name + "(Clone)";
			return copy;
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.activeSelf, parent);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.ComponentList)
			{
				if (c is Transform) continue;
				// A component that a RequireComponent of an earlier one has already added is that copy.
				var cc = copy.ComponentList.FirstOrDefault(x => x.GetType() == c.GetType() && !map.ContainsValue(x)) ?? copy.AddComponentUnawakened(c.GetType());
				map[c] = cc;
			}
			foreach (Transform child in source.transform)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (var f in AllFields(from.GetType(), typeof(MonoBehaviour), typeof(Behaviour), typeof(Component)))
				if (IsSerialized(f)) f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour)to).SetEnabledSilently(b.enabled);
		}

		/// <summary>Unity copies public and [SerializeField] fields; the stand-ins' own state (engine types and auto-properties) is copied too.</summary>
		private static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.DeclaringType.Namespace == "UnityEngine" || f.Name.Contains("k__BackingField");
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return o != null && map.TryGetValue(o, out var mapped) ? mapped : value;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value != null && !value.GetType().IsValueType && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value.GetType().Namespace ?? "").StartsWith("System"))
			{
				var copy = Activator.CreateInstance(value.GetType(), true);
				foreach (var f in AllFields(value.GetType()))
					if (IsSerialized(f)) f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			return value;
		}

		internal static IEnumerable<FieldInfo> AllFields(Type type, params Type[] stopAt)
		{
			for (var t = type; t != null && t != typeof(object) && !stopAt.Contains(t) && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}
	}
}
