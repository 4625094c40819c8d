using UnityEngine;

/// <summary>
/// The banner of the results screen announcing the medal of the run: the medal pops in with the
/// medal's name under it. A run without a medal shows the banner's no-medal text and no medal.
/// The name is the localized text of "Medal_" followed by the medal type, e.g. "Medal_gold".
/// </summary>
public class ChallengeBannerMedal : MonoBehaviour
{
	[SerializeField]
	private ChallengeMedal _Medal;

	[SerializeField]
	private UILabel _MedalNameLabel;

	[SerializeField]
	private float _PopScale = 1.35f;

	[SerializeField]
	private float _PopTime = 0.45f;

	private Vector3 _OriginalMedalScale;
	private bool _HasOriginalScale;

	public void SetMedalType(MedalType medalType)
	{
		_Medal.SetMedalType(medalType);

		if (_MedalNameLabel != null)
		{
			_MedalNameLabel.text = Localization.Get("Medal_" + medalType.ToString());
		}

		if (medalType != MedalType.none)
		{
			PopMedal();
		}
	}

	/// <summary>
	/// The scale is taken once, so every pop starts from the medal's real size even when an earlier
	/// pop was cut short. ignoretimescale keeps it moving while the game is slowed or paused.
	/// </summary>
	private void PopMedal()
	{
		GameObject medalObject = _Medal.gameObject;

		if (!_HasOriginalScale)
		{
			_OriginalMedalScale = medalObject.transform.localScale;
			_HasOriginalScale = true;
		}

		iTween.StopByName(medalObject, "MedalPop");
		medalObject.transform.localScale = _OriginalMedalScale;
		iTween.ScaleFrom(medalObject, iTween.Hash("scale", _OriginalMedalScale * _PopScale, "time", _PopTime,
			"name", "MedalPop", "easetype", iTween.EaseType.easeOutElastic, "ignoretimescale", true));
	}
}
