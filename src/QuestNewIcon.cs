/*
 * Shows a notice icon while any current quest has reached its target but is not cleared. Check
 * runs on Start and on each QuestDataContainer count or clear event, and OnDestroy unsubscribes
 * both.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestNewIcon : MonoBehaviour {

    [SerializeField]
    private Image icon;

    public void Start()
    {
        QuestDataContainer.CountEvent += Check;
        QuestDataContainer.ClearEvent += Check;
        Check();
    }

    public void OnDestroy()
    {
        QuestDataContainer.ClearEvent -= Check;
        QuestDataContainer.CountEvent -= Check;
    }

    public void Check()
    {
        bool _canGet = false;
        for (int i = 0; i < QuestDataContainer.NowQuest.Length; ++i)
        {
            // NowQuest[i] gives the quest id for the data lookup, while ClearQuest is indexed by
            // the slot i.
            if (QuestDataContainer.questDatas_s[QuestDataContainer.NowQuest[i]].questCount <= QuestDataContainer.QuestCount[(int)QuestDataContainer.questDatas_s[QuestDataContainer.NowQuest[i]].questType]
                    && !QuestDataContainer.ClearQuest[i])
            {
                _canGet = true;
            }
        }

        icon.gameObject.SetActive(_canGet);
    }
}
