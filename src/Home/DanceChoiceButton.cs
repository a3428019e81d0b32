/*
 * A dance entry in the home list. Start hooks CheckInApp to clicks, selects itself if it is the
 * current home dance, and fills name and score from dance data. It shows the new-item icon once
 * for the dance stored in getDance. Locked dances grey out, and clicking one opens the in-app shop
 * or, when none is set, a preview.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Home
{
    public class DanceChoiceButton : ChoiceButton
    {
        /// <summary>
        /// Value of a just-obtained dance; -1 means none, and the matching button resets it after
        /// showing its icon once.
        /// </summary>
        public static int getDance = -1;
        [SerializeField] private E_Star e_Star = default;
        public E_Star Get_E_Star { get => e_Star; }
        [SerializeField] private Text score = default;

        [SerializeField] private GameObject getIcon = default;
        [SerializeField] private GameObject inappText = default;
        [SerializeField] private GameObject inappIcon = default;
        [SerializeField] private ToInApp toInApp = default;
        [SerializeField] private DancePreview dancePreviewPopup = default;

        public void Start()
        {
            base.Start();
            ChoiceEvent += CheckInApp;
            if (LepieDanceTest.GetHomeDanceValue == buttonValue)
            {
                choiceButtonContainer.ChoiceButton(this);
            }
            buttonNameTransText = new LanguageTransText(buttonName, DanceDataContainer.SearchDance(buttonValue).name_k, DanceDataContainer.SearchDance(buttonValue).name_e);
            CheckDanceBought();
            score.text = DanceDataContainer.SearchDance(buttonValue).score.ToString();
            if (buttonValue == getDance)
            {
                getIcon.SetActive(true);
                getDance = -1;
            }
            else
            {
                getIcon.SetActive(false);
            }
        }

        public override void SetButtonIcon()
        {
            buttonIcon.sprite = IconContainer.GetDanceIcon(buttonValue);
        }

        public void CheckDanceBought()
        {
            // Dance 0 is never checked, so it stays interactive.
            if (buttonValue == 0)
            {
                return;
            }
            if (DanceBoughtData.GetHadDance(buttonValue))
            {
                ActiveButton();
                inappText.SetActive(false);
                inappIcon.gameObject.SetActive(true);
                score.gameObject.SetActive(true);
            }
            else
            {
                InacticeButton();

                // Only locked values above 1000 swap the score for the in-app label.
                if (buttonValue > 1000)
                {
                    inappText.SetActive(true);
                    score.gameObject.SetActive(false);
                    inappIcon.gameObject.SetActive(false);
                }
            }
        }

        public void CheckInApp()
        {
            // Runs before the base click handler's interactive check, so here it acts only on
            // locked buttons.
            if (!interactive)
            {
                if (toInApp != null)
                {
                    toInApp.ToDance();
                }
                else
                {
                    dancePreviewPopup.OpenPopup();
                    dancePreviewPopup.Init(buttonValue);
                }
            }
        }
    }


}
