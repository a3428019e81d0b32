/*
 * Purchase popup for a locked costume. OpenPopup stores the button, slot and value, then either
 * routes values above 1000 to the in-app variant or fills the name and price texts and dresses the
 * preview model with the offered item over base items in the other slots. Buy marks items bought
 * and re-enables the stored button; ClosePopup hides the model and the popup's parent.
 */
using UnityEngine;
using UnityEngine.UI;
public class DressBuyPopup : MonoBehaviour
{
    [SerializeField] private LepieDanceTest popupLepie = default;
    [SerializeField] private LepieCostumeSpawner[] lepieCostumeSpawner = default;

    [SerializeField] private Text dressNameText = default;
    private LanguageTransText dressNameTransText;
    [SerializeField] private Text dressCostText = default;
    private LanguageTransText dressCostTransText;
    [SerializeField] private Home.ToInApp toInApp = default;

    private Home.DressChoiceButton nowDressChoiceButton;
    private E_Dress nowDressType;
    private int nowDressValue;
    /// <summary>
    /// Price of the open item, set from the dress data in OpenPopup; Buy compares it with the
    /// player's balance.
    /// </summary>
    private int dressCost = 10;

    public void OpenPopup(Home.DressChoiceButton _button, E_Dress _e_dressType, int _dressValue)
    {
        popupLepie.gameObject.SetActive(true);
        nowDressChoiceButton = _button;
        nowDressValue = _dressValue;
        nowDressType = _e_dressType;
        // Values above 1000 skip the price lookup and take the in-app path.
        if (_dressValue > 1000)
        {
            OpenToInApp(_dressValue);
            return;
        }
        DressData dressData = DressDataContainer.SearchDress(_dressValue);
        dressCost = dressData.cost;
        dressNameTransText = new LanguageTransText(dressNameText, dressData.name_k, dressData.name_e);
        dressCostTransText = new LanguageTransText(dressCostText,
            "조개 <color=#0045ff>" + dressCost + "</color>개로 <color=#0045ff>"
             + dressData.name_k + "</color>을 구매하시겠습니까?",
            "Do you want to buy <color=#0045ff>" + dressData.name_e + "</color> for <color=#0045ff>" + dressCost + "</color> shells?");

        for (int i = 0; i < 4; i++)
        {
            // The chosen slot is skipped here and dressed last with the item on offer; the other
            // three get their slot's base value.
            if (i == (int)_e_dressType) continue;
            lepieCostumeSpawner[i].CostumeSpawn((E_Dress)i, Home.DressChoiceButton.GetDressValueToType((E_Dress)i));
        }
        lepieCostumeSpawner[(int)_e_dressType].CostumeSpawn(_e_dressType, _dressValue);
        popupLepie.Dance(0, 1000);
        this.transform.parent.gameObject.SetActive(true);
    }

    public void OpenToInApp(int _dressValue)
    {
        popupLepie.gameObject.SetActive(true);
        // The last digit picks the set: 1003 gives 3, and the four slots get 1003, 1253, 1503 and
        // 1753.
        int inappNum = _dressValue % 10;
        nowDressValue = _dressValue;
        for (int i = 0; i < 4; i++)
        {
            lepieCostumeSpawner[i].CostumeSpawn((E_Dress)i, inappNum + 1000 + i * 250);
        }
        popupLepie.Dance(0, 1000);
        this.transform.parent.gameObject.SetActive(true);
        dressNameText.text = "인앱 상품";
    }
    public void Buy()
    {
        if (nowDressValue > 1000)
        {
            // In-app sets are marked bought for all four slots with no balance check.
            int inappNum = nowDressValue % 10;
            for (int i = 0; i < 4; i++)
            {
                DressBoughtData.SetBoughtDress(inappNum + 1000 + i * 250, true);
            }
            if (nowDressChoiceButton != null)
            {
                nowDressChoiceButton.ActiveButton();
            }
            this.ClosePopup();
            return;
        }
        // With a balance below the price the pear shop opens and nothing is bought or deducted.
        if (MoneyData.Pear < dressCost)
        {
            toInApp.ToPear();
        }
        else
        {
            DressBoughtData.SetBoughtDress(nowDressValue, true);
            if (nowDressChoiceButton != null)
            {
                nowDressChoiceButton.ActiveButton();
            }

            MoneyData.Addpear(-dressCost);
        }
        this.ClosePopup();
    }
    public void ClosePopup()
    {
        popupLepie.gameObject.SetActive(false);
        if (nowDressValue < 1000)
        {
            // Replaces the price and the Korean name inside the cost text with "000" and "name",
            // so the text no longer carries the last item's values.
            dressCostText.text = dressCostText.text.Replace(dressCost.ToString(), "000");
            dressCostText.text = dressCostText.text.Replace(DressDataContainer.SearchDress(nowDressValue).name_k, "name");
        }
        this.transform.parent.gameObject.SetActive(false);
    }
}
