using System.Collections;
using UnityEngine;

/// <summary>
/// Dissolves a defeated player: every sprite of it fades out over _DissolveTime seconds. The
/// object itself stays (it is cleared with the match).
/// </summary>
public class PlayerDissolveController : MonoBehaviour
{
	[SerializeField]
	private float _DissolveTime = 1f;

	public void StartDissolve()
	{
		StopCoroutine("CRDissolve");
		StartCoroutine("CRDissolve");
	}

	private IEnumerator CRDissolve()
	{
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>(true);
		float[] startAlphas = new float[sprites.Length];
		for (int i = 0; i < sprites.Length; i++)
		{
			startAlphas[i] = sprites[i].color.a;
		}

		float elapsedTime = 0f;
		while (elapsedTime < _DissolveTime)
		{
			elapsedTime += Time.deltaTime;
			float remaining = 1f - Mathf.Clamp01(elapsedTime / _DissolveTime);
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].SetAlpha(startAlphas[i] * remaining);
			}
			yield return null;
		}
	}
}
