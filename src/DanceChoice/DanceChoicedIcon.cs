/*
 * Draws one selected-dance slot: its icon and localized name, plus a removal button that the next
 * mouse press closes unless SetNotClose has been turned on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DanceChoice
{
    public class DanceChoicedIcon : MonoBehaviour
    {
        [SerializeField]
        GameObject dechoiceButton;
        [SerializeField]
        Image iconImage;
        [SerializeField]
        Text danceName;
        bool isOn;
        bool notClose;

        public void SetImage(int _dance)
        {
            iconImage.sprite = IconContainer.GetDanceIcon(_dance);
            // -1 marks an empty slot: the name is blanked, though the icon is still fetched from
            // IconContainer for -1.
            if (_dance != -1)
            {
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                    danceName.text = DanceDataContainer.SearchDance(_dance).name_k;
                else
                    danceName.text = DanceDataContainer.SearchDance(_dance).name_e;
            }
            else danceName.text = string.Empty;
        }

        public void DeChoiceButton(bool _isActive)
        {
            dechoiceButton.SetActive(_isActive);
            isOn = _isActive;
        }

        private void LateUpdate()
        {
            // Checked in LateUpdate, so the press is tested once per frame after all Update calls.
            if(!notClose && Input.GetMouseButtonDown(0) && isOn)
            {
                DeChoiceButton(false);
                
            }
        }

        public void SetNotClose(bool _isActive)
        {
            notClose = _isActive;
        }
    }
}
