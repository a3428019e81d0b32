/*
 * Erases every saved key in both PlayerPrefs and ObscuredPrefs, then saves the empty stores.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ResetData : MonoBehaviour
{
    public void DataResetting()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        ObscuredPrefs.DeleteAll();
        ObscuredPrefs.Save();
    }
}
