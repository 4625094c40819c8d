/*
 * Moves its sprite by MoveAmt along local Y with an ease-out, fades the sprite out partway through
 * the move, and destroys the object when the move ends.
 */
using UnityEngine;

public class PlusOnePoint : MonoBehaviour {

	public float MoveAmt = -2f;
	public float TimeToMove = 3f;
	
	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("position",transform.localPosition + new Vector3(0,MoveAmt,0),
					"easetype",iTween.EaseType.easeOutCirc,
					"time",TimeToMove,"islocal",true,
					"oncomplete", "OnMoveComplete", "oncompletetarget",gameObject));
		
		// The fade starts at 40% of TimeToMove and lasts 0.5 s; with the default of 3 s it runs
		// from 1.2 s to 1.7 s.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "easetype", iTween.EaseType.easeOutCirc, 
                                                       "time", .5f, "delay", TimeToMove * .4f, "onupdate", "AlphaUpdate"));
	}
	
	private void AlphaUpdate(float alpha)
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
    	GetComponent<tk2dSprite>().color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMoveComplete()
	{
		Destroy (gameObject);
	}
    }
