/*
 * Shows a rank image with a colored shadow and plays a punch-scale animation each time it is
 * shown.
 */
using UnityEngine;
using System.Collections;

public class ScoreScreenRankSprite : MonoBehaviour {

	[SerializeField]
	private UISprite _MainSprite;
	
	[SerializeField]
	private UISprite _ShadowSprite;
		
	public void SetRank( int rank, Color shadowColor) {

		// Rank 2 gives gui_results_2 and gui_results_2_shadow.
		string rankString = "gui_results_" + rank;

		_MainSprite.spriteName = rankString;

		_ShadowSprite.spriteName = rankString + "_shadow";
		_ShadowSprite.color = shadowColor;
	}

	public void Show() {

		gameObject.SetActive(true);

		StartCoroutine( ScaleSprite() );
	}

	public void Hide() {
		gameObject.SetActive(false);
	}



	private IEnumerator ScaleSprite () {
		
		// Stopping the named tween and restoring the scale keeps a repeated Show from stacking
		// punches on a distorted scale.
		iTween.StopByName( gameObject, "RankSpriteScale");

		transform.localScale = Vector3.one;

		yield return new WaitForEndOfFrame();

		iTween.PunchScale(gameObject, iTween.Hash("name", "RankSpriteScale", "amount", new Vector3(1.5f, 1.5f, 1.5f), "time", .75f));
	}
}
