/*
 * Keeps the pear balance in a static field backed by ObscuredPrefs, loads it lazily, and saves and
 * announces it after each change.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System;

public class MoneyData
{
    public static event Action<int> AddPearEvent;

    private static int pear = 0;
    public static int Pear
    {
        get
        {
            // Zero doubles as "not loaded", so a balance of 0 rereads storage on each access. A
            // new player starts with 1000.
            if (pear == 0)
                pear = LoadPear();
            return pear;
        }
    }

    public static void SavePear()
    {
        ObscuredPrefs.SetInt("Pear", pear);
    }

    public static int LoadPear()
    {
        return ObscuredPrefs.GetInt("Pear", 1000);
    }
    public static void Addpear(int _value)
    {
        pear = Pear + _value;
        // The balance clamps at 0 when a negative amount would overdraw it.
        if (pear < 0)
            pear = 0;
        SavePear();
        AddPearEvent?.Invoke(pear);
    }
}
