using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the dance won in a solo lesson: icon, name and stars.
/// </summary>
public class SoloGetDancePopup : AnimationPopup
{
    [SerializeField] private Image danceIcon = default;
    [SerializeField] private Text danceName = default;
    [SerializeField] private UI_Stars stars = default;

    public void Init(int _danceValue)
    {
        DanceData danceData = DanceDataContainer.SearchDance(_danceValue);
        danceIcon.sprite = IconContainer.GetDanceIcon(_danceValue);
        danceName.text = danceData.GetName();
        stars.SetStarCount(danceData.star);
    }
}
