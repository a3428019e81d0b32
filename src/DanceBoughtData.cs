/*
 * Reads and writes per-dance ownership flags in ObscuredPrefs under the key "Dance_" plus the
 * dance number. It counts how many dances of a star tier are owned by checking each number that
 * GetStarDance returns for that tier.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DanceBoughtData
{
    public static int GetHadDanceCount(int _star)
    {
        // GetStarDance returns null for a star outside 1–5, so _star must be in that range here.
        List<int> _danceValues = DanceDataContainer.GetStarDance(_star);
        int _returnCount = 0;

        for (int i = 0; i < _danceValues.Count; i++)
        {
            if (GetHadDance(_danceValues[i]))
            {
                _returnCount++;
            }
        }

        return _returnCount;
    }
    public static bool GetHadDance(int _danceValue)
    {
        return ObscuredPrefs.GetBool("Dance_" + _danceValue);
    }
    public static void SetHadDance(int _danceValue, bool _value)
    {
        ObscuredPrefs.SetBool("Dance_" + _danceValue, _value);
    }
}
