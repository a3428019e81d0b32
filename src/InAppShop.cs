/*
 * Handles shop actions: each Ask method opens the shared InAppPopup with a price and a Buy method
 * as its callback, and each Buy method changes shells or tickets and then calls SetBought.
 * SetBought stores the BuyInapp flag and raises the static BoughtEvent. Ad rewards go through
 * adsPopp, which only shows the reward message.
 */
using UnityEngine;
using Home;
using CodeStage.AntiCheat.ObscuredTypes;

public class InAppShop : MonoBehaviour
{
    [SerializeField]
    private InAppPopup inAppPopup;
    [SerializeField]
    private InAppPopup adsPopp;

    [SerializeField]
    private AnimationPopup restorePopup;

    public static event System.Action BoughtEvent;

    public void ShowRV_Tieckt()
    {
        // The ticket is granted only inside the rewarded-video callback.
        MoPubAdManager.Instance.ShowRewardedVideo(() =>
        {
            GetAdsTicket();
        });
    }

    public void GetAdsTicket()
    {
        TicketData.Instance.AddTicket(1, true);
        adsPopp.OpenPopup();
        adsPopp.Init_Ads(E_QuestReward.Ticket, 1);
    }

    public void AskBuyTicket_1()
    {
        inAppPopup.OpenPopup();
        // Step 1 picks the sprite, offering 3 tickets for 1500 shells, and BuyTicket_1 runs on
        // confirm.
        inAppPopup.Init(E_QuestReward.Ticket,1, 3, 1500, BuyTicket_1);
    }

    public void SetBought()
    {
        ObscuredPrefs.SetBool("BuyInapp", true);
        ObscuredPrefs.Save();

        if (BoughtEvent != null)
        {
            BoughtEvent();
        }
    }

    public void AskBuyTicket_2()
    {
        inAppPopup.OpenPopup();
        inAppPopup.Init(E_QuestReward.Ticket, 2, 10, 4500, BuyTicket_2);
    }

    public void BuyTicket_1()
    {
        // With fewer than 1500 shells nothing is bought or flagged; exactly 1500 buys and leaves
        // 0.
        if (MoneyData.Pear < 1500)
        {
            return;
        }

        MoneyData.Addpear(-1500);
        TicketData.Instance.AddTicket(3, true);
        SetBought();
    }

    public void BuyTicket_2()
    {
        if (MoneyData.Pear < 4500)
        {
            return;
        }

        MoneyData.Addpear(-4500);
        TicketData.Instance.AddTicket(10, true);
        SetBought();
    }

    public void GetAdsPear()
    {
        // Grants 100 shells immediately, with no ad call in this method.
        MoneyData.Addpear(100);
        adsPopp.OpenPopup();
        adsPopp.Init_Ads(E_QuestReward.Pear, 100);
    }

    public void AskBuyPear_1()
    {
        inAppPopup.OpenPopup();
        inAppPopup.Init(E_QuestReward.Pear, 1, 5000, 0, BuyPear_1);
    }

    public void AskBuyPear_2()
    {
        inAppPopup.OpenPopup();
        inAppPopup.Init(E_QuestReward.Pear,2, 10000, 0, BuyPear_2);
    }

    public void BuyPear_1()
    {
        MoneyData.Addpear(5000);
        SetBought();
    }

    public void BuyPear_2()
    {
        MoneyData.Addpear(10000);
        SetBought();
    }

    public void Restore()
    {
        // Opens the restore popup right after the RestorePurchases call returns.
        IapManager.Instance.RestorePurchases();
        restorePopup.OpenPopup();
    }
}
