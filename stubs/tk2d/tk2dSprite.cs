// Stand-in for 2D Toolkit's tk2dSprite: holds its colour and sprite id; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	// Sprite names get ids in the order they are first asked for, shared by all sprites.
	private static readonly List<string> _SpriteNames = new List<string>();

	public Color color = Color.white;
	public int spriteId;

	public int GetSpriteIdByName(string name)
	{
		int id = _SpriteNames.IndexOf(name);
		if (id < 0)
		{
			_SpriteNames.Add(name);
			id = _SpriteNames.Count - 1;
		}
		return id;
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public void SetAlpha(float alpha)
	{
		color.a = alpha;
	}
}
