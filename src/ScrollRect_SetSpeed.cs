using UnityEngine.UI;

/// <summary>
/// The ScrollRect that UI_FadeScroll scrolls.
/// </summary>
public class ScrollRect_SetSpeed : ScrollRect
{
}
