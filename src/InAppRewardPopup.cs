using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Grants and shows a roulette prize; closing it gives the roulette its buttons back.
/// </summary>
public class InAppRewardPopup : AnimationPopup
{
    [SerializeField] private Image rewardIcon = default;
    [SerializeField] private Text rewardText = default;
    [SerializeField] private Sprite pearSprite = default;
    [SerializeField] private Sprite ticketSprite = default;

    private Roulette roulette;

    /// <summary>
    /// Pears and tickets are paid by the amount in the reward's name, e.g. Pear_300 or Ticket_2; a
    /// costume prize is a random costume of the element's kind for this roulette.
    /// </summary>
    public void GetRouletteReward(Roulette _roulette, RouletteElement _element, bool _isAds)
    {
        roulette = _roulette;
        E_RouletteReward _reward = _element.E_RouletteReward;
        if (_reward >= E_RouletteReward.Hat)
        {
            int _dress = _element.GetRandomDress(_roulette.RouletteType);
            DressBoughtData.SetBoughtDress(_dress, true);
            DressData dressData = DressDataContainer.SearchDress(_dress);
            rewardIcon.sprite = IconContainer.GetDressIcon((E_Dress)(_reward - E_RouletteReward.Hat), _dress);
            rewardText.text = LanguageContainer.IsNowKorea() ? dressData.name_k + "을(를) 얻었습니다!" : "Get " + dressData.name_e + "!";
        }
        else
        {
            string _name = _reward.ToString();
            int _count = int.Parse(_name.Substring(_name.IndexOf('_') + 1));
            if (_reward < E_RouletteReward.Ticket_1)
            {
                MoneyData.Addpear(_count);
                rewardIcon.sprite = pearSprite;
                rewardText.text = LanguageContainer.IsNowKorea() ? "조개 " + _count + "개를 얻었습니다!" : "Get " + _count + " shells!";
            }
            else
            {
                TicketData.Instance.AddTicket(_count, true);
                rewardIcon.sprite = ticketSprite;
                rewardText.text = LanguageContainer.IsNowKorea() ? "티켓 " + _count + "개를 얻었습니다!" : "Get " + _count + " tickets!";
            }
        }
        OpenPopup();
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
        roulette.ToButton();
    }
}
