/*
 * Tracks the character's level and experience, persisted in PlayerPrefs under the keys Level and
 * NowXp. The Instance getter reloads both values from PlayerPrefs on every access and recomputes
 * the threshold, so any in-memory change not yet saved is replaced. AddXP carries surplus
 * experience across as many level-ups as it covers and then saves.
 */
using UnityEngine;
using System;

public class LepieXP : MonoBehaviour
{
    int maxXp;
    int nowXp;
    int lepieLevel = 1;

    public int LepieLevel => lepieLevel;
    public int MaxXp => maxXp;
    public int NowXp => nowXp;

    private static LepieXP instance;

    public event Action<int> LevelUpEvent;
    public event Action<int> AddXpEvent;

    public static LepieXP Instance
    {
        get
        {
            // Compares the reference: Unity's == null holds for a MonoBehaviour made with new.
            if (ReferenceEquals(instance, null))
            {
                instance = new LepieXP();
            }
            instance.lepieLevel = PlayerPrefs.GetInt("Level", 1);
            instance.nowXp = PlayerPrefs.GetInt("NowXp", 0);
            instance.maxXp = instance.GetMaxXp(instance.lepieLevel);
            return instance;
        }
    }

    public void AddXP(int _xp)
    {
        nowXp += _xp;

        // At level 1 the threshold is (int)(10 * 1.1) = 11. Adding 25 from 0 leaves 14 at level 2,
        // whose threshold (int)(10 * 1.21) = 12 leaves 2 at level 3, where the threshold is 13.
        while (nowXp >= maxXp)
        {
            nowXp -= maxXp;
            LevelUp();
        }
        // Neither event is raised here.
        PlayerPrefs.SetInt("Level", lepieLevel);
        PlayerPrefs.SetInt("NowXp", nowXp);
    }

    public void LevelUp()
    {
        lepieLevel++;
        maxXp = GetMaxXp(lepieLevel);
    }

    public int GetMaxXp(int _level)
    {
        // Each level band has its own base and growth rate. For example, level 10 gives (int)(15 *
        // 1.1^10) = 38. The fallback of 1000 applies only to a value outside the five parts.
        switch (GetLevelPart(_level))
        {
            case E_LevelPart.Part_1:
                return (int)(10f * Mathf.Pow(1.1f, _level));
            case E_LevelPart.Part_2:
                return (int)(15f * Mathf.Pow(1.1f, _level));
            case E_LevelPart.Part_3:
                return (int)(12f * Mathf.Pow(1.12f, _level));
            case E_LevelPart.Part_4:
                return (int)(20f * Mathf.Pow(1.1f, _level));
            case E_LevelPart.Part_5:
                return (int)(20f * Mathf.Pow(1.11f, _level));
        }

        return 1000;
    }

    public E_LevelPart GetLevelPart(int _level)
    {
        // The bands are levels below 10, 10 to 19, 20 to 34, 35 to 44, and 45 and up, so levels
        // below 1 also fall in part 1.
        if (_level < 10)
        {
            return E_LevelPart.Part_1;
        }
        if (_level < 20)
        {
            return E_LevelPart.Part_2;
        }
        if (_level < 35)
        {
            return E_LevelPart.Part_3;
        }
        if (_level < 45)
        {
            return E_LevelPart.Part_4;
        }
        return E_LevelPart.Part_5;
    }
}
