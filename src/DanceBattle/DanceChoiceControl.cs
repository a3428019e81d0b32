using UnityEngine;
using UnityEngine.UI;

namespace DanceBattle
{
    /// <summary>
    /// Picks the three dances of a contest round from the ten deck slots. Dances played in an
    /// earlier round of the same battle stay locked.
    /// </summary>
    public class DanceChoiceControl : MonoBehaviour
    {
        /// <summary>
        /// The deck, -1 for an empty slot. DanceChoiceContainer copies a valid deck in; on the first
        /// read of a run it holds the deck saved under "DanceDeck_0" to "DanceDeck_9".
        /// </summary>
        private static int[] danceList;
        public static int[] DanceList
        {
            get
            {
                if (danceList == null)
                {
                    danceList = new int[10];
                    for (int i = 0; i < danceList.Length; i++)
                        danceList[i] = PlayerPrefs.GetInt("DanceDeck_" + i.ToString(), -1);
                }
                return danceList;
            }
        }

        [SerializeField]
        private Image[] danceIcons;
        [SerializeField]
        private GameObject[] choiceMarks;
        [SerializeField]
        private GameObject[] lockImages;
        [SerializeField]
        private Image[] choiceIcons;
        [SerializeField]
        private Button startButton;

        private int[] choiceDanceNums = new int[3] { -1, -1, -1 };
        private bool[] isLocked = new bool[10];

        public int[] ChoiceDanceNums { get { return choiceDanceNums; } }

        public event System.Action<int[]> ChangeChoiceDanceNumEvent;
        public event System.Action<int> TutorialEvent;

        private void Start()
        {
            for (int i = 0; i < danceIcons.Length; i++)
            {
                danceIcons[i].gameObject.SetActive(DanceList[i] != -1);
                if (DanceList[i] != -1)
                    danceIcons[i].sprite = IconContainer.GetDanceIcon(DanceList[i]);
            }
        }

        /// <summary>
        /// Deck slot button: chooses the slot's dance, or un-chooses it if already chosen. Empty and
        /// locked slots do nothing, nor does a fourth choice.
        /// </summary>
        public void ChoiceDance(int _slot)
        {
            int _dance = DanceList[_slot];
            if (_dance == -1 || isLocked[_slot])
                return;

            int _index = System.Array.IndexOf(choiceDanceNums, _dance);
            if (_index != -1)
            {
                // Later choices move up, so the chosen dances stay packed to the front in order.
                for (int i = _index; i < choiceDanceNums.Length - 1; i++)
                    choiceDanceNums[i] = choiceDanceNums[i + 1];
                choiceDanceNums[choiceDanceNums.Length - 1] = -1;
            }
            else
            {
                _index = System.Array.IndexOf(choiceDanceNums, -1);
                if (_index == -1)
                    return;
                choiceDanceNums[_index] = _dance;
                if (_index == 0 && TutorialEvent != null)
                    TutorialEvent(0);
            }

            SetChoiceUI();
            if (ChangeChoiceDanceNumEvent != null)
                ChangeChoiceDanceNumEvent(choiceDanceNums);
        }

        public void ResetChoice()
        {
            for (int i = 0; i < choiceDanceNums.Length; i++)
                choiceDanceNums[i] = -1;
            SetChoiceUI();
        }

        /// <summary>
        /// Locks every deck slot holding one of these dances for the rest of the battle.
        /// </summary>
        public void Lock(int[] _dances)
        {
            for (int i = 0; i < DanceList.Length; i++)
            {
                if (DanceList[i] != -1 && System.Array.IndexOf(_dances, DanceList[i]) != -1)
                    isLocked[i] = true;
            }
            SetChoiceUI();
        }

        private void SetChoiceUI()
        {
            for (int i = 0; i < choiceMarks.Length; i++)
            {
                choiceMarks[i].SetActive(DanceList[i] != -1 && System.Array.IndexOf(choiceDanceNums, DanceList[i]) != -1);
                lockImages[i].SetActive(isLocked[i]);
            }

            for (int i = 0; i < choiceIcons.Length; i++)
            {
                choiceIcons[i].gameObject.SetActive(choiceDanceNums[i] != -1);
                if (choiceDanceNums[i] != -1)
                    choiceIcons[i].sprite = IconContainer.GetDanceIcon(choiceDanceNums[i]);
            }

            startButton.interactable = System.Array.IndexOf(choiceDanceNums, -1) == -1;
        }
    }
}
