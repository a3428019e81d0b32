/*
 * Tracks one chosen button per dress slot, applies the button's costume to the spawner for that
 * slot, and opens the first scroll tag on Start.
 */
using UnityEngine;
namespace Home
{
    public class DressChoiceButtonContainer : ChoiceButtonContainer
    {
        [SerializeField]
        private LepieCostumeSpawner[] lepieCostumeSpawners;
        [SerializeField]
        private UI_ScrollTagList uI_ScrollTagList;

        /// <summary>
        /// One chosen button per E_Dress slot, indexed by the enum value, so there are four slots.
        /// </summary>
        private DressChoiceButton[] nowDressChoiceButtons = new DressChoiceButton[4];

        public void Start()
        {
            uI_ScrollTagList.TagOn(0);
        }

        public void ChoiceButton(DressChoiceButton _button)
        {
            base.ChoiceButton(_button);
        }

        public void ChoiceButton(E_Dress _e_Dress,DressChoiceButton _button)
        {
            // The spawner index and costume come from the button's own E_Dress, while the tracked
            // slot below uses the _e_Dress argument.
            lepieCostumeSpawners[(int)(_button.Get_E_Dress)].SetHomeCostume(_button.Get_E_Dress, _button.ButtonValue);

            // Deselects the previous button in the slot before storing the new one, so only one
            // button per slot shows as chosen; choosing the same button again calls Dechoice and
            // then Choice on it.
            if (nowDressChoiceButtons[(int)_e_Dress] != null)
            {
                nowDressChoiceButtons[(int)_e_Dress].Dechoice();
            }

            nowDressChoiceButtons[(int)_e_Dress] = _button;

            if (nowDressChoiceButtons[(int)_e_Dress] != null)
            {
                nowDressChoiceButtons[(int)_e_Dress].Choice();
            }
        }
    }
}
