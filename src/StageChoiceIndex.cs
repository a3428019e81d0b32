/*
 * Fills the stage bonus panel from EnemyData. A bonus_num of 0 clears the name, icon and effect
 * and returns. Otherwise it shows the effect and, for "Costume" or "Dance", looks up the item to
 * set its localized name and icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageChoiceIndex : MonoBehaviour
{
    [SerializeField] private Text bonusNameText;
    [SerializeField] private Image bonusIcon;
    [SerializeField] private Text bonusEffectText;

    private DressData dressData;
    private DanceData danceData;

    public void SetIndex(EnemyData _data)
    {
        if (_data.bonus_num == 0)
        {
            bonusEffectText.text = string.Empty;

            bonusIcon.sprite = null;

            bonusNameText.text = string.Empty;

            return;
        }

        // Set before the kind switch, so it applies to any kind, e.g. "10%" shows "+10%".
        bonusEffectText.text = "+" + _data.bonus_effect;

        // Any other kind leaves the name and icon from the previous call.
        switch (_data.bonus_kind)
        {
            case "Costume":
                dressData = DressDataContainer.SearchDress(_data.bonus_num);

                // NowLanguage 0 selects the Korean name.
                if(LanguageContainer.NowLanguage == 0)
                {
                    bonusNameText.text = dressData.name_k;
                }
                else
                {
                    bonusNameText.text = dressData.name_e;
                }

                // Uses the same slot ranges as the costume code elsewhere. A num of 1000 or more
                // leaves the previous icon.
                if (dressData.num < 250)
                {
                    bonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.hat, dressData.num);
                }
                else if (dressData.num < 500)
                {
                    bonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.cloth, dressData.num);
                }
                else if (dressData.num < 750)
                {
                    bonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.shoes, dressData.num);
                }
                else if (dressData.num < 1000)
                {
                    bonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.acc, dressData.num);
                }
                break;
            case "Dance":
                danceData = DanceDataContainer.SearchDance(_data.bonus_num);

                if (LanguageContainer.NowLanguage == 0)
                {
                    bonusNameText.text = danceData.name_k;
                }
                else
                {
                    bonusNameText.text = danceData.name_e;
                }

                bonusIcon.sprite = IconContainer.GetDanceIcon(danceData.num);
                break;

        }
    }
}
