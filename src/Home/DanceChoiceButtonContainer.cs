/*
 * Home dance list container. On enable and on start it opens the tab for the star rank of the
 * current home dance, using rank 1 when that dance is 0, and scrolls that tab toward the dance.
 * Choosing a button also updates the practice button and makes the model dance the choice.
 * Practice hands the selected value to the practice scene, and ShowDanceIndex opens the info popup
 * for it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace Home
{
    public class DanceChoiceButtonContainer : ChoiceButtonContainer
    {
        [SerializeField] private LepieDanceTest lepieDance = default;
        [SerializeField] private Button practiceButton = default;
        [SerializeField] private DanceIndexPopup danceIndexPopup = default;
        [SerializeField] private UI_ScrollTagList uI_ScrollTagList = default;
        [SerializeField] private DanceCollectUI danceCollectUI = default;
        [SerializeField] private ScrollRect[] danceScroll = default;
        private void OnEnable()
        {
            SetChoiceDanceFage();
        }

        private void Start()
        {
            SetChoiceDanceFage();
        }

        public void SetChoiceDanceFage()
        {
            int star;
            if (LepieDanceTest.GetHomeDanceValue == 0)
            {
                star = 1;
            }
            else
            {
                star = DanceDataContainer.SearchDance(LepieDanceTest.GetHomeDanceValue).star;
            }
            // Tabs are zero-based, star ranks one-based.
            uI_ScrollTagList.TagOn(star - 1);
            switch (star)
            {
                case 1:
                    // Dances of a rank start at (rank - 1) * 100; integer division by 5 turns the
                    // offset into a row, and the float divisor spreads it over the tab's height.
                    // Example: 215 at rank 3 gives 15 / 5 = 3, 3 / 11 ≈ 0.27, value ≈ 0.73.
                    danceScroll[0].verticalScrollbar.value = 1f - (((LepieDanceTest.GetHomeDanceValue - ((star - 1) * 100)) / 5) / 6f);
                    break;
                case 2:
                    danceScroll[1].verticalScrollbar.value = 1f - (((LepieDanceTest.GetHomeDanceValue - ((star - 1) * 100)) / 5) / 8f);
                    break;
                case 3:
                    danceScroll[2].verticalScrollbar.value = 1f - (((LepieDanceTest.GetHomeDanceValue - ((star - 1) * 100)) / 5) / 11f);
                    break;
                case 4:
                    danceScroll[3].verticalScrollbar.value = 1f - (((LepieDanceTest.GetHomeDanceValue - ((star - 1) * 100)) / 5) / 11f);
                    break;
                case 5:
                    danceScroll[4].verticalScrollbar.value = 1f - (((LepieDanceTest.GetHomeDanceValue - ((star - 1) * 100)) / 5) / 7f);
                    break;
            }
        }


        /// <summary>
        /// Tracks the last state so the bounce plays only when the button changes from disabled to
        /// enabled.
        /// </summary>
        private bool beforePracticeActive = false;
        private ChoiceButton nowDanceChoiceButton;
        public override void ChoiceButton(ChoiceButton _button)
        {
            base.ChoiceButton(_button);
            nowDanceChoiceButton = _button;
            SetPracticeButton(_button.ButtonValue);
            lepieDance.HomeDance(_button.ButtonValue);
        }

        public void SetPracticeButton(int _buttonValue)
        {
            // Dance 0 disables practice and resets the flag so a later real dance bounces again.
            if (_buttonValue == 0)
            {
                practiceButton.interactable = false;
                beforePracticeActive = false;
            }
            else
            {
                if (!beforePracticeActive)
                {
                    practiceButton.GetComponent<UI_BBoing>().Bboing();
                }
                practiceButton.interactable = true;
                beforePracticeActive = true;
            }
        }

        public void Practice()
        {
            // Stored in a static field, which keeps its value across the scene load.
            DancePracticeControl.PracticeDance = nowButton.ButtonValue;
            SceneManager.LoadScene("DancePractice");
        }
        public void ShowDanceIndex()
        {
            danceIndexPopup.OpenPopup(nowDanceChoiceButton.GetComponent<DanceChoiceButton>());
        }
    }
}
