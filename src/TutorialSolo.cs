/*
 * Runs a scripted rhythm tutorial as one coroutine. A 3-2-1 countdown comes first, then each note
 * type is shown in turn. Before each tap the game freezes with Time.timeScale = 0 and a hint
 * bubble until the player hits the note. Every note success event, plus drag and long-note misses,
 * calls Next, which sets the shared flag next; each WaitUntil consumes it by resetting it to
 * false. After the last note, one more Next shows the clear result and moves the camera and top
 * animators out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialSolo : MonoBehaviour
{
    [Header("UI/Control")]
    [SerializeField]
    UI_Notice ui_notice;
    [SerializeField]
    TutorialSoloResult soloResult_Clear;
    [SerializeField]
    LepieDanceTest lepieDance;
    [SerializeField]
    Animator[] topAnimator;

    [Header("World Object")]
    [SerializeField]
    Animator cameraAnimator;

    [Header("있어도 되는거 없어도 된느거")]
    [SerializeField]
    UI_Fade fade;

    [Header("NOTE")]
    [SerializeField]
    NewNote normalNote;
    [SerializeField]
    NewNote[] doubleNote;
    [SerializeField]
    TutorialDrag dragNote;
    [SerializeField]
    TutorialLongTouchNote longNote;

    [Header("NEXTBuTTON")]
    [SerializeField]
    GameObject nextButton;
    [SerializeField]
    GameObject notTouchFade;
    [SerializeField]
    GameObject[] bubble;

    int[] soloDanceNum = { 1, 2,3 };
    public int[] SoloDanceNum { get { return soloDanceNum; } }

    /// <summary>
    /// Because it stays true until a wait resets it, a hit that lands before a WaitUntil starts
    /// releases that wait immediately.
    /// </summary>
    bool next = false;
    void Start()
    {
        // Drag and long notes also advance on a miss, so those steps cannot stall; the normal and
        // double notes advance only on a perfect.
        normalNote.PerfectEvent += Next;
        doubleNote[0].PerfectEvent += Next;
        doubleNote[1].PerfectEvent += Next;
        dragNote.PerfectEvent += Next;
        dragNote.MissEvent += Next;
        longNote.LongPerfectEvent += Next;
        longNote.MissEvent += Next;

        RhythmGame();
    }

    public void Next()
    {
        next = true;
    }

    public void RhythmGame()
    {
        // Stops a running script first, so calling RhythmGame again restarts from the countdown
        // instead of running two copies.
        StopAllCoroutines();

        topAnimator[0].SetTrigger("Appear");
        topAnimator[1].SetTrigger("Appear");

        StartCoroutine(RhythmGameRoutine());
    }

    public void ToHome()
    {
        SceneMove.SceneChange_s("TutorialMain_2");
    }

    public IEnumerator RhythmGameRoutine()
    {
        cameraAnimator.SetTrigger("Front");
        // Countdown: each second the notice text changes and the fade value passed rises from 0.3
        // to 0.5 to 0.7.
        ui_notice.SetText("3", 0, 150);
        fade.SetFade(0.3f);
        yield return new WaitForSeconds(1f);

        ui_notice.SetText("2", 0, 150);
        fade.SetFade(0.5f);
        yield return new WaitForSeconds(1f);

        ui_notice.SetText("1", 0, 150);
        fade.SetFade(0.7f);
        yield return new WaitForSeconds(1f);

        // Slides the notice 1500 units down, running on the notice's own coroutine.
        ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0, -1500)));
        yield return new WaitForSeconds(1f);

        //리듬시작
        lepieDance.Dance(1,10);
        normalNote.gameObject.SetActive(true);

        // notTouchFade is on while a note approaches and is switched off just before each frozen
        // wait for the player's tap.
        notTouchFade.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        notTouchFade.SetActive(false);

        // Freezes scaled time. WaitUntil still polls every frame, whereas a WaitForSeconds would
        // not advance while the scale is 0.
        Time.timeScale = 0;
        bubble[0].SetActive(true);
        yield return new WaitUntil(() => next);
        next = false;

        Time.timeScale = 1;
        bubble[0].SetActive(false);
        notTouchFade.SetActive(true);
        doubleNote[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.4f);
        // The second double note follows 0.4 s after the first. The two frozen waits below each
        // need their own Next, one per double note.
        doubleNote[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(1.4f);


        notTouchFade.SetActive(false);
        Time.timeScale = 0;
        bubble[1].SetActive(true);
        yield return new WaitUntil(() => next);
        next = false;

        Time.timeScale = 1;
        notTouchFade.SetActive(true);
        yield return new WaitForSeconds(0.4f);

        notTouchFade.SetActive(false);
        Time.timeScale = 0;
        // Second double-note wait; the bubble from the first one stays visible through it.
        yield return new WaitUntil(() => next);
        next = false;
        lepieDance.ChangeDance(2, 3);

        Time.timeScale = 1;
        notTouchFade.SetActive(true);
        bubble[1].SetActive(false);
        // The drag note is enabled by activating its parent object.
        dragNote.transform.parent.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        notTouchFade.SetActive(false);
        Time.timeScale = 0;

        bubble[2].SetActive(true);
        yield return new WaitUntil(() => next);
        Debug.Log("NEXXET");
        next = false;
        bubble[2].SetActive(false);

        Time.timeScale = 1;
        lepieDance.ChangeDance(3, 3);
        notTouchFade.SetActive(true);

        longNote.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        notTouchFade.SetActive(false);
        Time.timeScale = 0;
        bubble[3].SetActive(true);
        yield return new WaitUntil(() => next);
        next = false;
        bubble[3].SetActive(false);

        Time.timeScale = 1;
        Debug.Log("??!!");
        //끝
        yield return new WaitForSeconds(1f);

        // Waits for one more Next from any subscribed note event before showing the clear screen.
        yield return new WaitUntil(() => next);
        next = false;
        ClearSolo();
        cameraAnimator.SetTrigger("Top");
        topAnimator[0].SetTrigger("Disappear");
        topAnimator[1].SetTrigger("Disappear");
    }


    /// <summary>
    /// Counts a Lesson_Success quest and sets the dance to repeat 3001. It then activates the
    /// result panel and its grandparent so the panel becomes visible.
    /// </summary>
    public void ClearSolo()
    {
        QuestDataContainer.AddQuestCount(E_QuestType.Lesson_Success);
        lepieDance.SetRepeat(3001);

        soloResult_Clear.gameObject.SetActive(true);
        soloResult_Clear.transform.parent.parent.gameObject.SetActive(true);
    }

}
