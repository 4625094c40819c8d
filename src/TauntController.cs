/*
 * Plays a taunt on demand with a cooldown and counts each taunt toward an achievement tracker.
 * Taunt activates the object and, when allowed, counts the taunt, plays the sound and the
 * animation clip, then blocks further taunts. Update unblocks taunting once more than _TauntDelay
 * seconds have built up, and sets every sprite's alpha to _AlphaValue on every frame.
 */
using UnityEngine;

public class TauntController : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite[] _TauntSprites;
	
	[SerializeField]
	private string _AnimationClip;
	
	[SerializeField]
	private float _AlphaValue;
	
	private float _ElapsedTime;
	private bool _AllowTaunt = true;
		
	[SerializeField]
	private float _TauntDelay = 2.5f;
	
	private InGameAchievementTracker _TauntTracker;
	
	private void Start()
	{
		SetSpriteAlpha( 0.0f );
		_TauntTracker = new InGameAchievementTracker( AchievementName.ComeAtMeBro, 25 );
	}
	
	private void SetSpriteAlpha( float alphaValue )
	{
		if ( _TauntSprites == null )
			return;
		
		foreach ( tk2dSprite sprite in _TauntSprites )
		{
			sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, alphaValue );
		}
	}
	
	public void SetColor( Color targetColor )
	{
		if ( _TauntSprites != null )
		{
			foreach ( tk2dSprite sprite in _TauntSprites )
			{
				sprite.color = targetColor;
			}			
		}
	}
	
	private void Update()
	{
		if ( ! _AllowTaunt )
		{
			_ElapsedTime += Time.deltaTime;
			if ( _ElapsedTime > _TauntDelay )
			{
				_AllowTaunt = true;
				_ElapsedTime = 0.0f;
			}
		}
		
		// Alpha is rewritten every frame, so an alpha passed through SetColor lasts only until the
		// next Update.
		SetSpriteAlpha( _AlphaValue );
	}
	
	public void Taunt()
	{
		gameObject.SetActive( true );
		
		// A taunt during the cooldown still activates the object but counts nothing and plays
		// nothing.
		if ( _AllowTaunt )
		{			
			_TauntTracker.IncrementValue();
			_AllowTaunt = false;
			SFXManager.Instance.PlayTaunt();
			if ( animation != null )
				animation.Play( _AnimationClip );
		}
	}
	
	private void TauntComplete()
	{
	}
}
