/*
 * Runs the tutorial dance battle: choose dances, play two rhythm-game sets, then show the result.
 * Start fixes the battle to stage 1 with the first enemy entry and resets the shared static
 * contest score. It forwards every normal and skill score from the rhythm score singleton into
 * that score, sets up the ranker and score bar, and starts DanceChoice. StartRhythmGame replaces
 * that coroutine with Rhythmgame, which plays the chosen dances twice, adds the better set score
 * to nowScore, replays completed dances and ends in CheckClear.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DanceBattle;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 튜토리얼 댄스 배틀의 춤 선택, 리듬 게임, 결과까지의 진행을 담당
/// </summary>
public class TutorialDanceBattle : MonoBehaviour
{
    /*==========Static==========*/
    private static int stage;
    /// <summary>
    /// Static, so it outlives this component; Start overwrites it with the first enemy entry,
    /// whatever was set through StageData.
    /// </summary>
    private static EnemyData stageData;

    /// <summary>
    /// Shared static score; Start calls Reset on it before the rhythm score events are hooked up,
    /// so each battle begins with a reset score.
    /// </summary>
    public static DanceContestScore danceContestScore = new DanceContestScore();

    /*==========Private==========*/
    private int nowScore;
    /// <summary>
    /// On round 1, DanceChoice skips SetChoice and sets the idle repeat; Rhythmgame increments the
    /// round when it ends.
    /// </summary>
    private int round = 1;


    [Header("UI/Control")]
    [SerializeField]
    private DanceChoiceControl danceChoiceControl;
    [SerializeField]
    private NewRhythmControl rhytymGameControl;
    [SerializeField]
    private ContestScoreBar contestScoreBar;

    [Header("Notice")]
    [SerializeField]
    private Text noticeText;
    [SerializeField]
    private UI_Notice ui_notice;

    [Header("UIAnimator")]
    [SerializeField]
    private DanceBattleUI danceBattleUI;

    [Header("UI/Result")]
    [SerializeField]
    private DanceBattleResult winResult;
    [SerializeField]
    private DanceBattleResult loseResult;

    [Header("World Object")]
    [SerializeField]
    private ContestBackground background;
    [SerializeField]
    private ContestRanker contestRanker;
    [SerializeField]
    private Animator cameraAnimator;

    [Header("있어도 되는거 없어도 된느거")]
    [SerializeField]
    private UI_Fade fade;


    /*==========Property==========*/
    public static EnemyData StageData
    {
        get { return stageData; }
        set { stageData = value; }
    }

    public static int Stage { set { stage = value; } }

    /// <summary>
    /// 첫 스테이지 데이터로 배틀을 초기화하고 춤 선택을 시작
    /// </summary>
    void Start()
    {
        HomeBeforeSceneControl.soloGetDance = 0;

        // Stage and stage data are forced to the first stage here.
        stage = 1;
        stageData = StageDataContainer.enemyData.Items[0];


        StartCoroutine(DanceChoice());
        danceContestScore.Reset();

        NewRhythmScore.Instance.AddNormalScoreEvent += danceContestScore.AddNormalScore;
        NewRhythmScore.Instance.AddSkillScoreEvent += danceContestScore.AddSkillScore;

        contestRanker.SetName(stageData);
        contestRanker.LepieDance(0);

        // Init reads the first three entries, so the array must hold at least three.
        int[] stageScore = StageDataContainer.GetStageScore(stage);

        for (int i = 0; i < stageScore.Length; i++)
        {
            Debug.Log (stageScore[i]);
        }

        contestScoreBar.Init(stageScore[0], stageScore[1], stageScore[2]);

    }

    public IEnumerator DanceChoice()
    {
        // Only later rounds restore the choice camera, background and banner state through
        // SetChoice.
        if (round != 1)
        {
            SetChoice();
        }

        danceChoiceControl.ResetChoice();

        if (round == 1)
        {
            contestRanker.Me.SetRepeat(0);
        }

        noticeText.text = "round " + round;

        if (LanguageContainer.NowLanguage == E_Language.Korea)
        {
            ui_notice.SetText("춤을 3개 선택하세요!", 0, 60);
        }
        else
        {
            ui_notice.SetText("Pick Three dances!", 0, 60);
        }

        // The notice slides up from y -1500 to y 200, stays for 1.5 seconds, then slides back
        // down.
        ui_notice.StartCoroutine(ui_notice.Move(new Vector2(0, -1500f), Vector2.zero + Vector2.up * 200f));
        yield return new WaitForSeconds(1.5f);
        ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero + Vector2.up * 200f, new Vector2(0, -1500f)));




    }

    public void StartRhythmGame()
    {
        // This ends DanceChoice if it is still in its 1.5 second wait, so its slide-out is not
        // started; coroutines running on ui_notice itself keep going.
        StopAllCoroutines();
        StartCoroutine(Rhythmgame());
    }

    public void SetChoice()
    {
        background.SetBackground(true);
        contestScoreBar.ToChoice();
        danceBattleUI.SetDanceChoiceAnimator(true);
        danceBattleUI.SetRhythmGameAniamtor(false);

        CameraSet(3);

        MoPubAdManager.Instance.HideBanner();
    }

    public void SetRhythmgame()
    {
        contestScoreBar.ToRhythmGame();
        danceBattleUI.SetDanceChoiceAnimator(false);
        danceBattleUI.SetRhythmGameAniamtor(true);

        CameraSet(1);

        MoPubAdManager.Instance.ShowBanner();
    }

    public void SetResult()
    {
        danceBattleUI.SetDanceChoiceAnimator(false);
        danceBattleUI.SetRhythmGameAniamtor(false);
        danceBattleUI.SetRhythmGameScoreBarAniamtor(false);
        MoPubAdManager.Instance.HideBanner();
    }

    public IEnumerator Rhythmgame()
    {

        // The chosen dance numbers are passed to Lock before play starts; the same list drives
        // both sets below.
        danceChoiceControl.Lock(danceChoiceControl.ChoiceDanceNums);

        SetRhythmgame();
        yield return new WaitForSeconds(1.5f);

        contestRanker.Me.StopRepeat();

        // Keeps the better of the two set scores, not their sum: sets of 800 and 650 add 800 to
        // nowScore.
        int turnScore = 0;

        for (int z = 0; z < 2; z++)
        {
            // The notice slides in only before the first set, because the Move below brings it back in
            // after each set.
            if (z == 0)
                ui_notice.StartCoroutine(ui_notice.Move(new Vector2(0, -1500f), Vector2.zero));

            ui_notice.SetText("3", 0, 120);
            fade.SetFade(0.3f);
            yield return new WaitForSeconds(1);
            ui_notice.SetText("2", 0, 120);
            fade.SetFade(0.5f);
            yield return new WaitForSeconds(1);
            ui_notice.SetText("1", 0, 120);
            fade.SetFade(0.7f);
            yield return new WaitForSeconds(1);

            ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0, -1500f)));

            NewRhythmScore.Instance.Resetting();

            rhytymGameControl.StartCoroutine(rhytymGameControl.DanceRoutine(danceChoiceControl.ChoiceDanceNums));

            // Waits until the rhythm control reports it is no longer playing, checked once per
            // frame.
            yield return new WaitWhile(() => rhytymGameControl.IsPlaying);

            if (turnScore < NewRhythmScore.Instance.Score)
            {
                turnScore = NewRhythmScore.Instance.Score;
            }

            ui_notice.StartCoroutine(ui_notice.Move(new Vector2(0, -1500f), Vector2.zero));

            // The stage-finish text needs round 2 on the second set; on the first call round is
            // still 1, so the set-finish text is shown.
            if (round == 2 && z == 1)
            {
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                {
                    ui_notice.SetText($"스테이지 {stage} 종료!", 0, 60);
                }
                else
                {
                    ui_notice.SetText($"STAGE {stage} Finish!", 0, 60);
                }
            }
            else
            {
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                {
                    ui_notice.SetText((z + 1) + "세트 종료!", 0, 60);
                }
                else
                {
                    ui_notice.SetText((z + 1) + " Set Finish!", 0, 60);
                }
            }
            yield return new WaitForSeconds(1f);

            if (z == 0)
            {
                contestScoreBar.SetFirstSetScoreFill();
            }

            // AddSet runs after each set, twice per call.
            danceContestScore.AddSet();
        }

        ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0, -1500f)));

        contestScoreBar.DisableFirstSetScorllFill();

        nowScore += turnScore;

        Debug.Log (nowScore);

        // 끝까지 완료한 패턴의 춤을 차례로 춘다
        float[] progress = rhytymGameControl.GetPatternProgress();

        // A progress of exactly 1 means that pattern finished, and each such dance is danced once
        // in choice order; the wait runs for every index, including skipped ones.
        for (int i = 0; i < progress.Length; i++)
        {
            if (progress[i] == 1f)
            {
                contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
            }

            yield return new WaitWhile(() => contestRanker.Me.IsAnimating);
        }

        yield return new WaitForSeconds(2f);

        round++;
        noticeText.text = string.Empty;

        // SetResult then turns off the choice animator that SetChoice just turned on, and the
        // CameraSet(2) in CheckClear replaces camera 3 from SetChoice.
        LastDance();
        SetChoice();
        SetResult();
        CheckClear(nowScore);
    }

    /// <summary>
    /// 순위에 따라 결과 화면을 띄운다
    /// </summary>
    public void CheckClear(int _score)
    {
        EnemyData clearStageData = StageDataContainer.GetStageData(stage);
        // rank is 1, so both quest counts are added and the win result is shown with rank 1.
        int rank = 1;

        if (rank == 1)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Contest_Gold);
        }

        QuestDataContainer.AddQuestCount(E_QuestType.Contest_Try);

        // Ranks 1 to 3 count as a win.
        if (rank < 4)
        {
            contestRanker.MeWin(rank);
            winResult.gameObject.SetActive(true);
            winResult.Init(nowScore, stage, rank, true);
            SoundControl.PlaySound(E_SoundType.Win);
        }
        else
        {
            contestRanker.MeLose();
            loseResult.gameObject.SetActive(true);
            loseResult.Init(nowScore, stage, rank, false);
            SoundControl.PlaySound(E_SoundType.Lose);
        }

        CameraSet(2);
    }

    /// <summary>
    /// Sets the integer CameraMode on the camera Animator; this class uses 3 for choice, 1 for the
    /// rhythm game and 2 for the result.
    /// </summary>
    public void CameraSet(int _type)
    {
        cameraAnimator.SetInteger("CameraMode", _type);
    }

    /// <summary>
    /// 마지막으로 완료한 춤을 반복
    /// </summary>
    public void RepeatLastDance()
    {
        // Same selection as LastDance, but the chosen dance is set to repeat instead of being
        // played once.
        float[] progress = rhytymGameControl.GetPatternProgress();

        for (int i = 0; i < progress.Length; i++)
        {
            if (i + 1 == progress.Length)
            {
                contestRanker.Me.SetRepeat(danceChoiceControl.ChoiceDanceNums[i]);
                break;
            }

            if (progress[i + 1] != 1f)
            {
                contestRanker.Me.SetRepeat(danceChoiceControl.ChoiceDanceNums[i]);
                break;
            }
        }
    }

    /// <summary>
    /// 마지막으로 완료한 춤을 한 번 춘다
    /// </summary>
    public void LastDance()
    {
        // Picks the first index i whose next pattern is not complete, or the last index if none is
        // found: progress {1, 1, 0.4} picks 1, {1, 1, 1} picks 2, and {0.5, 0, 0} picks 0 although
        // pattern 0 is incomplete.
        float[] progress = rhytymGameControl.GetPatternProgress();

        for (int i = 0; i < progress.Length; i++)
        {
            if (i + 1 == progress.Length)
            {
                contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
                break;
            }

            if (progress[i + 1] != 1f)
            {
                contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
                break;
            }
        }
    }

    public void StopRepeatLastDance()
    {
        contestRanker.Me.StopRepeat();
    }
}
