/*
 * Holds eight passive skill levels in a lazily created singleton backed by the PlayerPrefs keys
 * "SkillLevel_0" to "SkillLevel_7". Every read of Instance reloads all levels from storage, so
 * values written into the array without SaveSkillLevel are lost on the next access, while LevelUp
 * saves at once. Levels are turned into upgrade costs through a per-skill base cost and growth
 * factor, into bonus fractions for gameplay, and into description text in Korean or English. A
 * skill's slot is found by casting E_SkillPassive to int.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class SkillData
{
    /// <summary>
    /// Created on the first access to Instance and never reset.
    /// </summary>
    private static SkillData instance;

    /// <summary>
    /// One slot per skill; the eight slots match the eight skills handled in the switches below.
    /// </summary>
    private int[] skillLevel = new int[8];

    public static SkillData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SkillData();
            }
            instance.LoadSkillLevel();
            return instance;
        }
    }

    public int[] SkillLevel
    {
        get
        {
            // Returns the live array, so changes made through it are seen by every getter until
            // the next Instance access reloads it.
            return skillLevel;
        }
    }

    public void SaveSkillLevel()
    {
        for (int a = 0; a < skillLevel.Length; a++)
        {
            PlayerPrefs.SetInt("SkillLevel_" + a, skillLevel[a]);
        }
        PlayerPrefs.Save();
    }

    public void LoadSkillLevel()
    {
        for (int a = 0; a < skillLevel.Length; a++)
        {
            // A missing key reads as 0, so on a fresh install every skill starts at level 0.
            skillLevel[a] = PlayerPrefs.GetInt("SkillLevel_" + a ,0);
        }
    }

    public int GetLevel(E_SkillPassive e_SkillPassive)
    {
        return skillLevel[(int)e_SkillPassive];
    }

    public int GetLevel(int _skillValue)
    {
        // The index is used as given; values outside 0 to 7 throw IndexOutOfRangeException.
        return skillLevel[_skillValue];
    }

    public void LevelUp(E_SkillPassive e_SkillPassive)
    {
        // No upper limit is checked, and the new level is written to storage at once.
        skillLevel[(int)e_SkillPassive]++;
        SaveSkillLevel();
    }

    /// <summary>
    /// Growth per level is 8% for most skills and 10% for the two percent-chance skills.
    /// </summary>
    public float GetCostFactor(E_SkillPassive e_SkillPassive)
    {
        switch (e_SkillPassive)
        {
            case E_SkillPassive.PerfectBonus:
                return 1.08f;
            case E_SkillPassive.GoodBonus:
                return 1.08f;
            case E_SkillPassive.DragBonus:
                return 1.08f;
            case E_SkillPassive.TabBonus:
                return 1.08f;
            case E_SkillPassive.MissGuardPercent:
                return 1.1f;
            case E_SkillPassive.RespawnPercent:
                return 1.1f;
            case E_SkillPassive.StageClearBonus:
                return 1.08f;
            case E_SkillPassive.AllPerfectBonus:
                return 1.08f;
            default:
                return 1.08f;
        }
    }

    /// <summary>
    /// The level-0 cost is 300 for most skills and 1100 for the two percent-chance skills.
    /// </summary>
    public int GetDefaultCost(E_SkillPassive e_SkillPassive)
    {
        switch (e_SkillPassive)
        {
            case E_SkillPassive.PerfectBonus:
                return 300;
            case E_SkillPassive.GoodBonus:
                return 300;
            case E_SkillPassive.DragBonus:
                return 300;
            case E_SkillPassive.TabBonus:
                return 300;
            case E_SkillPassive.MissGuardPercent:
                return 1100;
            case E_SkillPassive.RespawnPercent:
                return 1100;
            case E_SkillPassive.StageClearBonus:
                return 300;
            case E_SkillPassive.AllPerfectBonus:
                return 300;
            default:
                return 300;
        }
    }

    /// <summary>
    /// Each level counts as one whole percent, so level 5 gives 0.05.
    /// </summary>
    public float GetPerfectBonus()
    {
        return skillLevel[(int)E_SkillPassive.PerfectBonus] / 100f;
    }

    public int GetCost(E_SkillPassive e_SkillPassive)
    {
        int _cost = GetDefaultCost(e_SkillPassive);
        // Growth is compound: PerfectBonus at level 3 gives 1.08^3 ≈ 1.2597, so the cost is
        // (int)(300 × 1.2597) = 377. At level 0 the result is the base cost.
        float _factor = Mathf.Pow(GetCostFactor(e_SkillPassive), skillLevel[(int)e_SkillPassive]);
        if (skillLevel[(int)e_SkillPassive] > 0)
        {
            _cost = (int)(_cost * _factor);
        }
        else
        {
            _cost = GetDefaultCost(e_SkillPassive);
        }
        return _cost;
    }

    /// <summary>
    /// Uses the given level rather than the stored one, and each step adds the current cost times
    /// the full factor. For PerfectBonus at level 2 this goes 300 → 300 + 324 = 624 → 624 + 673 =
    /// 1297, and level 0 returns the base cost.
    /// </summary>
    public int GetCost(E_SkillPassive e_SkillPassive, int _level)
    {
        int _cost = GetDefaultCost(e_SkillPassive);
        float _factor = GetCostFactor(e_SkillPassive);
        for (int a = 0; a < _level; a++)
        {
            _cost = _cost + (int)(_cost * _factor);
        }
        return _cost;
    }

    public float GetGoodBonus()
    {
        return skillLevel[(int)E_SkillPassive.GoodBonus] / 100f;
    }

    public float GetDragBonus()
    {
        return skillLevel[(int)E_SkillPassive.DragBonus] / 100f;
    }

    public float GetTabBonus()
    {
        return skillLevel[(int)E_SkillPassive.TabBonus] / 100f;
    }

    /// <summary>
    /// Unlike the fraction getters, this returns the level itself as a percent, so level 3 means
    /// 3%.
    /// </summary>
    public float GetMissGuardPercent()
    {
        return skillLevel[(int)E_SkillPassive.MissGuardPercent];
    }

    public float GetRespawnPercent()
    {
        return skillLevel[(int)E_SkillPassive.RespawnPercent];
    }

    public float GetStageClearBonus()
    {
        // StageClearBonus at level 10 gives 0.1, which the description shows as 10%.
        return skillLevel[(int)E_SkillPassive.StageClearBonus] / 100f;
    }

    public float GetAllPerfectBonus()
    {
        return skillLevel[(int)E_SkillPassive.AllPerfectBonus] / 100f;
    }

    /// <summary>
    /// Returns null for any language other than Korea and English. Fractions are multiplied back to
    /// percent and printed with G7, which allows at most seven significant digits. The two chance
    /// skills are cast to int and shown as whole percents.
    /// </summary>
    public string GetSkillDescription(E_SkillPassive e_SkillPassive, E_Language _e_Language)
    {
        string _buffText = null;
        switch (_e_Language)
        {
            case E_Language.Korea:
                switch (e_SkillPassive)
                {
                    case E_SkillPassive.PerfectBonus:
                        _buffText = "별빛의 버프로 퍼펙트 판정 시 점수가 " + (GetPerfectBonus() * 100).ToString("G7") + "% 상승";
                        break;
                    case E_SkillPassive.GoodBonus:
                        _buffText = "달빛의 버프로 굿 판정 시 좋아요 점수가 " + (GetGoodBonus() * 100).ToString("G7") + "% 상승";
                        break;
                    case E_SkillPassive.DragBonus:
                        _buffText = "황금손을 장착한 레피는 드래그 할 때 점수가 " + (GetDragBonus() * 100).ToString("G7") + "% 상승";
                        break;
                    case E_SkillPassive.TabBonus:
                        _buffText = "탭 점수가 " + (GetTabBonus() * 100).ToString("G7") + "% 상승";
                        break;
                    case E_SkillPassive.MissGuardPercent:
                        _buffText = "매수한 심판이 레피의 미스를 " + (int)GetMissGuardPercent() + "%확률로 눈 감아줌";
                        break;
                    case E_SkillPassive.RespawnPercent:
                        _buffText = "관중의 환호를 받는 레피는 " + (int)GetRespawnPercent() + "%확률로 3개의 하트로 부활";
                        break;
                    case E_SkillPassive.StageClearBonus:
                        _buffText = "벼락부자 버프로 스테이지 클리어 시 조개를 " + (GetStageClearBonus() * 100).ToString("G7") + "%만큼 더 벌게 됨";
                        break;
                    case E_SkillPassive.AllPerfectBonus:
                        _buffText = "모두 퍼펙트를 맞았을 때 총 점수에 " + (GetAllPerfectBonus() * 100).ToString("G7") + "%만큼 추가점수";
                        break;
                }
                break;
            case E_Language.English:
                switch (e_SkillPassive)
                {
                    case E_SkillPassive.PerfectBonus:
                        _buffText = string.Format("Increase perfect score {0:G7}% with star power", GetPerfectBonus() * 100);
                        break;
                    case E_SkillPassive.GoodBonus:
                        _buffText = string.Format("Get 'good' {0:G7}% bonus score", GetGoodBonus() * 100);
                        break;
                    case E_SkillPassive.DragBonus:
                        _buffText = string.Format("Get 'drag' {0:G7}% bonus score", GetDragBonus() * 100);
                        break;
                    case E_SkillPassive.TabBonus:
                        _buffText = string.Format("Get 'tap' {0:G7}% bonus score", GetTabBonus() * 100);
                        break;
                    case E_SkillPassive.MissGuardPercent:
                        _buffText = string.Format("Turn a blind eye to 'miss' to {0}%", (int)GetMissGuardPercent());
                        break;
                    case E_SkillPassive.RespawnPercent:
                        _buffText = string.Format("Revival with 3 lifes chance to {0}%",(int)GetRespawnPercent());
                        break;
                    case E_SkillPassive.StageClearBonus:
                        _buffText = string.Format("Get {0:G7}% shells more when clear stage", GetStageClearBonus() * 100);
                        break;
                    case E_SkillPassive.AllPerfectBonus:
                        _buffText = string.Format("Get 'all perfect' {0:G7}% bonus score", GetAllPerfectBonus() * 100);
                        break;
                }
                break;
        }
        return _buffText;
    }
}
