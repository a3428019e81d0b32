/*
 * Drives the shop's confirm and reward popup: Init sets a sprite, builds a two-language purchase
 * question and keeps the purchase callback, Init_Ads shows an ad reward message, and Apply runs
 * the stored callback then closes. Each LanguageTransText gets the discript label, then the Korean
 * text, then the English text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    public class InAppPopup : AnimationPopup
    {
        [SerializeField]
        private Image icon;
        [SerializeField]
        private Text discript;
        private LanguageTransText discriptTransText;

        [SerializeField]
        private Sprite[] ticketSprites;
        [SerializeField]
        private Sprite[] pearSprites;

        /// <summary>
        /// Set only by Init and called by Apply, so Apply needs an Init on this popup beforehand.
        /// </summary>
        private System.Action buyInappDelegate;

        public void Init(E_QuestReward _e_QuestReward, int _rewardStep,int _rewardCount, float _cost,System.Action _buyInappFunc)
        {
            buyInappDelegate = _buyInappFunc;
            switch (_e_QuestReward)
            {
                case E_QuestReward.Pear:
                    // _rewardStep indexes the sprite array directly, so it must lie within
                    // pearSprites or ticketSprites.
                    icon.sprite = pearSprites[_rewardStep];
                    discriptTransText = new LanguageTransText(discript, string.Format("조개 {0}개를 <color=#0045ff>{1}$</color>에 구매 하시겠습니까?", _rewardCount,_cost), string.Format("Buy {0} shells to {1}$?", _rewardCount, _cost));
                    break;
                case E_QuestReward.Ticket:
                    icon.sprite = ticketSprites[_rewardStep];
                    // Ticket prices are in shells, so the cost is shown as a shell count rather
                    // than dollars.
                    discriptTransText = new LanguageTransText(discript, string.Format("티켓 {0}개를 <color=#0045ff>{1}조개</color>에 구매 하시겠습니까?", _rewardCount,_cost), string.Format("Buy {0} Ticket to {1}shells?", _rewardCount, _cost));
                    break;
            }
        }

        /// <summary>
        /// Ad rewards always use the first sprite of each array and do not set buyInappDelegate.
        /// </summary>
        public void Init_Ads(E_QuestReward _e_QuestReward, int _rewardCount)
        {
            switch (_e_QuestReward)
            {
                case E_QuestReward.Pear:
                    icon.sprite = pearSprites[0];
                    discript.text = string.Format("광고를 보고 <color=#0045ff>조개 {0}개</color>를 얻었습니다.", _rewardCount);
                    discriptTransText = new LanguageTransText(discript, string.Format("광고를 보고 <color=#0045ff>조개 {0}개</color>를 얻었습니다.", _rewardCount), string.Format("Get {0} shells!", _rewardCount));
                    break;
                case E_QuestReward.Ticket:
                    icon.sprite = ticketSprites[0];
                    discriptTransText = new LanguageTransText(discript, string.Format("광고를 보고 <color=#0045ff>티켓 {0}개</color>를 얻었습니다.", _rewardCount), string.Format("Get {0} ticket!", _rewardCount));
                    break;
            }
        }

        public void Apply()
        {
            // Runs the stored purchase before closing the popup.
            buyInappDelegate();
            ClosePopup();
        }
    }
}
