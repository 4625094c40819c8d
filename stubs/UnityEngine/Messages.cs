// Stand-in for the Unity engine's message calls: finds a script's method by name (private, hiding or overriding) and calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string, int), MethodInfo> Cache = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>The most derived method of that name taking at most the given number of arguments.</summary>
		public static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (Cache.TryGetValue(key, out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= Math.Max(argCount, 1) && !m.IsGenericMethodDefinition)
					.OrderBy(m => Math.Abs(m.GetParameters().Length - argCount)).ToList();
				found = candidates.FirstOrDefault();
			}
			Cache[key] = found;
			return found;
		}

		/// <summary>Calls a lifecycle method if the script has one.</summary>
		public static void Call(MonoBehaviour mb, string name)
		{
			var m = Find(mb.GetType(), name, 0);
			if (m == null || m.GetParameters().Length != 0) return;
			Invoke(mb, m, new object[0]);
		}

		public static bool Call(Component c, string name, object arg)
		{
			var m = Find(c.GetType(), name, 1);
			if (m == null) return false;
			var ps = m.GetParameters();
			if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return false;
			Invoke(c, m, ps.Length == 0 ? new object[0] : new[] { arg });
			return true;
		}

		public static void Invoke(object target, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
			if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb && m.ReturnType == typeof(System.Collections.IEnumerator))
				Engine.StartCoroutineFromMessage(mb, routine);
		}

		/// <summary>SendMessage: every script of an active object that has the method gets it, enabled or not, as in Unity.</summary>
		public static bool Send(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (var c in go.ComponentList.ToList())
					if (c is MonoBehaviour && !c.IsDestroyed && Call(c, name, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return received;
		}

		public static void Broadcast(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = BroadcastTo(go, name, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		private static bool BroadcastTo(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = Send(go, name, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in go.transform) received |= BroadcastTo(child.gameObject, name, value);
			return received;
		}
	}
}
