/*
 * Round marker whose UISprite switches between a won sprite and the sprite it started with, and
 * which can be tinted, shown or hidden.
 */
using UnityEngine;

public class RoundIcon : MonoBehaviour
{
    private UISprite _SpriteComponent;

    private string _RoundWonSprite = "gui_statusBar_rounds_won";
    private string _OriginalSprite = "gui_statusBar_rounds";

    private void Start()
    {
        FindSprite();
    }

    void FindSprite()
    {
        // The lookup is lazy, so SetColor works even before Start. The original sprite name is
        // then read from the component, replacing the default string.
        if (_SpriteComponent == null)
        {
            _SpriteComponent = GetComponent<UISprite>();
            _OriginalSprite = _SpriteComponent.spriteName;
        }
    }

    private void SetSprite(string spriteName)
    {
        // Sprite changes are ignored until the component has been found.
        if (_SpriteComponent != null)
        {
            _SpriteComponent.spriteName = spriteName;
            _SpriteComponent.MakePixelPerfect();
        }
    }

    public void SetToRoundWon()
    {
        SetSprite(_RoundWonSprite);
    }

    public void SetToOriginal()
    {
        SetSprite(_OriginalSprite);
    }

    public void SetColor(Color colorToSet)
    {
        FindSprite();
        _SpriteComponent.color = colorToSet;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
