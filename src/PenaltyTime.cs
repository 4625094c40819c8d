using UnityEngine;

/// <summary>
/// The "+Nsec" label of a challenge penalty: it rises from where the hit was and fades out, then
/// destroys itself.
/// </summary>
[RequireComponent(typeof(WorldSpaceLabel))]
public class PenaltyTime : MonoBehaviour
{
	[SerializeField]
	private float _LifeTime = 1.5f;

	/// <summary>
	/// World units risen over the life time.
	/// </summary>
	[SerializeField]
	private float _RiseDistance = 2f;

	private float _ElapsedTime;
	private WorldSpaceLabel _WorldSpaceLabel;
	private UILabel _Label;

	/// <summary>
	/// The world position of the hit, where the label starts.
	/// </summary>
	public Vector3 StartPosition { get; set; }

	private void Awake()
	{
		_WorldSpaceLabel = GetComponent<WorldSpaceLabel>();
		_Label = GetComponent<UILabel>();
	}

	private void Update()
	{
		_ElapsedTime += Time.deltaTime;
		float progress = Mathf.Clamp01(_ElapsedTime / _LifeTime);

		_WorldSpaceLabel.SetWorldPosition(StartPosition + Vector3.up * (_RiseDistance * progress));
		_Label.alpha = 1f - progress;

		if (_ElapsedTime >= _LifeTime)
		{
			Destroy(gameObject);
		}
	}
}
