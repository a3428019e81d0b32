/*
 * Tracks which dress items are owned, as ObscuredPrefs flags keyed "Dress_" plus the item number.
 * Setting a flag to true first credits a purchase quest chosen by the item's number range. Every
 * set, whether true or false, then raises DressBuyEvent so listeners can refresh. Counting per
 * category walks that category's item table from DressDataContainer.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DressBoughtData
{
    public static event Action DressBuyEvent;

    public static int GetHadDressCount(int _dress)
    {
        int _hadCount = 0;

        int _dressMin = _dress * 250;
        int _dressMax = _dress * 250 + 250;
        JsonObjectWrap<DressData> _dressArr = null;
        // Categories 0–3 select the hat, cloth, shoes and accessory tables; any other value falls
        // back to hats.
        switch (_dress)
        {
            case 0:
                _dressArr = DressDataContainer.hatData;
                break;
            case 1:
                _dressArr = DressDataContainer.clothData;
                break;
            case 2:
                _dressArr = DressDataContainer.shoesData;
                break;
            case 3:
                _dressArr = DressDataContainer.accData;
                break;
            default:
                _dressArr = DressDataContainer.hatData;
                break;
        }
        // Every item in the chosen table is counted by its own num, so the table decides the
        // category, not the number range.
        for (int i = 0; i < _dressArr.Items.Length; i++)
        {
            if (GetBoughtDress(_dressArr.Items[i].num))
            {
                _hadCount++;
            }
        }

        return _hadCount;
    }
    public static bool GetBoughtDress(int _dressValue)
    {
        return ObscuredPrefs.GetBool("Dress_" + _dressValue);
    }
    public static void SetBoughtDress(int _dressValue, bool _value)
    {
        // No ownership check comes first, so each call with true credits the quest, even for an
        // item that is already owned.
        if (_value)
        {
            CheckQuest(_dressValue);
        }
        ObscuredPrefs.SetBool("Dress_" + _dressValue, _value);
        DressBuyEvent?.Invoke();
    }
    public static void CheckQuest(int _dressValue)
    {
        // Categories repeat every 1000 in blocks of 250. For example, 1300 falls in 1250–1499 and
        // counts as cloth, and numbers of 2000 and above credit nothing.
        if (_dressValue < 250)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Hat);
        }
        else if (_dressValue < 500)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Cloth);
        }
        else if (_dressValue < 750)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Shoes);
        }
        else if (_dressValue < 1000)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Acc);
        }
        else if (_dressValue < 1250)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Hat);
        }
        else if (_dressValue < 1500)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Cloth);
        }
        else if (_dressValue < 1750)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Shoes);
        }
        else if (_dressValue < 2000)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Acc);
        }
    }
}
