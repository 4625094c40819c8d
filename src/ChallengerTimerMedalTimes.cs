using UnityEngine;
using System.Linq;

/**
 * ChallengeTimerMedalTimes is responsible for displaying the time required to achieve the next medal, along
 * with the medal type that would be earned in UIViewChallenge. (I.E. 00:10 (SILVER) )
 */
public class ChallengerTimerMedalTimes : MonoBehaviour
{
    [SerializeField]
    GameTimerChallengeMode _ChallengeGameTimer;
    [SerializeField]
    ChallengeMedal _ChallengeMedal;
    [SerializeField]
    UILabel _TargetMedalLabel;

	[SerializeField] float punchScaleAmount;
	[SerializeField] float punchScaleTime;

    MedalTimes _CurrentLevelTimes;

    /// <summary>
    /// This holds the previous frame's time, so each medal-loss effect fires only on the frame the
    /// time crosses a threshold.
    /// </summary>
    float lastTime;

    public void SetLevelMedalTimes(MedalTimes levelTimes)
    {
        _CurrentLevelTimes = levelTimes;
    }

    /// <summary>
    /// SetLevelMedalTimes must be called before the first Update, or _CurrentLevelTimes is null.
    /// </summary>
    void Update()
    {
        var time = _ChallengeGameTimer.GetTimeInSeconds();
        CheckMedalTime(time);
    }

    void Start() {
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The thresholds are assumed to increase: platinum &lt; gold &lt; silver &lt; bronze. The
    /// comparisons are strict, so a frame landing exactly on a threshold value triggers no
    /// transition, and a single frame jumping past two thresholds skips the middle one.
    /// </summary>
    void CheckMedalTime(float time)
    {
        var medalType = _CurrentLevelTimes.GetMedalType(time);

        // Set the current medal to the next medal available to the user
        _ChallengeMedal.SetMedalType(medalType);

        // If the user is less than the next medal time, set the time for next medal time to the next medal that they would get
        if (time < _CurrentLevelTimes.platinum)
            _TargetMedalLabel.text = StringFormatter.FormatGameTime(_CurrentLevelTimes.platinum);

        // If the user goes over the time required to earn platinum, set the next medal time to the time required to earn gold
		// Punchscale that text as well and play an audio Sound effect.
        else if (lastTime < _CurrentLevelTimes.platinum && time > _CurrentLevelTimes.platinum && time < _CurrentLevelTimes.gold)
        {
            PunchScale();
            SFXManager.Instance.PlaySound("SFX_MedalTimeExpire_LosePlatinum", 1f, false);
            _TargetMedalLabel.text = StringFormatter.FormatGameTime(_CurrentLevelTimes.gold);
        }

        // If the player goes over the time required to earn gold medal, set the next medal time to silver medal time.
		// Punchscale that text as well and play an audio Sound effect.
        else if (lastTime < _CurrentLevelTimes.gold && time > _CurrentLevelTimes.gold && time < _CurrentLevelTimes.silver)
        {
            PunchScale();
            SFXManager.Instance.PlaySound("SFX_MedalTimeExpire_LoseGold", 1f, false);
            _TargetMedalLabel.text = StringFormatter.FormatGameTime(_CurrentLevelTimes.silver);
        }

        // If the player goes over the time to earn silver medal, set the next medal time to the bronze medal time
		// Punchscale that text as well and play an audio Sound effect.
        else if (lastTime < _CurrentLevelTimes.silver && time > _CurrentLevelTimes.silver && time < _CurrentLevelTimes.bronze)
        {
            PunchScale();
            SFXManager.Instance.PlaySound("SFX_MedalTimeExpire_LoseSilver", 1f, false);
            _TargetMedalLabel.text = StringFormatter.FormatGameTime(_CurrentLevelTimes.bronze);
        }

        // If the player goes over the time required to earn bronze, remove the bronze time label from the medal icon
		// Punchscale that text as well and play an audio Sound effect.
        else if (lastTime < _CurrentLevelTimes.bronze && time > _CurrentLevelTimes.bronze)
        {
            PunchScale();
            SFXManager.Instance.PlaySound("SFX_MedalTimeExpire_LoseBronze", 1f, false);
            _TargetMedalLabel.text = string.Empty;
        }

        lastTime = time;
	}

	private void PunchScale() {
		Vector3 punchScale = new Vector3(punchScaleAmount, punchScaleAmount, punchScaleAmount);
		// The fixed iTween name means every punch on this object shares that name.
		iTween.PunchScale(gameObject, iTween.Hash("amount", punchScale, "time", punchScaleTime, "name", "fadeInCostume"));
	}
}
