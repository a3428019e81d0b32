/*
 * Fills its QuestElement rows with the current quests each time it is enabled, and enables the ad
 * button for swapping quests only while some quest is not cleared. A rewarded video calls
 * ReplaceQuset, which picks new quests, redraws the rows and rechecks the notice icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestPopup : AnimationPopup {

    [SerializeField]
    private QuestElement[] questElements;
    [SerializeField]
    private Button adsButton;

    [SerializeField]
    private QuestNewIcon questNewIcon;

    public void OnEnable()
    {
        SetQuest();
    }

    public new void OnDestroy()
    {
        QuestDataContainer.ClearEvent -= CheckCanReplaceQuest;
    }

    public void Start()
    {
        QuestDataContainer.ClearEvent += CheckCanReplaceQuest;

        for (int i = 0; i < questElements.Length; ++i)
        {
            // Each row's own Clear also triggers the recheck, in addition to the container's
            // event.
            questElements[i].ClearEvent += CheckCanReplaceQuest;
        }

        CheckCanReplaceQuest();
    }

    public void SetQuest( )
    {
        for(int i = 0; i < questElements.Length; ++i)
        {
            // Row i shows slot i, so questElements must not outnumber NowQuest and ClearQuest.
            questElements[i].SetQuest(QuestDataContainer.NowQuest[i], QuestDataContainer.ClearQuest[i]);
        }
    }

    public void ReplaceQuset()
    {
        QuestDataContainer.SetQuest();
        SetQuest();
        questNewIcon.Check();
    }

    public void ShowRV()
    {
        MoPubAdManager.Instance.ShowRewardedVideo(() =>
        {
            ReplaceQuset();
        });
    }

    public void CheckCanReplaceQuest()
    {
        bool _isAllClear = true;
        // An empty ClearQuest counts as all clear and disables the button.
        for(int i = 0; i<QuestDataContainer.ClearQuest.Length; ++i)
        {
            if(!QuestDataContainer.ClearQuest[i])
            {
                _isAllClear = false;
            }
        }

        adsButton.interactable = !_isAllClear;
    }
}
