using UnityEngine;

/// <summary>
/// A medal icon: shows the sprite of the medal type it is given and hides itself for no medal.
/// The sprite names are the prefix followed by the medal type, e.g. "medal_gold".
/// </summary>
public class ChallengeMedal : MonoBehaviour
{
	[SerializeField]
	private UISprite _MedalSprite;

	[SerializeField]
	private string _SpriteNamePrefix = "medal_";

	private MedalType _MedalType = MedalType.none;

	public MedalType MedalType
	{
		get { return _MedalType; }
	}

	public void SetMedalType(MedalType medalType)
	{
		_MedalType = medalType;

		bool hasMedal = medalType != MedalType.none;

		if (_MedalSprite != null)
		{
			_MedalSprite.gameObject.SetActive(hasMedal);

			if (hasMedal)
			{
				_MedalSprite.spriteName = _SpriteNamePrefix + medalType.ToString();
			}
		}
	}
}
