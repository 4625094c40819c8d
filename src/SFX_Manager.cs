/*
 * Plays named sound effects. Start copies the inspector's name and clip pairs into a dictionary.
 * PlaySound looks a name up there and passes the clip to Audio.PlayFX at the global SFX volume
 * scaled by a modifier. The Play methods for grouped effects pick one name from a fixed array
 * through PlayRandomSound, so those names make a sound only if matching entries exist in the
 * inspector list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SFXInfo
{
	public string _ClipName;
	public AudioClip _Clip;
}

public class SFXManager : SingletonBase<SFXManager> {
	
	
	[SerializeField]
	private SFXInfo[] _SFXClips;

	private Dictionary<string, AudioClip> soundList = new Dictionary<string, AudioClip>();
	
	private string[] _GridCracks = new string[] { "SFX_GridCrack1", "SFX_GridCrack2", "SFX_GridCrack3" };
	private string[] _BattleCrys = new string[] { "SFX_SlowMoBattleCry01", "SFX_SlowMoBattleCry02", "SFX_SlowMoBattleCry03", "SFX_SlowMoBattleCry04", "SFX_SlowMoBattleCry05" };
	private string[] _DeathCrys = new string[] { "SFX_DeathCry01", "SFX_DeathCry02", "SFX_DeathCry03" };
	private string[] _SwordHits = new string[] { "SFX_CrossingSwords", "SFX_CrossingSwords2", "SFX_CrossingSwords3" };
	private string[] _Taunts = new string[] {  "PlayerTaunt", "PlayerTaunt2", "PlayerTaunt3", "PlayerTaunt4", "PlayerTaunt5", "PlayerTaunt6", "PlayerTaunt7" };
	private string[] _ImpactDistortions = new string[] { "SFX_ImpactDistortion1", "SFX_ImpactDistortion2", "SFX_ImpactDistortion3" };
    private string[] _LavaHit = new string[] { "SFX_Lava_Hit", "SFX_Lava_Hit2", "SFX_Lava_Hit3" };
	private string[] _targetHitSounds = new string[] {"SFX_Target_HitTarget01", "SFX_Target_HitTarget02","SFX_Target_HitTarget03","SFX_Target_HitTarget04"};
	private string[] _touchAcidSounds = new string[] {"SFX_TouchAcid01", "SFX_TouchAcid02", "SFX_TouchAcid03"};
    private string[] _zonesBumpers = new string[]{"SFX_Zones_Bumper01", "SFX_Zones_Bumper02", "SFX_Zones_Bumper03"};
    
	// Use this for initialization
	void Start () 
	{
		if (_SFXClips != null && _SFXClips.Length > 0) {
			foreach (SFXInfo clipInfo in _SFXClips) {
				// Dictionary.Add throws on a repeated clip name, so each _ClipName must be unique;
				// lookups made before Start runs find nothing.
				soundList.Add(clipInfo._ClipName, clipInfo._Clip);
			}
		}
	}

	public void PlaySound(string keyName, float modifierVolume = 1f, bool forceOnlyOneSFX = false) 
	{
		// A null or empty name, or a name missing from the dictionary, plays nothing and reports
		// no error.
		if (!string.IsNullOrEmpty(keyName)) {
			AudioClip clip;
			if (soundList.TryGetValue(keyName, out clip)) {
				// With forceOnlyOneSFX set, a clip that is already playing is not started again;
				// otherwise the clip always plays. For example, SFXVolume 0.8 with modifier 0.5
				// gives a volume of 0.4.
				if (!forceOnlyOneSFX || (forceOnlyOneSFX && !Audio.IsSFXPlaying(clip))) {
					Audio.PlayFX(clip, gameObject, GameOptions.SFXVolume * modifierVolume);
				}
			}
		} else {
			
		}
	}

	public void PlayGridCrack()
	{
		PlayRandomSound(_GridCracks);
	}
	
	/// <summary>
	/// Plays the impact distortion.
	/// </summary>
	public void PlayImpactDistortion ()
	{
		PlayRandomSound(_ImpactDistortions);
	}
	
	public void PlayTargetHit()
	{
		PlayRandomSound(_targetHitSounds);
	}

	public void PlayBattleCry()
	{
		PlayRandomSound(_BattleCrys);
	}
	
	public void PlayRandomLavaHit()
	{
		PlayRandomSound(_LavaHit);
	}
	
	public void PlayAcidHit()
	{
		PlayRandomSound(_touchAcidSounds);
	}
	
	public void PlayDeathCry()
	{
		PlayRandomSound(_DeathCrys);
	}
	
	public void PlaySwordHit()
	{
		PlayRandomSound(_SwordHits);
	}
	
	public void PlayTaunt()
	{
		PlayRandomSound(_Taunts);
	}
	
	private void PlayRandomSound(string[] sfxList)
	{
		// Always plays at the full modifier volume and allows overlapping copies of the same clip.
		PlaySound(sfxList.RandomElement(), 1f, false);
	}
    
    public void PlayZonesBumper()
    {
        PlayRandomSound(_zonesBumpers);
    }

		
}
