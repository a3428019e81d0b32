/*
 * Holds the daily quest state in static arrays: five quest indexes picked from the inspector list,
 * their cleared flags, and a progress counter per E_QuestType. All of it is stored in
 * ObscuredPrefs with today's month and day. Awake publishes the inspector list and runs CheckDay,
 * which resets and re-rolls the quests when the saved date differs from today; otherwise
 * LoadQuestData restores the saved arrays once per run. AddQuestCount and SetClearQuest update
 * progress and raise events for listeners.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class QuestDataContainer : MonoBehaviour
{
    [SerializeField] QuestData[] questDatas;

    public static QuestData[] questDatas_s = new QuestData[20];

    /// <summary>
    /// One counter per E_QuestType name, indexed by the enum's integer value.
    /// </summary>
    private static int[] questCount = new int[Enum.GetNames(typeof(E_QuestType)).Length];
    public static int[] QuestCount => questCount;

    private static int[] nowQuest = new int[5];
    private static bool[] clearQuest = new bool[5];

    public static event Action<int[]> AddQuestEvent;
    public static event Action ClearEvent;
    public static event Action CountEvent;

    public static int[] NowQuest => nowQuest;
    public static bool[] ClearQuest => clearQuest;

    private static bool isLoaded = false;

    public void Awake()
    {
        // This must come before CheckDay, because a reset re-rolls quests using
        // questDatas_s.Length as the range.
        questDatas_s = questDatas;
        CheckDay();
        if (!isLoaded)
        {
            LoadQuestData();
        }
    }

    public static void AddQuestCount(E_QuestType _questType)
    {
        Debug.Log(_questType.ToString());
        // Counts are not capped at the quest target, and each call also saves all quest data.
        questCount[(int)_questType]++;
        AddQuestEvent?.Invoke(questCount);
        SaveQuestData();
        CountEvent?.Invoke();
    }

    public static void SetQuest()
    {        
        bool isSame = false;
        // Cleared slots keep their quest, and the rest are marked -1 so they get re-rolled.
        for (int j = 0; j < nowQuest.Length; j++)
        {
            if (!clearQuest[j])
            {
                nowQuest[j] = -1;
            }
            Debug.Log(nowQuest[j]);
        }

        // Each open slot draws a random index. If the draw duplicates another slot, i is
        // decremented so the same slot draws again. Every slot can only find a distinct index if
        // questDatas_s holds at least five entries.
        for (int i = 0; i < nowQuest.Length; i++)
        {
            isSame = false;


            if (nowQuest[i] == -1)
            {
                nowQuest[i] = UnityEngine.Random.Range(0, questDatas_s.Length);
               
                for (int j = 0; j < nowQuest.Length; j++)
                {
                    if (i != j && nowQuest[i] == nowQuest[j])
                    {
                        isSame = true;
                    }
                }
                
            }

            if(isSame)
            {
                nowQuest[i] = -1;
                --i;
            }
            else
            {
                Debug.Log(isSame);
            }
        }
        SaveQuestData();
    }

    public static void SetClearQuest(int _questNum)
    {
        // Marks every slot that holds _questNum, which is a quest index, not a slot number.
        for (int i = 0; i < nowQuest.Length; i++)
        {
            if (nowQuest[i] == _questNum)
            {
                clearQuest[i] = true;
            }
        }
        ClearEvent?.Invoke();
    }

    public static void ReSetQuest()
    {
        // Flags and counters are cleared first so that SetQuest treats all five slots as open.
        for (int i = 0; i < clearQuest.Length; i++)
        {
            clearQuest[i] = false;
        }

        for (int i = 0; i < questCount.Length; i++)
        {
            questCount[i] = 0;
        }
        SetQuest();
    }

    public static void SaveQuestData()
    {
        for (int i = 0; i < nowQuest.Length; i++)
        {
            ObscuredPrefs.SetInt("NowQuest_" + i, nowQuest[i]);
        }

        for (int i = 0; i < clearQuest.Length; i++)
        {
            ObscuredPrefs.SetBool("ClearQuest_" + i, clearQuest[i]);
        }
        
        for (int i = 0; i < questCount.Length; i++)
        {
            ObscuredPrefs.SetInt("QuestCount_" + i, questCount[i]);
        }
       

        // Stamps today's month and day, which CheckDay compares against on the next start.
        ObscuredPrefs.SetInt("Today_M", System.DateTime.Today.Month);
        ObscuredPrefs.SetInt("Today_D", System.DateTime.Today.Day);

        ObscuredPrefs.Save();
    }

    public static void LoadQuestData()
    {
        // On a new day loading is skipped, because CheckDay has already reset and re-rolled the
        // quests.
        if (CheckDay())
            return;
        for (int i = 0; i < nowQuest.Length; i++)
        {
            nowQuest[i] = ObscuredPrefs.GetInt("NowQuest_" + i);
        }
        for (int i = 0; i < clearQuest.Length; i++)
        {
            clearQuest[i] = ObscuredPrefs.GetBool("ClearQuest_" + i);
        }
        for (int i = 0; i < questCount.Length; i++)
        {
            questCount[i] = ObscuredPrefs.GetInt("QuestCount_" + i);
        }
        isLoaded = true;

    }

    public static bool CheckDay()
    {
        // A mismatch in either month or day counts as a new day. On the first run the stored 0
        // never equals a real month, so the quests reset immediately.
        if (ObscuredPrefs.GetInt("Today_M", 0) != System.DateTime.Today.Month || ObscuredPrefs.GetInt("Today_D", 0) != System.DateTime.Today.Day)
        {
            ReSetQuest();
            return true;
        }
        return false;
    }
}
