/*
 * Drives a contest progress bar made of three parts: a fill that tracks the running score against
 * the gold target, three medal markers placed along it, and a translucent ghost fill that previews
 * or holds earlier totals. Score events from the rhythm scorer and choice-change events from the
 * dance picker arrive through handlers hooked up in Start. Score updates recompute nowScore as the
 * sum of the two round scores and animate the fill. The bar has two layouts, chosen by state,
 * which the owning controller switches with ToChoice and ToRhythmGame. Init must run first, since
 * the widths and medal positions divide by goldScore.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ContestScoreBar : MonoBehaviour {
    /// <summary>
    /// Left edge of the fill in its parent's local space. The right edges below are offsets from
    /// this point.
    /// </summary>
    private float FillRectLeft { get { return fillRect.localPosition.x; } }

    /// <summary>
    /// Uses the width cached in Awake, so this edge stays at the full-bar position however far the
    /// fill has grown.
    /// </summary>
    private float FillRectRight { get { return fillRect.localPosition.x + fillRectOriginWidth; } }

    /// <summary>
    /// Right edge for the rhythm-game layout, where the bar is gameFillRect units long instead of
    /// its original width.
    /// </summary>
    private float FillRectRightToRhythmGame { get { return fillRect.localPosition.x + gameFillRect; } }

    [SerializeField] private RectTransform fillRect = null;

    [SerializeField] private Image bronzeMedal = null;
    [SerializeField] private Image silverMedal = null;
    [SerializeField] private Image goldMedal = null;
    [SerializeField] private Image fakeFillRect = null;

    [SerializeField] private Animator animator = null;

    [SerializeField] private Text[] goalScore = null;

    [SerializeField] private DanceBattle.DanceChoiceControl danceChoiceControl=null;

    /// <summary>
    /// Every refresh branches on this value. 0 sizes the fill against fillRectOriginWidth through
    /// SetFill, and 1 sizes it against gameFillRect through SetFillResizing. Any other value
    /// refreshes nothing.
    /// </summary>
    private int state = 0;//0-choice,1-rhythmGame

    private int bronzeScore = 0;
    private int silverScore = 0;
    private int goldScore = 0;

    private int nowRound = 0;
    /// <summary>
    /// Score of each round, indexed by nowRound. Score events recompute nowScore as the sum of both
    /// entries, so nowRound has to stay at 0 or 1.
    /// </summary>
    private int[] score = new int[2] { 0, 0 };
    /// <summary>
    /// Bronze, silver and gold flags, so each medal's pop animation plays at most once. Nothing in
    /// this class clears them.
    /// </summary>
    private bool[] medalClear = new bool[3];
    private int nowScore = 0;
    /// <summary>
    /// The round's score saved when the first set ends. This lets the second set start from zero on
    /// the bar and lets the better set be restored afterwards.
    /// </summary>
    private int firstScore = 0;
    private int choiceScore = 0;

    private float fillRectOriginWidth;

    private static readonly float gameFillRect = 812f;

    /// <summary>
    /// Fraction of the gold target reached. It is not clamped, so it exceeds 1 once the score
    /// passes gold.
    /// </summary>
    public float Progress { get { return (float)nowScore / (float)goldScore; } }

    #region Functions

    private void Awake() {
        // Cached before any resize, because Setttttt later changes sizeDelta and rect.width would
        // then report the animated width rather than the full bar.
        fillRectOriginWidth = fillRect.rect.width;
    }

    // Use this for initialization
    public void Start() {
        // The handlers are attached in Start, so events raised before this object's first frame
        // are not received.
        NewRhythmScore.Instance.AddScoreEvent += SetScore;
        danceChoiceControl.ChangeChoiceDanceNumEvent += SetChoiceFill;
    }

    /// <summary>
    /// Detaches the handlers Start added. As an ordinary public method, it runs only when some
    /// caller invokes it.
    /// </summary>
    public void Destroy() {
        NewRhythmScore.Instance.AddScoreEvent -= SetScore;
        danceChoiceControl.ChangeChoiceDanceNumEvent -= SetChoiceFill;
    }

    public void Setttttt(float _width) {
        fillRect.sizeDelta = new Vector2(_width,fillRect.rect.height);
    }

    /// <summary>
    /// Labels go into goalScore in gold, silver, bronze order, so the array needs at least three
    /// entries. Example: Init(1000, 700, 400) shows those numbers, clears nowScore, lays out the
    /// medals and shrinks the fill toward zero.
    /// </summary>
    public void Init(int _goldScore, int _silverScore, int _bronzeScore) {
        goldScore = _goldScore;
        silverScore = _silverScore;
        bronzeScore = _bronzeScore;
        goalScore[0].text = _goldScore.ToString();
        goalScore[1].text = _silverScore.ToString();
        goalScore[2].text = _bronzeScore.ToString();
        nowScore = 0;

        SetMedalPosition();
        SetFill();
    }

    /// <summary>
    /// Choice layout. Gold sits at the right edge; silver and bronze sit at their share of the gold
    /// score along the bar. Each medal is shifted right by half the bar width. Example: width 600,
    /// left 0, silver 700 of gold 1000 gives x = 420 + 300 = 720, and gold lands at 900. Mathf.Lerp
    /// clamps the ratio to 0..1.
    /// </summary>
    public void SetMedalPosition() {
        goldMedal.transform.localPosition = new Vector2
            (FillRectRight + fillRectOriginWidth / 2, goldMedal.transform.localPosition.y);

        float tempSilverProgress = (float)silverScore / (float)goldScore;
        float tempBronzeProgress = (float)bronzeScore / (float)goldScore;
        silverMedal.transform.localPosition = new Vector2
            (Mathf.Lerp(FillRectLeft, FillRectRight, tempSilverProgress), silverMedal.transform.localPosition.y)
            + Vector2.right * fillRectOriginWidth / 2;
        bronzeMedal.transform.localPosition = new Vector2
            (Mathf.Lerp(FillRectLeft, FillRectRight, tempBronzeProgress), bronzeMedal.transform.localPosition.y)
            + Vector2.right * fillRectOriginWidth / 2;
    }

    /// <summary>
    /// Rhythm-game layout using the same scheme, with gameFillRect as both bar length and shift.
    /// Example: with left 0, silver 700 of 1000 lands at 568.4 + 812 = 1380.4, and gold lands at
    /// 812 + 812 = 1624.
    /// </summary>
    public void SetMedalPositionToRhythmGame() {
        goldMedal.transform.localPosition = new Vector2
            (FillRectRightToRhythmGame + gameFillRect, goldMedal.transform.localPosition.y);

        float tempSilverProgress = (float)silverScore / (float)goldScore;
        float tempBronzeProgress = (float)bronzeScore / (float)goldScore;
        silverMedal.transform.localPosition = new Vector2
            (Mathf.Lerp(FillRectLeft, FillRectRightToRhythmGame, tempSilverProgress), silverMedal.transform.localPosition.y)
            + Vector2.right * gameFillRect;
        bronzeMedal.transform.localPosition = new Vector2
            (Mathf.Lerp(FillRectLeft, FillRectRightToRhythmGame, tempBronzeProgress), bronzeMedal.transform.localPosition.y)
            + Vector2.right * gameFillRect;
    }

    /// <summary>
    /// The target width is the score's share of the full width, capped at the full width. Example:
    /// width 600, nowScore 300 and goldScore 1200 give 150; nowScore 1500 gives 600.
    /// </summary>
    public void SetFill() {
        float tempWidth = fillRectOriginWidth * nowScore / goldScore > fillRectOriginWidth ? fillRectOriginWidth : fillRectOriginWidth * nowScore / goldScore;
        StartCoroutine(SetFillRoutine(tempWidth));
    }

    public void SetFakeFill() {
        float tempWidth = fillRectOriginWidth * nowScore / goldScore > fillRectOriginWidth ? fillRectOriginWidth : fillRectOriginWidth * nowScore / goldScore;
    }

    /// <summary>
    /// Eases the ghost fill toward the target by covering 60% of the remaining gap each frame, for
    /// about one second of accumulated frame time. It settles near the target but not exactly on
    /// it. Example: starting at 0 with a target of 100, the widths read 60, 84, 93.6.
    /// </summary>
    public IEnumerator SetFakeFillRoutine(float _goalWidth) {
        float t = 0;
        Vector2 goalVector = new Vector2(_goalWidth, fillRect.rect.height);
        while(t<1) {
            fakeFillRect.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(fakeFillRect.rectTransform.rect.width, goalVector.x, 0.6f), fakeFillRect.rectTransform.rect.height);
            t += Time.deltaTime;

            yield return null;
        }
    }

    /// <summary>
    /// Called after the first set. The ghost keeps the current fill width on screen, the round's
    /// score moves into firstScore and is zeroed, and the bar is redrawn without it so the second
    /// set appears to start fresh.
    /// </summary>
    public void SetFirstSetScoreFill() {
        fakeFillRect.gameObject.SetActive(true);
        fakeFillRect.rectTransform.sizeDelta = fillRect.sizeDelta;

        firstScore = score[nowRound];
        score[nowRound] = 0;

        nowScore = score[0] + score[1];

        if(state==0) SetFill();
        if(state==1) SetFillResizing();
    }

    /// <summary>
    /// Previews a pending choice. It sums the listed score of every chosen dance, skipping -1
    /// slots, and animates the ghost to where nowScore plus that sum would reach, capped at the
    /// full width. The ghost starts from the real fill width, so the growth begins at the current
    /// score.
    /// </summary>
    public void SetChoiceFill(int[] _choice) {
        int tempScore = 0;
        for(int i = 0;i<_choice.Length;i++) {
            if(_choice[i]!=-1) tempScore += DanceDataContainer.SearchDance(_choice[i]).score;
        }

        fakeFillRect.gameObject.SetActive(true);
        fakeFillRect.rectTransform.sizeDelta = fillRect.sizeDelta;

        float tempWidth = fillRectOriginWidth * (nowScore + tempScore) / goldScore > fillRectOriginWidth ? fillRectOriginWidth : fillRectOriginWidth * (nowScore + tempScore) / goldScore;
        StartCoroutine(SetFakeFillRoutine(tempWidth));
    }

    /// <summary>
    /// Called after both sets, and keeps the better set for this round. firstScore is restored when
    /// it is at least the second set's score, then the ghost is hidden and the bar redrawn.
    /// Example: sets of 800 then 650 leave 800; 800 then 900 leave 900.
    /// </summary>
    public void DisableFirstSetScorllFill() {
        fakeFillRect.gameObject.SetActive(false);

        if (firstScore >= score[nowRound])
            score[nowRound] = firstScore;

        nowScore = score[0] + score[1];
        
        if (state == 0) SetFill();
        if (state == 1) SetFillResizing();

        fakeFillRect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the total directly, bypassing the per-round array and CheckMedal. The contest
    /// controller uses it for totals that include bonuses.
    /// </summary>
    public void SetNowScore(int _score) {
        nowScore = _score;
        if (state == 0) SetFill();
        if (state == 1) SetFillResizing();
    }

    /// <summary>
    /// Score-event handler. The incoming value replaces the current round's score rather than
    /// adding to it. The ghost is hidden once the second set's score passes firstScore, because the
    /// real fill then covers it.
    /// </summary>
    public void SetScore(int _score) {
        if (firstScore < _score && fakeFillRect.gameObject.activeSelf) fakeFillRect.gameObject.SetActive(false);
        score[nowRound] = _score;
        nowScore = score[0] + score[1];

        CheckMedal();

        if (state == 0) SetFill();
        if (state == 1) SetFillResizing();
    }

    /// <summary>
    /// Comparisons are strict, so a medal pops only once nowScore is above its threshold; reaching
    /// it exactly is not enough. Each medal object needs a UI_BBoing component.
    /// </summary>
    public void CheckMedal() {
        if(!medalClear[0] && bronzeScore < nowScore) {
            bronzeMedal.GetComponent<UI_BBoing>().Bboing();
            medalClear[0] = true;
        }
        if(!medalClear[1] && silverScore < nowScore) {
            silverMedal.GetComponent<UI_BBoing>().Bboing();
            medalClear[1] = true;
        }
        if(!medalClear[2] && goldScore < nowScore) {
            goldMedal.GetComponent<UI_BBoing>().Bboing();
            medalClear[2] = true;
        }
    }

    /// <summary>
    /// Moves to the next slot of score. The controller calls this only while its round is below 2,
    /// so nowRound goes no higher than 1.
    /// </summary>
    public void AddRound() {
        fakeFillRect.gameObject.SetActive(false);
        nowRound++;
    }

    /// <summary>
    /// Clears both rounds and redraws in the current layout. The medal flags and firstScore are
    /// left unchanged.
    /// </summary>
    public void Resetting() {
        nowRound = 0;
        score[0] = 0;
        score[1] = 0;
        nowScore = 0;

        if (state == 0) SetFill();
        if (state == 1) SetFillResizing();
    }

    /// <summary>
    /// Eases the real fill the same way as SetFakeFillRoutine: 60% of the remaining gap per frame
    /// for about one second. It resizes through Setttttt, so the height stays unchanged.
    /// </summary>
    public IEnumerator SetFillRoutine(float _goalWidth) {
        float t = 0;
        Vector2 goalVector = new Vector2(_goalWidth, fillRect.rect.height);

        while (t < 1) {
            Setttttt(Mathf.Lerp(fillRect.rect.width, goalVector.x, 0.6f));
            t += Time.deltaTime;

            yield return null;
        }
    }

    public void SetFillResizing() {
        RectTransform tempParentRect = fillRect.parent.GetComponent<RectTransform>();
        // Same capped share as SetFill, but measured against gameFillRect. Example: nowScore 500
        // with goldScore 1000 gives 406; anything at or over gold gives 812.
        float tempWidth = gameFillRect * nowScore / goldScore > gameFillRect ? gameFillRect : gameFillRect * nowScore / goldScore;
        StartCoroutine(SetFillRoutine(tempWidth));
    }

    /// <summary>
    /// Returns to the choice layout: the ghost is emptied and retinted. SetFill runs after 0.3 s
    /// and SetMedalPosition after 0.52 s. Invoke finds them by name string, so renaming either
    /// method silently stops these calls.
    /// </summary>
    public void ToChoice() {
        state = 0;
        animator.SetTrigger("ToChoice");
        fakeFillRect.rectTransform.sizeDelta = new Vector2(0,fakeFillRect.rectTransform.rect.height);
        fakeFillRect.color = new Color(0f, 0.2705882f, 1f, 0.4666667f);
        Invoke("SetMedalPosition", 0.52f);
        Invoke("SetFill", 0.3f);
    }

    public void SetFakeFillToChoice() {

    }

    /// <summary>
    /// The medals move at once while the fill resize waits 0.3 s. The ghost is hidden and given its
    /// rhythm-game tint, and SetFillResizing is also invoked by name.
    /// </summary>
    public void ToRhythmGame() {
        fakeFillRect.color = new Color(0.1607843f, 0.7294118f, 1f, 0.4666667f);
        fakeFillRect.gameObject.SetActive(false);
        state = 1;
        animator.SetTrigger("ToRhythmgame");
        SetMedalPositionToRhythmGame();
        Invoke("SetFillResizing", 0.3f);
    }
    #endregion
}
