/*
 * Runs the home screen's startup: Start grants dances 1 to 5, caps the frame rate at 60, handles a
 * dance won in solo play, opens the dance screen if asked, and checks the tutorial reward.
 * soloGetDance and openDance are static, so they keep their values across scene loads and are read
 * and reset here. A won dance the player lacked keeps soloGetDance set and shows the new icons
 * until CheckDance clears both.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.EventSystems;
using Home;
using UnityEngine.UI;

public class HomeBeforeSceneControl : MonoBehaviour
{
    [Header("NEW")]
    public static int soloGetDance = 0;
    [SerializeField]
    private Image[] newIcons;
    [Header("SoloPopup")]
    [SerializeField]
    private SoloGetDancePopup soloGetDancePopup;
    [SerializeField]
    private SoloGetHadDancePopup soloGetHadDancePopup;
    [Header("Practice")]
    public static bool openDance = false;
    [SerializeField]
    private Button danceButton;
    [SerializeField]
    private EventSystem eventSystem;
    [Header("TutorialReward")]
    [SerializeField]
    private AnimationPopup tutorialRewardPopup;

    void Start()
    {
        // Marks dances 1 to 5 as owned on every start, before GetDance checks ownership.
        DanceBoughtData.SetHadDance(1, true);
        DanceBoughtData.SetHadDance(2, true);
        DanceBoughtData.SetHadDance(3, true);
        DanceBoughtData.SetHadDance(4, true);
        DanceBoughtData.SetHadDance(5, true);

        Application.targetFrameRate = 60;
        GetDance();
        ToDance();
        CheckTutorial();

        Percent.CrossPromotion.addShowAdsToQueue();
        Percent.CrossPromotion.showPrivacyWindow(true);
    }

    public void CheckTutorial()
    {
        // A missing key reads as false, so a first launch opens the tutorial reward popup.
        if (!ObscuredPrefs.GetBool("HadTutorial", false))
        {
            tutorialRewardPopup.OpenPopup();
        }
    }

    /// <summary>
    /// Stores the flag that CheckTutorial reads and sends a tracking event once.
    /// </summary>
    public void ClearTutorial_1()
    {
        ObscuredPrefs.SetBool("HadTutorial", true);
        ObscuredPrefs.Save();

        AppsFlyerEvneDorTraker.TrackRichEventOnce("_tutorial", "_lesson");
    }

    public void GetDance()
    {
        if (soloGetDance != 0)
        {
            // Ownership is read before the SetHadDance call below, so the popup choice reflects
            // whether the dance was new.
            bool _hadDance = DanceBoughtData.GetHadDance(soloGetDance);
            if (_hadDance)
            {
                soloGetHadDancePopup.OpenPopup();
                soloGetHadDancePopup.Init(soloGetDance);
            }
            else
            {
                soloGetDancePopup.OpenPopup();
                soloGetDancePopup.Init(soloGetDance);
                // Passes the new dance id to DanceChoiceButton through its static field.
                DanceChoiceButton.getDance = soloGetDance;
            }
            
            DanceBoughtData.SetHadDance(soloGetDance, true);

            // A repeat dance clears the id at once; a new dance keeps it so CheckDance can later
            // hide the icons and clear it.
            if (_hadDance)
            {
                soloGetDance = 0;
            }
            else
            {
                for (int i = 0; i < newIcons.Length; i++)
                {
                    newIcons[i].gameObject.SetActive(true);
                }
            }
        }
    }

    public void CheckDance()
    {
        if (soloGetDance != 0)
        {
            for (int i = 0; i < newIcons.Length; i++)
            {
                newIcons[i].gameObject.SetActive(false);
            }
            soloGetDance = 0;
        }
    }

    public void ToDance()
    {
        if(openDance)
        {
            // Sends a synthetic click to the dance button to open it; openDance is then cleared so
            // this happens once.
            danceButton.OnPointerClick(new PointerEventData(eventSystem));
        }
        openDance = false;
    }
}
