/*
 * Runs a single-dance practice session: a 3-2-1 countdown, the rhythm routine for the one dance in
 * PracticeDance, then a result view with the character performing that dance. Start begins the
 * session and shows the ad banner, which is hidden once the routine stops playing. Retry reruns
 * the session.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DanceBattle;

public class DancePracticeControl : MonoBehaviour {
    /// <summary>
    /// Static, so a dance chosen before this scene runs is kept. 10 is used when nothing sets it.
    /// </summary>
    private static int practiceDance = 10;
    public static int PracticeDance { get { return practiceDance; } set { practiceDance = value; } }

    #region Fields
    [Header("UI/Control")]
    [SerializeField] private UI_Notice ui_notice = null;
    [SerializeField] private GameObject dancePracticeResult = null;
    [SerializeField] private NewRhythmScore rhythmScore = null;
    [SerializeField] private NewRhythmControl rhythmControl = null;

    [SerializeField] private Animator topAnimator = null;

    [Header("WorldObject")]
    [SerializeField] private LepieDanceTest lepieDance = null;
    [SerializeField] private Animator cameraAnimator = null;
    #endregion

    void Start() {
        RhythmGame();
        MoPubAdManager.Instance.ShowBanner();
    }

    public void RhythmGame() {
        StopAllCoroutines();
        StartCoroutine(RhythmGameRoutine());
    }

    public int[] GetDanceRoutineArray() {
        // The rhythm routine takes an array of dance numbers; practice passes only one.
        return new int[] { practiceDance };
    }

    /// <summary>
    /// The routine's first second of countdown passes before the dance starts, so resetting the
    /// score after starting it still happens in time. Appear reverses the Disappear trigger from
    /// the previous run.
    /// </summary>
    public void Retry() {
        RhythmGame();
        rhythmScore.Resetting();
        topAnimator.SetTrigger("Appear");
    }

    public IEnumerator RhythmGameRoutine() {
        cameraAnimator.SetTrigger("Front");
        ui_notice.SetText("3",0,150);
        yield return new WaitForSeconds(1);
        ui_notice.SetText("2", 0, 150);
        yield return new WaitForSeconds(1);
        ui_notice.SetText("1", 0, 150);
        yield return new WaitForSeconds(1);

        ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0,-1500)));
        rhythmControl.StartCoroutine(rhythmControl.DanceRoutine(GetDanceRoutineArray()));

        yield return new WaitWhile(() => rhythmControl.IsPlaying);
        MoPubAdManager.Instance.HideBanner();
        //춤이 끝나고
        cameraAnimator.SetTrigger("Top");
        yield return new WaitForSeconds(0.5f);
        // Performs the practiced dance with 100 as its second argument, then hides the top UI and
        // shows the result panel.
        lepieDance.Dance(practiceDance, 100);
        topAnimator.SetTrigger("Disappear");
        dancePracticeResult.SetActive(true);

    }
}
