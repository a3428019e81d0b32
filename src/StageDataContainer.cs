/*
 * Merges stage enemy data from several inspector JSON blobs into one static list, parsing each
 * jsonNum once per run, and answers stage lookups against that list. Progress is kept in
 * ObscuredPrefs: the best score per stage, and the highest stage reached, which raises
 * StageUpEvent and a tracking event only when it grows. GetStageScore builds a three-entry ranking
 * from the player's best and the stage's gold, silver and bronze scores, and CheckMyRanking places
 * a score against it.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Linq;

public class StageDataContainer : MonoBehaviour
{
    [SerializeField, TextArea] private string json;
    [SerializeField] private int jsonNum;

    public static JsonObjectWrap<EnemyData> enemyData = new JsonObjectWrap<EnemyData>();
    /// <summary>
    /// Static list of jsonNum values already merged, so reloading a scene does not add them again.
    /// </summary>
    private static List<int> hadSetData = new List<int>();

    public static event Action StageUpEvent;

    void Awake()
    {
        for (int i = 0; i < hadSetData.Count; i++)
        {
            if (hadSetData[i] == jsonNum)
                return;
        }
        hadSetData.Add(jsonNum);
        JsonObjectWrap<EnemyData> loadStageData = JsonUtility.FromJson<JsonObjectWrap<EnemyData>>(json);
        // The parsed items are appended after the existing ones, and Union drops any entry that
        // Equals reports as a duplicate.
        EnemyData[] stageDatas = enemyData.Items.Select(o => o).Union(loadStageData.Items.Select(t => t)).ToArray();
        enemyData.Items = stageDatas;
    }

    public static EnemyData GetStageData(int _stageNum)
    {
        // Returns the first entry with that stage number, or null if none has it.
        for (int i = 0; i < enemyData.Items.Length; i++)
        {
            if (enemyData.Items[i].stageNum == _stageNum)
            {
                return enemyData.Items[i];
            }
        }
        return null;
    }

    public static int GetMaxStage()
    {
        // Starting from 0 means an empty list reports 0.
        int maxStage = 0;
        for (int i = 0; i < enemyData.Items.Length; i++)
        {
            if(maxStage < enemyData.Items[i].stageNum)
            {
                maxStage = enemyData.Items[i].stageNum;
            }
        }
        return maxStage;
    }

    public static void SetMyMaxScore(int _stage, int _score)
    {
        // Only improvements are written, so an equal or lower score changes nothing.
        int myMaxScore = ObscuredPrefs.GetInt("MaxScore_" + _stage, 0);
        if (myMaxScore < _score)
        {
            ObscuredPrefs.SetInt("MaxScore_" + _stage, _score);
            ObscuredPrefs.Save();
        }
    }

    public static int GetMyMaxScore(int _stage)
    {
        return ObscuredPrefs.GetInt("MaxScore_" + _stage, 0);
    }

    public static void SetNowStage(int _stage)
    {
        // Stage 1 counts as reached by default. Only a higher stage is saved, tracked once under a
        // key such as _STAGE5, and announced.
        int nowStage = ObscuredPrefs.GetInt("NowStage", 1);
        if (nowStage < _stage)
        {
            AppsFlyerEvneDorTraker.TrackRichEventOnce($"_STAGE{_stage}");
            ObscuredPrefs.SetInt("NowStage", _stage);
            ObscuredPrefs.Save();
            StageUpEvent?.Invoke();
        }
    }

    public static int GetNowStage()
    {
        return ObscuredPrefs.GetInt("NowStage", 1);
    }

    public static int CheckMyRanking(int _stage, int _score)
    {
        int[] integerScore = GetStageScore(_stage);

        // A tie reaches the place, so a score equal to entry 0 ranks 1. A score below all three
        // entries ranks 4.
        if (_score >= integerScore[0])
        {
            return 1;
        }
        else if (_score >= integerScore[1])
        {
            return 2;
        }
        else if (_score >= integerScore[2])
        {
            return 3;
        }
        else
        {
            return 4;
        }
    }

    public static int[] GetStageScore(int _stage)
    {
        EnemyData data = GetStageData(_stage);

        int myMax = GetMyMaxScore(data.stageNum);

        bool[] isTaken = new bool[3] { false, false, false };

        int myIndex = -1;

        int[] integerScore = new int[3] { 0, 0, 0 };

        // A medal score keeps its slot only if it is strictly above the stored best, so on a tie
        // the player takes the slot.
        if (data.score_gold > myMax)
        {
            isTaken[0] = true;
            integerScore[0] = data.score_gold;
        }

        if (data.score_silver > myMax)
        {
            isTaken[1] = true;
            integerScore[1] = data.score_silver;
        }

        if (data.score_bronze > myMax)
        {
            isTaken[2] = true;
            integerScore[2] = data.score_bronze;
        }

        // The first free slot takes the player's best, and the loop stops there. If all three
        // slots are taken, myIndex stays -1 and the medal scores are returned unchanged.
        for (int i = 0; i < isTaken.Length; i++)
        {
            if (!isTaken[i])
            {
                myIndex = i;
                isTaken[i] = true;

                switch (i)
                {
                    case 0:
                        integerScore[0] = myMax;
                        break;
                    case 1:
                        integerScore[1] = myMax;
                        break;
                    case 2:
                        integerScore[2] = myMax;
                        break;
                }
                break;
            }
        }

        // Assuming gold ≥ silver ≥ bronze, medals shift down below the player's entry and the
        // lowest drops out. Gold 1000, silver 800, bronze 500 with a best of 900 give [1000, 900,
        // 800], and a best of 1200 gives [1200, 1000, 800].
        if (myIndex == 0)
        {
            integerScore[1] = data.score_gold;
            integerScore[2] = data.score_silver;
        }
        if (myIndex == 1)
        {
            integerScore[2] = data.score_silver;
        }

        return integerScore;
    }
}
