using UnityEngine;

/// <summary>
/// The name of a carousel icon, shown below it while the icon is selected. Its widgets are drawn
/// just above the icon, following the icon's depth as it moves along the carousel.
/// </summary>
public class CarouselTitle : MonoBehaviour
{
    private UIWidget[] _Widgets;

    /// <summary>
    /// Looked up on first use, as the icon may hide the title before the title wakes.
    /// </summary>
    private UIWidget[] Widgets
    {
        get { return _Widgets ?? (_Widgets = GetComponentsInChildren<UIWidget>(true)); }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The first widget gets the depth and each further one the next depth up, so a background
    /// stays behind its text.
    /// </summary>
    public void SetDepth(int depth)
    {
        for (int i = 0; i < Widgets.Length; i++)
        {
            Widgets[i].depth = depth + i;
        }
    }
}
