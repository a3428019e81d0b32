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

        // Also hidden unless more than five 1-star dances and at least one 2-star dance are owned,
        // the star counts that SoloResult_Clear.ToHome checks.
        if (DanceBoughtData.GetHadDanceCount(1) <= 5 ||
    DanceBoughtData.GetHadDanceCount(2) <= 0)
        {
            gameObject.SetActive(false);
        }

    }
}
