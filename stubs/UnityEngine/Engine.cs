// Stand-in for the Unity engine's player loop: the host builds scenes and runs frames through it; scripts get their calls in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine. Each frame: Start for new scripts, FixedUpdate and the physics step as often as the
	/// fixed time step fits, Update, coroutines, LateUpdate, end-of-frame coroutines, then destruction and
	/// scene loads that were asked for during the frame.
	/// </summary>
	public static class Engine
	{
		private static readonly List<GameObject> _Objects = new List<GameObject>();
		private static readonly List<(Object obj, float time)> _PendingDestroy = new List<(Object, float)>();
		private static readonly List<Coroutine> _Coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, Action> _SceneBuilders = new Dictionary<string, Action>();
		private static readonly List<(string scene, bool additive, AsyncOperation op)> _PendingLoads = new List<(string, bool, AsyncOperation)>();
		private static int _Loading;
		private static float _FixedAccumulator;

		/// <summary>Raised after each frame, for the host to read the state.</summary>
		public static event Action FrameEnded;
		/// <summary>Raised once a requested scene has been built.</summary>
		public static event Action<string> SceneLoaded;

		public static string LoadedSceneName { get; private set; }
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; set; }

		public static void RegisterScene(string name, Action builder) { _SceneBuilders[name] = builder; }

		/// <summary>Builds a scene now: scripts are woken (Awake, OnEnable) once the whole scene is there, as Unity loads a scene.</summary>
		public static void LoadScene(string name, bool additive)
		{
			if (!_SceneBuilders.TryGetValue(name, out var builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
				foreach (var go in _Objects.Where(g => g.transform.parent == null && !g.IsDestroyed).ToList()) DestroyNow(go);
			var before = new HashSet<GameObject>(_Objects);
			_Loading++;
			try { builder(); }
			finally { _Loading--; }
			LoadedSceneName = name;
			foreach (var go in _Objects.Where(g => !before.Contains(g) && g.transform.parent == null).ToList()) Awaken(go);
			if (SceneLoaded != null) SceneLoaded(name);
		}

		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			var op = new AsyncOperation();
			_PendingLoads.Add((name, additive, op));
			return op;
		}

		private static bool _BuildingPrefab;

		/// <summary>Builds a prefab: an object outside the scene (not found, not woken) that Instantiate copies into it.</summary>
		public static GameObject BuildPrefab(string name, Action<GameObject> build)
		{
			_BuildingPrefab = true;
			try
			{
				var go = new GameObject(name);
				build(go);
				return go;
			}
			finally { _BuildingPrefab = false; }
		}

		internal static void Register(GameObject go)
		{
			if (_BuildingPrefab) go.IsPrefab = true;
			else _Objects.Add(go);
		}
		internal static IEnumerable<GameObject> AllGameObjects() { return _Objects.Where(g => !g.IsDestroyed).ToList(); }

		private static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
		{
			return go.ComponentList.OfType<MonoBehaviour>().Where(m => !m.IsDestroyed);
		}

		private static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (var g in Tree(child.gameObject)) yield return g;
		}

		/// <summary>Awake (once) and OnEnable for every script that is now active in the hierarchy.</summary>
		internal static void Awaken(GameObject root)
		{
			if (_Loading > 0 || root.IsPrefab) return;
			foreach (var go in Tree(root).ToList())
				if (go.activeInHierarchy)
					foreach (var mb in Behaviours(go).ToList()) AwakenComponent(mb);
		}

		internal static void AwakenComponent(Component c)
		{
			if (_Loading > 0 || !(c is MonoBehaviour mb) || mb.gameObject.IsPrefab || mb.IsDestroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.HasAwoken)
			{
				mb.HasAwoken = true;
				Messages.Call(mb, "Awake");
			}
			if (mb.enabled && !mb.IsDestroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnEnable");
		}

		/// <summary>OnDisable for the scripts that leave the hierarchy's active part; their coroutines stop, as in Unity.</summary>
		internal static void Deactivate(GameObject root)
		{
			foreach (var go in Tree(root).ToList())
				foreach (var mb in Behaviours(go).ToList())
				{
					mb.StopAllCoroutines();
					if (mb.HasAwoken && mb.enabled) Messages.Call(mb, "OnDisable");
				}
		}

		internal static void ScheduleDestroy(Object obj, float t) { _PendingDestroy.Add((obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.IsDestroyed) return;
			if (obj is GameObject go)
			{
				bool wasActive = go.activeInHierarchy;
				foreach (var g in Tree(go).Reverse().ToList())
				{
					foreach (var c in g.ComponentList.ToList()) DestroyComponent(c, wasActive);
					g.IsDestroyed = true;
					_Objects.Remove(g);
				}
				go.transform.DetachForDestroy();
			}
			else if (obj is Component c)
			{
				// In this stub, destroying a Transform destroys its whole object. Unity does not:
				// it refuses to destroy a Transform component and logs an error instead.
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.ComponentList.Remove(c);
			}
			else obj.IsDestroyed = true;
		}

		private static void DestroyComponent(Component c, bool wasActive)
		{
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				if (wasActive && mb.HasAwoken && mb.enabled) Messages.Call(mb, "OnDisable");
				if (mb.HasAwoken) Messages.Call(mb, "OnDestroy");
			}
			if (c is Collider col) Physics.Unregister(col);
			c.IsDestroyed = true;
		}

		/// <summary>In scene order, except that a script with an earlier DefaultExecutionOrder goes first, as the project settings order them in Unity.</summary>
		private static List<MonoBehaviour> ActiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in _Objects.ToList())
				if (!go.IsDestroyed && go.activeInHierarchy)
					foreach (var mb in Behaviours(go))
						if (mb.enabled && mb.HasAwoken) list.Add(mb);
			return list.OrderBy(ExecutionOrder).ToList();
		}

		private static readonly Dictionary<Type, int> _ExecutionOrders = new Dictionary<Type, int>();

		private static int ExecutionOrder(MonoBehaviour mb)
		{
			if (!_ExecutionOrders.TryGetValue(mb.GetType(), out int value))
			{
				var order = (DefaultExecutionOrder)Attribute.GetCustomAttribute(mb.GetType(), typeof(DefaultExecutionOrder), true);
				_ExecutionOrders[mb.GetType()] = value = order == null ? 0 : order.order;
			}
			return value;
		}

		private static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var toStart = ActiveBehaviours().Where(m => !m.HasStarted).ToList();
				if (toStart.Count == 0) return;
				foreach (var mb in toStart)
				{
					if (mb.HasStarted || mb.IsDestroyed || !mb.isActiveAndEnabled) continue;
					mb.HasStarted = true;
					Messages.Call(mb, "Start");
				}
			}
		}

		private static void CallAll(string method)
		{
			foreach (var mb in ActiveBehaviours())
				if (mb.HasStarted && !mb.IsDestroyed && mb.isActiveAndEnabled) Messages.Call(mb, method);
		}

		/// <summary>Runs one frame of 1/60 s (scaled by Time.timeScale).</summary>
		public static void RunFrame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			RunStarts();
			_FixedAccumulator += Time.deltaTime;
			while (_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				_FixedAccumulator -= Time.fixedDeltaTime;
				Time.InFixedStep = true;
				Time.fixedTime += Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				ResumeCoroutines(c => c.Waiting is WaitForFixedUpdate);
				Time.InFixedStep = false;
				RunStarts();
			}
			CallAll("Update");
			ResumeCoroutines(c => c.IsReadyAfterUpdate());
			CallAll("LateUpdate");
			ResumeCoroutines(c => c.Waiting is WaitForEndOfFrame);
			foreach (var d in _PendingDestroy.Where(d => d.time <= Time.time).ToList())
			{
				_PendingDestroy.Remove(d);
				if (d.obj != null) DestroyNow(d.obj);
			}
			foreach (var load in _PendingLoads.ToList())
			{
				_PendingLoads.Remove(load);
				LoadScene(load.scene, load.additive);
				// In this stub, progress stays at 0 until the scene has been built and then jumps
				// to 1, unlike Unity, where progress rises in steps while the load runs.
				load.op.isDone = true;
				load.op.progress = 1f;
			}
			Time.frameCount++;
			if (FrameEnded != null) FrameEnded();
		}

		internal static void StartCoroutine(Coroutine c)
		{
			_Coroutines.Add(c);
			c.Step();
		}

		internal static void StartCoroutineFromMessage(MonoBehaviour mb, IEnumerator routine)
		{
			if (mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
		}

		private static void ResumeCoroutines(Func<Coroutine, bool> ready)
		{
			_Coroutines.RemoveAll(c => c.Done);
			foreach (var c in _Coroutines.ToList())
				if (!c.Done && c.Owner != null && c.Owner.gameObject.activeInHierarchy && ready(c)) c.Step();
			_Coroutines.RemoveAll(c => c.Done);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;
		public WaitForSeconds(float seconds) { Seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	/// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour Owner;
		internal readonly IEnumerator Root;
		internal readonly string MethodName;
		private readonly Stack<IEnumerator> _Stack = new Stack<IEnumerator>();
		internal object Waiting;
		internal bool Done;
		private float _ResumeTime;
		private int _YieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Owner = owner;
			Root = routine;
			MethodName = methodName;
			_Stack.Push(routine);
		}

		internal void Stop()
		{
			Done = true;
			Owner.Coroutines.Remove(this);
		}

		internal bool IsReadyAfterUpdate()
		{
			switch (Waiting)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForFixedUpdate _: return false;
				case WaitForSeconds _: return Time.time >= _ResumeTime;
				case Coroutine other: return other.Done;
				case AsyncOperation op: return op.isDone;
				default: return Time.frameCount > _YieldFrame;
			}
		}

		internal void Step()
		{
			while (!Done)
			{
				var top = _Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (Done) return;
				if (!moved)
				{
					_Stack.Pop();
					if (_Stack.Count == 0) { Stop(); return; }
					continue;
				}
				var yielded = top.Current;
				if (yielded is IEnumerator nested) { _Stack.Push(nested); continue; }
				Waiting = yielded;
				_YieldFrame = Time.frameCount;
				if (yielded is WaitForSeconds wait) _ResumeTime = Time.time + wait.Seconds;
				return;
			}
		}
	}
}
