/*
 * Serializable per-stage record holding names, tiered rival scores and names in two languages,
 * rewards and a bonus. It also holds three rival outfits per costume slot that change daily. The
 * outfit arrays fill lazily: the first getter read compares the saved day and month for this stage
 * with today. On a mismatch it rolls and saves new random ids, otherwise it loads the saved ones.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class EnemyData
{
    public int stageNum;
    public string stageName;
    public string stageName_e;
    public int[] costumeValue;

    public int score_gold;
    public int score_silver;
    public int score_bronze;

    public string name_gold;
    public string name_silver;
    public string name_bronze;

    public string name_gold_e;
    public string name_silver_e;
    public string name_bronze_e;

    public int reward_bronze;
    public int reward_gold;

    public int stage_background;
    public string bonus_kind;
    public int bonus_num;
    public string bonus_effect;

    /// <summary>
    /// -1 in hat[0] marks "not filled yet". Rolled hat ids are 1–29, so a filled array never holds
    /// it.
    /// </summary>
    private int[] hat = new int[] { -1, -1, -1 };
    private int[] cloth = new int[3];
    private int[] shoes = new int[3];
    private int[] acc = new int[3];

    public int[] Hat { get { CheckDressReset(); return hat; } }
    public int[] Cloth { get { CheckDressReset(); return cloth; } }
    public int[] Shoes { get { CheckDressReset(); return shoes; } }
    public int[] Acc { get { CheckDressReset(); return acc; } }

    public void CheckDressReset()
    {
        // The date check happens only once per instance, so an instance kept past midnight keeps
        // its earlier outfits.
        if(hat[0] == -1)
        {
            // Only day and month are compared, not year. The saved values default to 0, which
            // never equals a real day, so the first read for a stage always rolls.
            if (ObscuredPrefs.GetInt(string.Format("Stage_{0}_Day", stageNum), 0) != System.DateTime.Now.Day ||
                ObscuredPrefs.GetInt(string.Format("Stage_{0}_Month", stageNum), 0) != System.DateTime.Now.Month)
            {
                ResetDress();
            }
            else
            {
                LoadDress();
            }
        }
    }

    public void ResetDress()
    {
        for (int i = 0; i < hat.Length; ++i)
        {
            // Unity's int Random.Range excludes its max, giving 1–29 here and 251–279, 501–529 and
            // 751–779 below.
            hat[i] = Random.Range(1, 30);
            ObscuredPrefs.SetInt(string.Format("Stage_{0}_Hat_{1}", stageNum, i), hat[i]);
        }

        for (int i = 0; i < cloth.Length; ++i)
        {
            cloth[i] = Random.Range(251, 280);
            ObscuredPrefs.SetInt(string.Format("Stage_{0}_Cloth_{1}", stageNum, i), cloth[i]);
        }

        for (int i = 0; i < shoes.Length; ++i)
        {
            shoes[i] = Random.Range(501, 530);
            ObscuredPrefs.SetInt(string.Format("Stage_{0}_Shoes_{1}", stageNum, i), shoes[i]);
        }

        for (int i = 0; i < acc.Length; ++i)
        {
            acc[i] = Random.Range(751, 780);
            ObscuredPrefs.SetInt(string.Format("Stage_{0}_Acc_{1}", stageNum, i), acc[i]);
        }

        // These are the values CheckDressReset compares on later reads to decide between rolling
        // and loading.
        ObscuredPrefs.SetInt(string.Format("Stage_{0}_Day", stageNum), System.DateTime.Now.Day);
        ObscuredPrefs.SetInt(string.Format("Stage_{0}_Month", stageNum), System.DateTime.Now.Month);
    }

    public void LoadDress()
    {
        for (int i = 0; i < hat.Length; ++i)
        {
            // Reads back ResetDress's keys in the same format, e.g. stage 2, index 1 gives
            // "Stage_2_Hat_1".
            hat[i] = ObscuredPrefs.GetInt(string.Format("Stage_{0}_Hat_{1}", stageNum, i));
        }

        for (int i = 0; i < cloth.Length; ++i)
        {
            cloth[i] = ObscuredPrefs.GetInt(string.Format("Stage_{0}_Cloth_{1}", stageNum, i));
        }

        for (int i = 0; i < shoes.Length; ++i)
        {
            shoes[i] = ObscuredPrefs.GetInt(string.Format("Stage_{0}_Shoes_{1}", stageNum, i));
        }

        for (int i = 0; i < acc.Length; ++i)
        {
            acc[i] = ObscuredPrefs.GetInt(string.Format("Stage_{0}_Acc_{1}", stageNum, i));
        }
    }

    public float GetBonusPercentage()
    {
        // Parses the text before the first '%', e.g. "15%" gives 15f. Non-numeric text makes
        // float.Parse throw.
        return float.Parse(bonus_effect.Split('%')[0]);
    }
}
