/*
 * Fills and shows the dance info popup from a chosen dance button: star count on every star
 * widget, the dance icon and number, the button's name on every name label, and the score looked
 * up by dance value. Dance value 0 opens with the practice button disabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class DanceIndexPopup : MonoBehaviour
{
    [SerializeField] private Button practiceButton = default;
    [SerializeField] private Image danceIcon = default;
    [SerializeField] private Text danceNum = default;
    [SerializeField] private Text danceScore = default;
    [SerializeField] private Text[] danceNameText = default;
    [SerializeField] private UI_Stars[] ui_Stars = default;


    public void OpenPopup(Home.DanceChoiceButton _button)
    {
        SetStars(_button.Get_E_Star);
        danceIcon.sprite = IconContainer.GetDanceIcon(_button.ButtonValue);
        danceNum.text = _button.ButtonValue.ToString();
        if (_button.ButtonValue == 0)
        {
            practiceButton.interactable = false;
        }
        else
        {
            practiceButton.interactable = true;
        }
        SetIndex(_button);
        this.gameObject.SetActive(true);
    }

    private void SetStars(E_Star _e_star)
    {
        for (int i = 0; i < ui_Stars.Length; i++)
        {
            // Every star widget gets the same count, taken from the enum's integer value.
            ui_Stars[i].SetStarCount((int)_e_star);
        }
    }

    private void SetIndex(Home.DanceChoiceButton _button)
    {
        for (int i = 0; i < danceNameText.Length; i++)
        {
            danceNameText[i].text = _button.ButtonName.text;
        }
        // The score comes from the dance data, not from the button's own score text.
        danceScore.text = DanceDataContainer.SearchDance(_button.ButtonValue).score.ToString();
    }
    public void ClosePopup()
    {
        this.gameObject.SetActive(false);
    }
}
