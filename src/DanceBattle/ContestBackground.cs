/*
 * Picks which stage backdrop is visible. On Start, a home-scene instance hides every backdrop
 * while StageDataContainer reports stage 1, and otherwise shows that stage's stage_background. A
 * contest instance uses DanceContestControl.StageData instead. SetStageBackground takes a 1-based
 * backdrop number and, outside the home scene, also toggles the rank floor.
 */
using UnityEngine;
using DanceBattle;

namespace DanceBattle
{
    public class ContestBackground : MonoBehaviour
    {
        [SerializeField]
        GameObject background;
        [SerializeField]
        GameObject[] stageBackgrounds;
        [SerializeField]
        GameObject rankFloor;
        [SerializeField]
        bool isHome;

        private void Start()
        {
            if (isHome)
            {
                if(StageDataContainer.GetNowStage() == 1)
                {
                    for (int i = 0; i < stageBackgrounds.Length; i++)
                        stageBackgrounds[i].SetActive(false);
                }
                else
                {
                    SetStageBackground(StageDataContainer.GetStageData(StageDataContainer.GetNowStage()).stage_background);
                }
            }
            else
            {
                SetStageBackground(DanceContestControl.StageData.stage_background);
            }
        }

        public void SetStageBackground(int _value)
        {
            // Converts the 1-based number to an array index; 0 or a number past
            // stageBackgrounds.Length leaves every backdrop off.
            _value -= 1;
            for (int i = 0; i < stageBackgrounds.Length; i++)
                if (i == _value)
                    stageBackgrounds[i].SetActive(true);
                else
                    stageBackgrounds[i].SetActive(false);

            if (isHome)
                return;
            // Indices 6 and 8, that is backdrop numbers 7 and 9, hide the rank floor.
            if (_value == 6 || _value == 8)
                rankFloor.SetActive(false);
            else
                rankFloor.SetActive(true);
        }

        public void SetBackground(bool _isActive)
        {
            background.SetActive(_isActive);

        }
    }
}
