/*
 * Shows one quest row in one of three states: cleared, reward ready, or in progress with a count.
 * SetQuest loads the quest by index from QuestDataContainer.questDatas_s and builds two-language
 * texts. Clear marks the quest cleared, grants the reward, saves, and raises ClearEvent, which
 * QuestPopup listens to.
 */
using UnityEngine;
using Home;
using UnityEngine.UI;

public class QuestElement : MonoBehaviour {

    [Header("Normal")]
    [SerializeField]
    private Text questNameText;
    private LanguageTransText questNameTransText;
    [SerializeField]
    private Text questProgressText;
    [SerializeField]
    private Text rewardText;
    private LanguageTransText rewardTransText;
    [SerializeField]
    private Button thisButton;

    [Header("Reward")]
    [SerializeField]
    private Button rewardGetButton;
    [SerializeField]
    private Text getRewardText;
    private LanguageTransText getRewardTransText;

    [Header("Cleared")]
    [SerializeField]
    private Text clearQuestNameText;
    private LanguageTransText clearQuestNameTransText;
    [SerializeField]
    private GameObject clearObj;

    public event System.Action ClearEvent;

    private QuestData nowQuestData;
    /// <summary>
    /// Stays -1 until SetQuest runs; Clear passes it to SetClearQuest.
    /// </summary>
    private int nowQuestIndex = -1;

    public void SetQuest(int _questIndex, bool _isClear)
    {
        nowQuestIndex = _questIndex;
        nowQuestData = QuestDataContainer.questDatas_s[_questIndex];

        // setQuest text
        questNameTransText = new LanguageTransText(questNameText, nowQuestData.questName, nowQuestData.questName_e);
        rewardTransText = new LanguageTransText(rewardText, nowQuestData.GetRewardText(true), nowQuestData.GetRewardText(false));
        getRewardTransText = new LanguageTransText(getRewardText, string.Format("{0} 받기",nowQuestData.GetRewardText(true)), string.Format("Get {0}", nowQuestData.GetRewardText(false)));
        clearQuestNameTransText = new LanguageTransText(clearQuestNameText, nowQuestData.questName, nowQuestData.questName_e);

        // set parts 
        if(_isClear)
        {
            // Cleared rows leave the progress text and reward button as they were.
            clearObj.SetActive(true);
        }
        else
        {
            // The reward is ready once progress for this quest's type reaches the target: a count
            // of 5 with target 5 shows the button and (5/5), while 4 hides it and shows (4/5).
            if (nowQuestData.questCount <= QuestDataContainer.QuestCount[(int)nowQuestData.questType])
            {
                clearObj.SetActive(false);
                rewardGetButton.gameObject.SetActive(true);
                questProgressText.text = "(" + QuestDataContainer.QuestCount[(int)nowQuestData.questType].ToString() 
                    + "/" + nowQuestData.questCount + ")";
            }
            else
            {
                clearObj.SetActive(false);
                rewardGetButton.gameObject.SetActive(false);
                questProgressText.text = "(" + QuestDataContainer.QuestCount[(int)nowQuestData.questType].ToString() 
                    + "/" + nowQuestData.questCount + ")";
            }
        }
    }

    public void AddAdsQuest()
    {

    }

    /// <summary>
    /// Must follow SetQuest, since it uses the stored quest data and index.
    /// </summary>
    public void Clear()
    {
        QuestDataContainer.SetClearQuest(nowQuestIndex);

        rewardGetButton.gameObject.SetActive(false);
        clearQuestNameText.text = nowQuestData.questName;
        clearObj.SetActive(true);
        clearQuestNameTransText = new LanguageTransText(clearQuestNameText, nowQuestData.questName, nowQuestData.questName_e);

        nowQuestData.GetReward();

        // Quest data is saved only after the clear flag and the reward are applied.
        QuestDataContainer.SaveQuestData();

        if(ClearEvent != null)
        {
            ClearEvent();
        }
    }
}
