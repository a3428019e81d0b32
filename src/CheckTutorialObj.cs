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
        if (DanceBoughtData.GetHadDanceCount(1) <= 5 ||
    DanceBoughtData.GetHadDanceCount(2) <= 0)
        {
            gameObject.SetActive(false);
        }

    }
}
