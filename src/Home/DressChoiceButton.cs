/*
 * A costume entry in the wardrobe, one per slot value. Start selects it through the dress
 * container when it is the worn item, fills name and cost for non-base items, records whether a
 * stage awards it as a bonus, and sets the locked or unlocked look. A locked item shows one of
 * four unlock routes: watched-ad progress, a stage reward marker, an in-app label, or a shell
 * price. Clicking a locked item opens the shop or the buy popup instead of selecting it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Home
{
    /// <summary>
    /// Re-listing IPointerClickHandler makes Unity's event system call this class's OnPointerClick
    /// instead of the base one.
    /// </summary>
    public class DressChoiceButton : ChoiceButton, IPointerClickHandler
    {
        [SerializeField] private E_Dress e_Dress = default;
        public E_Dress Get_E_Dress { get => e_Dress; }
        [SerializeField] private GameObject costText = default;
        [SerializeField] private Text cost = default;
        [SerializeField] private Text conditionText = default;
        private LanguageTransText conditionTransText;
        [SerializeField] private DressBuyPopup dressBuyPopup = default;
        [SerializeField] private Image bonusIcon = default;

        [Header("Ads\n")]
        [SerializeField] private int adsCount = 0;
        [SerializeField] private GameObject adsObejct = default;
        [SerializeField] private Text goalAdsText = default;
        private LanguageTransText goalAdsTransText;
        [SerializeField] private Text leftAdsText = default;

        [Header("Stage\n")]
        [SerializeField] private GameObject stageObject = default;
        [Header("INAPP")]
        [SerializeField] private ToInApp toInApp = default;
        [SerializeField] private GameObject inappText = default;
        /// <summary>
        /// A separate event from the base ChoiceEvent, raised only by this class's click handler on
        /// unlocked items.
        /// </summary>
        public event System.Action ChoiceEvent;
        private bool isBonusItem = false;
        private void Start()
        {
            // Calls the base Start so the icon is still set.
            base.Start();
            if (LepieCostumeSpawner.CostumeValue[(int)e_Dress] == buttonValue)
            {
                choiceButtonContainer.GetComponent<DressChoiceButtonContainer>().ChoiceButton(e_Dress, this);
            }
            // Slot base values (0, 250, 500, 750) get no dress data lookup, so their name and cost
            // texts stay as set in the scene.
            if (buttonValue - GetDressValueToType(e_Dress) != 0)
            {
                DressData dressData = DressDataContainer.SearchDress(buttonValue);

                buttonNameTransText = new LanguageTransText(buttonName,
                    dressData.name_k, dressData.name_e);
                cost.text = "" + dressData.cost;
            }
            // Must run before CheckDressBought, because ActiveButton reads isBonusItem to show the
            // condition text.
            isBonusItem = CheckBonusItem();
            CheckDressBought();
        }

        private void OnEnable()
        {
            // Rechecks ownership each time the button is enabled, so items bought while it was
            // hidden show unlocked.
            CheckDressBought();
        }

        public void InitAds()
        {
            // Watched-ad count is stored per costume under "Costume_<value>_Ads".
            int ads = ObscuredPrefs.GetInt("Costume_" + buttonValue + "_Ads", 0);
            adsObejct.SetActive(true);
            goalAdsText.text = "광고보기" + adsCount.ToString() + "회";
            goalAdsTransText = new LanguageTransText(goalAdsText, "광고보기" + adsCount.ToString() + "회", "Ads " + adsCount.ToString());
            leftAdsText.text = "(" + ads + "/" + adsCount + ")";
            costText.SetActive(false);
            buttonName.gameObject.SetActive(false);

        }
        public void ShowAds()
        {
            MoPubAdManager.Instance.ShowRewardedVideo(() => ShowAdsCallBack());
        }
        public void ShowAdsCallBack()
        {
            int ads = ObscuredPrefs.GetInt("Costume_" + buttonValue + "_Ads", 0);
            ads++;
            ObscuredPrefs.SetInt("Costume_" + buttonValue + "_Ads", ads);
            leftAdsText.text = "(" + ads + "/" + adsCount + ")";
            ObscuredPrefs.Save();

            // Example: with adsCount 3, the third completed video marks the costume bought and
            // unlocks the button.
            if (ads >= adsCount)
            {
                DressBoughtData.SetBoughtDress(buttonValue, true);
                ActiveButton();
            }
        }
        public void CheckStageCostume()
        {

            // Values above 10000 always show the stage marker; lower ones show it when any enemy's
            // reward_gold equals the value.
            if (ButtonValue > 10000)
            {
                stageObject.SetActive(true);
                costText.SetActive(false);
                buttonName.gameObject.SetActive(false);
                return;
            }
            EnemyData[] enemyDatas = StageDataContainer.enemyData.Items;
            for (int i = 0; i < enemyDatas.Length; i++)
            {
                if (enemyDatas[i].reward_gold == buttonValue)
                {
                    stageObject.SetActive(true);

                    costText.SetActive(false);
                    buttonName.gameObject.SetActive(false);
                }
            }

        }
        public override void SetButtonIcon()
        {
            if (buttonValue - GetDressValueToType(e_Dress) == 0)
            {
                return;
            }
            buttonIcon.sprite = IconContainer.GetDressIcon(e_Dress, ButtonValue);
        }

        public override void Dechoice()
        {
            outLine.color = Color.white;
            choicedImage.gameObject.SetActive(false);
        }

        public void CheckDressBought()
        {
            // The four base items are never locked; interactive keeps its default true.
            if (buttonValue == 0 || buttonValue == 250 || buttonValue == 500 || buttonValue == 750)
            {
                return;
            }
            if (DressBoughtData.GetBoughtDress(ButtonValue))
            {
                ActiveButton();
            }
            else
            {
                InacticeButton();
            }
        }

        public override void ActiveButton()
        {
            base.ActiveButton();
            bonusIcon.color = Color.white;
            costText.SetActive(false);
            adsObejct.SetActive(false);
            inappText.SetActive(false);
            buttonName.gameObject.SetActive(true);
            if (isBonusItem)
            {
                conditionText.gameObject.SetActive(true);
            }
        }

        public override void InacticeButton()
        {
            base.InacticeButton();
            bonusIcon.color = Color.black;
            costText.SetActive(true);
            conditionText.gameObject.SetActive(false);
            // Ad unlocks take precedence; the stage check runs only for items with no ad goal.
            if (adsCount > 0)
            {
                InitAds();
            }
            else
            {
                CheckStageCostume();
            }
            // Values from 1001 to 9999 replace the price with the in-app label, whichever route
            // ran above.
            if (buttonValue > 1000 && buttonValue < 10000)
            {
                costText.SetActive(false);
                inappText.SetActive(true);
            }
        }
        public bool CheckBonusItem()
        {
            EnemyData[] enemyDatas = StageDataContainer.enemyData.Items;
            for (int i = 0; i < enemyDatas.Length; i++)
            {
                // The first enemy whose bonus is this costume supplies the stage number for the
                // condition label.
                if (enemyDatas[i].bonus_kind == "Costume" && enemyDatas[i].bonus_num == buttonValue)
                {
                    bonusIcon.gameObject.SetActive(true);
                    conditionTransText = new LanguageTransText(conditionText,
                        "스테이지 " + enemyDatas[i].stageNum + " 보너스",
                        "Stage " + enemyDatas[i].stageNum + " bonus");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Base value of each slot's range; unknown types fall back to 0.
        /// </summary>
        public static int GetDressValueToType(E_Dress _e_Dress)
        {
            switch (_e_Dress)
            {
                case E_Dress.hat:
                    return 0;
                case E_Dress.cloth:
                    return 250;
                case E_Dress.shoes:
                    return 500;
                case E_Dress.acc:
                    return 750;
                default:
                    return 0;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Unlocked items are selected through the slot-aware overload on the dress container.
            if (interactive)
            {
                ChoiceEvent?.Invoke();
                choiceButtonContainer.GetComponent<DressChoiceButtonContainer>().ChoiceButton(e_Dress, this);
            }
            else if (ButtonValue < 10000)
            {
                // Reached only for locked values below 10000: 1001 to 9999 go to the in-app dress
                // shop, the rest to the buy popup; locked values of 10000 and above only play the
                // sound.
                if (ButtonValue > 1000)
                {
                    toInApp.ToDress();
                }
                else
                {
                    dressBuyPopup.OpenPopup(this, e_Dress, buttonValue);
                }
            }
            SoundControl.PlaySound(E_SoundType.ButtonTouch);
        }
    }



}
