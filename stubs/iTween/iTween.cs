// Stand-in for iTween: a component on the target that moves, scales, colours, punches, shakes or tweens a value over time.
using System;
using System.Collections;
using UnityEngine;

// Each call adds one iTween component to the target; it waits "delay" seconds, runs "time" seconds (scaled time, or
// unscaled with "ignoretimescale"), eases with "easetype", repeats with "looptype", sends "onstart", "onupdate" (with
// the current value) and "oncomplete" to their targets (the tween's own object by default), then removes itself.
// A new move, scale or colour tween replaces one of the same kind already on the object.
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeOutCubic,
		easeInQuint, easeOutQuint,
		easeInSine, easeOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeOutCirc,
		easeInBack, easeOutBack,
		easeOutElastic
	}

	public enum LoopType { none, loop, pingPong }

	private enum Kind { Value, Move, Scale, Color, PunchScale, ShakePosition, ShakeRotation }

	private Kind _Kind;
	private Hashtable _Args;
	private string _Name;
	private float _Time;
	private float _Delay;
	private EaseType _Ease;
	private LoopType _Loop;
	private bool _IgnoreTimeScale;
	private bool _IsLocal;

	private float _Elapsed;
	private bool _Started;
	private bool _Stopped;
	private bool _Reverse;

	// Start and end values as floats: one for a float, two for a Vector2, three for a Vector3, four for a Color.
	private float[] _From;
	private float[] _To;
	private Type _ValueType;
	// The end value that a From call sets aside before it puts the object at the "from" value.
	private Vector3 _FromCallEnd;
	private bool _IsFromCall;

	#region Calls

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// "from" and "to": floats (ints and doubles count as floats), Vector2s, Vector3s or Colors.
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }

	// "position": the end position (local with "islocal").
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }

	// "position": where the object starts; it moves back to where it is now.
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }

	// "amount": the distance to move, along the object's own axes unless "space" is Space.World.
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }

	// "scale": the end local scale.
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }

	// "scale": the local scale that the object starts at; it scales back to the one it has now.
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }

	// "amount": the factor by which each axis of the local scale grows.
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }

	// "color", or any of "r", "g", "b", "a": the end colour of the renderer's material; "includechildren" (true by
	// default) does the same to every child.
	public static void ColorTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Color, false);
		if (Bool(Lower(args), "includechildren", true))
		{
			foreach (Transform child in target.transform)
			{
				ColorTo(child.gameObject, args);
			}
		}
	}

	// "amount": added to the local scale at the peak of a swing that dies away to the starting scale.
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchScale, false); }

	// "amount": the largest offset on each axis, shrinking to nothing by the end.
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakePosition, false); }

	// "amount": the largest angle in degrees about each axis, shrinking to nothing by the end.
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation, false); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Halt();
		}
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween._Name == name)
			{
				tween.Halt();
			}
		}
	}

	// Moves current toward target by speed times the frame's time, as part of the distance left.
	public static Vector3 Vector3Update(Vector3 currentValue, Vector3 targetValue, float speed)
	{
		return currentValue + (targetValue - currentValue) * Mathf.Clamp01(speed * Time.deltaTime);
	}

	// Puts the object at percent (0..1) of the way along a smooth curve through the nodes' positions.
	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		Vector3[] points = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++)
		{
			points[i] = path[i].position;
		}
		PutOnPath(target, points, percent);
	}

	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		target.transform.position = PointOnPath(path, percent);
	}

	#endregion

	#region Running

	private static void Launch(GameObject target, Hashtable args, Kind kind, bool isFromCall)
	{
		args = Lower(args);
		if (kind == Kind.Move || kind == Kind.Scale || kind == Kind.Color)
		{
			foreach (iTween other in target.GetComponents<iTween>())
			{
				if (other._Kind == kind)
				{
					other.Halt();
				}
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween._Kind = kind;
		tween._Args = args;
		tween._Name = args["name"] as string;
		tween._Time = Float(args, "time", 1f);
		tween._Delay = Float(args, "delay", 0f);
		tween._Ease = ParseEnum(args["easetype"], EaseType.easeOutExpo);
		tween._Loop = ParseEnum(args["looptype"], LoopType.none);
		tween._IgnoreTimeScale = Bool(args, "ignoretimescale", false);
		tween._IsLocal = Bool(args, "islocal", false);
		tween._IsFromCall = isFromCall;

		// A From call puts the object at its starting value at once, and keeps it there through any delay.
		if (isFromCall && kind == Kind.Move)
		{
			tween._FromCallEnd = tween.Position;
			tween.Position = (Vector3)args["position"];
		}
		else if (isFromCall && kind == Kind.Scale)
		{
			tween._FromCallEnd = target.transform.localScale;
			target.transform.localScale = (Vector3)args["scale"];
		}
	}

	private void Update()
	{
		if (_Stopped)
		{
			return;
		}

		_Elapsed += _IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!_Started)
		{
			if (_Elapsed < _Delay)
			{
				return;
			}
			_Elapsed -= _Delay;
			Begin();
			if (_Stopped)
			{
				return;
			}
		}

		float percent = _Time > 0f ? Mathf.Clamp01(_Elapsed / _Time) : 1f;
		Step(percent);
		if (percent < 1f)
		{
			return;
		}

		switch (_Loop)
		{
			case LoopType.loop:
				_Elapsed = Mathf.Max(0f, _Elapsed - _Time);
				break;
			case LoopType.pingPong:
				_Elapsed = Mathf.Max(0f, _Elapsed - _Time);
				_Reverse = !_Reverse;
				break;
			default:
				Halt();
				Send("oncomplete", "oncompletetarget", "oncompleteparams", null);
				break;
		}
	}

	// Takes the start and end values from the object as it is when the tween starts, after any delay.
	private void Begin()
	{
		_Started = true;
		switch (_Kind)
		{
			case Kind.Value:
				object from = _Args["from"];
				object to = _Args["to"];
				_ValueType = (from is int || from is double) ? typeof(float) : from.GetType();
				_From = Floats(from);
				_To = Floats(to);
				break;
			case Kind.Move:
				_From = Floats(Position);
				if (_IsFromCall)
				{
					_To = Floats(_FromCallEnd);
				}
				else if (_Args.ContainsKey("position"))
				{
					_To = Floats((Vector3)_Args["position"]);
				}
				else
				{
					Vector3 amount = (Vector3)_Args["amount"];
					if (!(_Args["space"] is Space) || (Space)_Args["space"] == Space.Self)
					{
						amount = (_IsLocal ? transform.localRotation : transform.rotation) * amount;
					}
					_To = Floats(Position + amount);
				}
				break;
			case Kind.Scale:
				_From = Floats(transform.localScale);
				if (_IsFromCall)
				{
					_To = Floats(_FromCallEnd);
				}
				else if (_Args.ContainsKey("scale"))
				{
					_To = Floats((Vector3)_Args["scale"]);
				}
				else
				{
					_To = Floats(Vector3.Scale(transform.localScale, (Vector3)_Args["amount"]));
				}
				break;
			case Kind.Color:
				Color start = renderer != null ? renderer.material.color : Color.white;
				Color end = _Args["color"] is Color ? (Color)_Args["color"] : start;
				end.r = Float(_Args, "r", end.r);
				end.g = Float(_Args, "g", end.g);
				end.b = Float(_Args, "b", end.b);
				end.a = Float(_Args, "a", end.a);
				_From = Floats(start);
				_To = Floats(end);
				break;
			case Kind.PunchScale:
				_From = Floats(transform.localScale);
				_To = Floats((Vector3)_Args["amount"]);
				break;
			case Kind.ShakePosition:
				_From = Floats(Position);
				_To = Floats((Vector3)_Args["amount"]);
				break;
			case Kind.ShakeRotation:
				_From = Floats(transform.localEulerAngles);
				_To = Floats((Vector3)_Args["amount"]);
				break;
		}
		Send("onstart", "onstarttarget", "onstartparams", null);
	}

	private void Step(float percent)
	{
		object value;
		switch (_Kind)
		{
			case Kind.PunchScale:
				// A swing that starts and ends at nothing, dying away as it goes.
				float swing = (1f - percent) * Mathf.Sin(percent * Mathf.PI * 6f);
				Vector3 punched = (Vector3)Box(_From, typeof(Vector3)) + (Vector3)Box(_To, typeof(Vector3)) * swing;
				transform.localScale = punched;
				value = punched;
				break;
			case Kind.ShakePosition:
			case Kind.ShakeRotation:
				Vector3 amount = (Vector3)Box(_To, typeof(Vector3)) * (1f - percent);
				Vector3 offset = new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z));
				Vector3 shaken = (Vector3)Box(_From, typeof(Vector3)) + offset;
				if (_Kind == Kind.ShakePosition)
				{
					Position = shaken;
				}
				else
				{
					transform.localEulerAngles = shaken;
				}
				value = shaken;
				break;
			default:
				float eased = Ease(_Ease, _Reverse ? 1f - percent : percent);
				float[] current = new float[_From.Length];
				for (int i = 0; i < current.Length; i++)
				{
					current[i] = _From[i] + (_To[i] - _From[i]) * eased;
				}
				value = Apply(current);
				break;
		}
		Send("onupdate", "onupdatetarget", null, value);
	}

	// Puts the current value on the object and gives it back as the type that onupdate receives.
	private object Apply(float[] current)
	{
		switch (_Kind)
		{
			case Kind.Move:
				Vector3 position = (Vector3)Box(current, typeof(Vector3));
				Position = position;
				return position;
			case Kind.Scale:
				Vector3 scale = (Vector3)Box(current, typeof(Vector3));
				transform.localScale = scale;
				return scale;
			case Kind.Color:
				Color color = (Color)Box(current, typeof(Color));
				if (renderer != null)
				{
					renderer.material.color = color;
				}
				return color;
			default:
				return Box(current, _ValueType);
		}
	}

	private void Halt()
	{
		if (!_Stopped)
		{
			_Stopped = true;
			Destroy(this);
		}
	}

	// The message goes to the "...target" object, or this one; params come from "...params", or are the value given.
	private void Send(string key, string targetKey, string paramsKey, object value)
	{
		string method = _Args[key] as string;
		if (string.IsNullOrEmpty(method))
		{
			return;
		}
		GameObject target = _Args[targetKey] as GameObject ?? gameObject;
		object parameter = paramsKey != null ? _Args[paramsKey] : value;
		target.SendMessage(method, parameter, SendMessageOptions.DontRequireReceiver);
	}

	private Vector3 Position
	{
		get { return _IsLocal ? transform.localPosition : transform.position; }
		set
		{
			if (_IsLocal)
			{
				transform.localPosition = value;
			}
			else
			{
				transform.position = value;
			}
		}
	}

	#endregion

	#region Helpers

	// The eased part (0..1, overshooting for back and elastic) of the way done at t, the part of the time gone.
	private static float Ease(EaseType ease, float t)
	{
		const float back = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
			case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
			case EaseType.easeInQuint: return Mathf.Pow(t, 5f);
			case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - t, 5f);
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo:
				if (t <= 0f) return 0f;
				if (t >= 1f) return 1f;
				return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case EaseType.easeInBack: return (back + 1f) * t * t * t - back * t * t;
			case EaseType.easeOutBack: return 1f + (back + 1f) * Mathf.Pow(t - 1f, 3f) + back * Mathf.Pow(t - 1f, 2f);
			case EaseType.easeOutElastic:
				if (t <= 0f) return 0f;
				if (t >= 1f) return 1f;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
			default: return t;
		}
	}

	// A Catmull-Rom curve through the points, with an extra point beyond each end to shape the ends.
	private static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path.Length == 1)
		{
			return path[0];
		}
		Vector3[] points = new Vector3[path.Length + 2];
		Array.Copy(path, 0, points, 1, path.Length);
		points[0] = path[0] + (path[0] - path[1]);
		points[points.Length - 1] = path[path.Length - 1] + (path[path.Length - 1] - path[path.Length - 2]);

		int sections = path.Length - 1;
		int section = Mathf.Min(Mathf.FloorToInt(percent * sections), sections - 1);
		float u = percent * sections - section;
		Vector3 a = points[section], b = points[section + 1], c = points[section + 2], d = points[section + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	// The same table with its keys in lower case, as the callers' keys may be spelled either way.
	private static Hashtable Lower(Hashtable args)
	{
		Hashtable lower = new Hashtable(args.Count);
		foreach (DictionaryEntry entry in args)
		{
			lower[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		return lower;
	}

	private static float Float(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	private static bool Bool(Hashtable args, string key, bool fallback)
	{
		return args.ContainsKey(key) ? (bool)args[key] : fallback;
	}

	// An enum value, or its name in any case ("EaseOutCirc").
	private static T ParseEnum<T>(object value, T fallback) where T : struct
	{
		if (value is T)
		{
			return (T)value;
		}
		T parsed;
		if (value is string && Enum.TryParse((string)value, true, out parsed))
		{
			return parsed;
		}
		return fallback;
	}

	private static float[] Floats(object value)
	{
		if (value is Vector2)
		{
			Vector2 v = (Vector2)value;
			return new[] { v.x, v.y };
		}
		if (value is Vector3)
		{
			Vector3 v = (Vector3)value;
			return new[] { v.x, v.y, v.z };
		}
		if (value is Color)
		{
			Color c = (Color)value;
			return new[] { c.r, c.g, c.b, c.a };
		}
		return new[] { Convert.ToSingle(value) };
	}

	private static object Box(float[] f, Type type)
	{
		if (type == typeof(Vector2)) return new Vector2(f[0], f[1]);
		if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
		if (type == typeof(Color)) return new Color(f[0], f[1], f[2], f[3]);
		return f[0];
	}

	#endregion
}
