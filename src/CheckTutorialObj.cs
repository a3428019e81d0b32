using CodeStage.AntiCheat.ObscuredTypes;
using DanceBattle;
using Home;
using UnityEngine;
using UnityEngine.UI;

public class CheckTutorialObj : MonoBehaviour
{
    [SerializeField] private string tutorialKey = "HadTutorial_1";

    public void Start()
    {
        // Hidden once the tutorial key has been saved as true.
        if (ObscuredPrefs.GetBool(tutorialKey))
        {
            gameObject.SetActive(false);
        }

        // Also hidden unless more than five SeduceDance and at least one FoxDance are owned.
        if (DanceBoughtData.GetHadDanceCount(E_DanceType.SeduceDance) <= 5 ||
    DanceBoughtData.GetHadDanceCount(E_DanceType.FoxDance) <= 0)
        {
            gameObject.SetActive(false);
        }

    }
}
