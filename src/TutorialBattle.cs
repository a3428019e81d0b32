/*
 * Shows tutorial bubbles that pause the battle, unless the HadTutorial3 flag is already stored.
 * Each of the two event numbers raised by the choice and contest controls pauses time once and
 * shows the next bubble. The button then either advances to the following bubble or resumes play,
 * and CheckEnd stores the flag once every bubble has been shown.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DanceBattle;
using UnityEngine;

public class TutorialBattle : MonoBehaviour
{
    [SerializeField] private TutorialScriptData[] datas;
    private int tutorialCount;

    [SerializeField]
    private GameObject nextButton;

    [Header ("Event")]
    [SerializeField]
    private DanceChoiceControl danceChoiceControl;
    [SerializeField] private DanceContestControl danceContestControl;

    /// <summary>
    /// One flag per event number, so only 0 and 1 are accepted.
    /// </summary>
    private bool[] hadEvent = new bool[2];

    public void Start()
    {
        if (ObscuredPrefs.GetBool("HadTutorial3"))
        {
            gameObject.SetActive(false);
            return;
        }

        AppsFlyerEvneDorTraker.TrackRichEventOnce("_tutorial", "_battle");

        danceChoiceControl.TutorialEvent += Stop;
        danceContestControl.TutorialEvent += Stop;
    }

    public void Stop (int _eventNum)
    {
        if (hadEvent[_eventNum])
            return;

        hadEvent[_eventNum] = true;

        datas[tutorialCount].tutorialBubble.SetActive(true);
        Time.timeScale = 0f;
        nextButton.SetActive(true);
        tutorialCount++;
    }

    public void ReStart()
    {
        Time.timeScale = 1f;
        nextButton.SetActive(false);
        datas[tutorialCount - 1].tutorialBubble.SetActive(false);
    }

    public void Next()
    {
        datas[tutorialCount].tutorialBubble.SetActive(true);
        datas[tutorialCount-1].tutorialBubble.SetActive(false);
        tutorialCount++;
    }

    public void ClickButton()
    {
        // tutorialCount-1 is the bubble on screen, because Stop and Next count only after showing
        // one: after the first Stop the count is 1, so datas[0] is checked.
        if (datas[tutorialCount-1].hadNext)
        {
            Next();
            CheckEnd();
        }
        else
        {
            ReStart();
            CheckEnd();
        }
    }

    public void CheckEnd()
    {
        if (tutorialCount == datas.Length)
        {
            ObscuredPrefs.SetBool("HadTutorial3", true);
            ObscuredPrefs.Save();
            AppsFlyerEvneDorTraker.TrackRichEventOnce("_tutorial", "_All");
        }
    }

}
