using UnityEngine;

/// <summary>
/// Switches the camera's screen effects on and off as the options say, and punches the chromatic
/// aberration on a heavy hit.
/// </summary>
public class PostEffectController : SingletonBase<PostEffectController>
{
	/// <summary>
	/// The screen effect components on the cameras (scanlines, distortion, ...).
	/// </summary>
	[SerializeField]
	private MonoBehaviour[] _Effects;

	/// <summary>
	/// Aberration strength right after a punch; it falls back to zero over _PunchTime seconds.
	/// </summary>
	[SerializeField]
	private float _PunchAmount = 1f;

	[SerializeField]
	private float _PunchTime = 0.3f;

	private static bool _IsEffectEnabled = true;

	private float _ChromaticAberration;

	/// <summary>
	/// Applies the option to the effects in the scene; an effect controller that wakes later picks
	/// it up in Start.
	/// </summary>
	public static void SetEffectEnabled(bool isEnabled)
	{
		_IsEffectEnabled = isEnabled;

		PostEffectController controller = Instance;
		if (controller != null)
		{
			controller.ApplyEffectState();
		}
	}

	private void Start()
	{
		ApplyEffectState();
	}

	private void ApplyEffectState()
	{
		if (_Effects == null)
		{
			return;
		}

		foreach (MonoBehaviour effect in _Effects)
		{
			if (effect != null)
			{
				effect.enabled = _IsEffectEnabled;
			}
		}
	}

	/// <summary>
	/// Sets the aberration to its punch strength; it then fades out. Does nothing while the
	/// effects are off.
	/// </summary>
	public void PunchChromaticAberration()
	{
		if (!_IsEffectEnabled)
		{
			return;
		}

		_ChromaticAberration = _PunchAmount;
	}

	private void Update()
	{
		if (_ChromaticAberration > 0f)
		{
			_ChromaticAberration = Mathf.MoveTowards(_ChromaticAberration, 0f, _PunchAmount / _PunchTime * Time.deltaTime);
		}
	}
}
