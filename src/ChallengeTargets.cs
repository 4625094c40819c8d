/*
 * A player-touched target: on contact it plays a hit sound, spawns hit particles, turns off its
 * trigger and glow, grows and fades out, marks itself broken and raises TargetBrokenEvent with
 * itself. When the growth tween ends it deactivates its game object, and RoundReset undoes each of
 * those changes.
 */
using UnityEngine;

public delegate void ChallengeTargetEvent(ChallengeTargets targetsBroken);

public class ChallengeTargets : MonoBehaviour{


	public event ChallengeTargetEvent TargetBrokenEvent;

	#region Auto Properties (1) 
	public bool IsBroken { get; private set; }
	#endregion Auto Properties 

	#region Fields (3) 
	public GameObject hitParticles;
	public float expandTime;
	public float expandAmt = 1.4f;
	/// <summary>
	/// Captured in Start so RoundReset can restore the size, since ScaleBy multiplies whatever
	/// scale the object has.
	/// </summary>
	private Vector3 originalScale;
	#endregion Fields 

	#region Unity Hooks (1) 
	void Start(){
		originalScale = transform.localScale;
		SingletonBase<WorldManager>.Instance.AddDynamicObject(gameObject);
	}
	#endregion Unity Hooks 

	#region Event Handling (3) 
	/// <summary>
	/// A broken target is put back whole: its growth and fade undone, its trigger and glow on again.
	/// </summary>
	private void RoundReset() {
        gameObject.SetActive(true);
		iTween.Stop(gameObject);
		transform.localScale = originalScale;
		iTween.ColorTo(gameObject, iTween.Hash("a", 1, "time", 0f, "includechildren", false));
		GetComponent<SphereCollider>().enabled = true;
		GetComponentInChildren<ParticleSystem>().enableEmission = true;
		IsBroken = false;
	}

	void OnTriggerEnter( Collider collider ){
        if (collider.gameObject.IsPlayerByTag() == true)
        {

			SingletonBase<SFXManager>.Instance.PlayTargetHit(); 

			Instantiate(hitParticles.gameObject,transform.position, Quaternion.identity);
			// The collider goes off first, so further player contact during the tween cannot break
			// the target again or raise the event twice.
			GetComponent<SphereCollider>().enabled = false;
			// ScaleBy multiplies the scale, e.g. expandAmt 1.4 takes a scale of 1 to 1.4; iTween
			// then calls OnExpandComplete by name on this object.
			iTween.ScaleBy (gameObject, iTween.Hash("amount", new Vector3(expandAmt,expandAmt,expandAmt), "time", expandTime, "oncomplete", "OnExpandComplete", "oncompletetarget", gameObject));
            GetComponentInChildren<ParticleSystem>().enableEmission = false;
			// The fade ends at 90% of expandTime, so the target is fully transparent just before
			// OnExpandComplete deactivates it.
			iTween.ColorTo (gameObject, iTween.Hash("a", 0, "time", expandTime * 0.9f, "includechildren", false));
			IsBroken = true;

			if (TargetBrokenEvent != null){
				TargetBrokenEvent(this);
			}
		}
	}
	
	void OnExpandComplete(){
		gameObject.SetActive(false);
	}
	#endregion Event Handling 
}
