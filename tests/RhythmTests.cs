/*
 * Tests for the rhythm game, built from note helpers that set private fields through Host and from
 * a control made of patterns, nodes and notes. A note's judgement ring shrinks toward its outline:
 * tapping near the outline counts as perfect, tapping early counts as good, and letting the time
 * run out counts as a miss. NewRhythmScore collects judgement counts and score, and the practice
 * test follows this from the timed start of the dance to the result panel. The other tests cover
 * one part each: single notes, linked pairs of notes, a drag note that ends its node, and the
 * upside-down drag used by skill 15.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static SceneHelpers;

public class RhythmTests
{
    public RhythmTests() { Host.Reset(); }

    /// <summary>
    /// Adding an Image gives the new object a RectTransform, which the cast relies on.
    /// </summary>
    static RectTransform Rect(Component _parent = null) { return (RectTransform)Add<Image>(null, _parent).transform; }

    static NewNote Note(Component _parent, int _score, float _time = 1f, bool _active = false)
    {
        NewNote n = Add<NewNote>("Note", _parent, _active);
        // Notes start inactive by default, so their ring does not start shrinking until a pattern
        // or a test enables them.
        return Set(n, "outlineImage", Add<Image>("Outline", n), "judgementImage", Add<Image>("Ring", n), "score", _score, "judgementTime", _time);
    }
    /// <summary>
    /// The tests treat a ring scale of 1.02 or less as the ring having reached the outline, which
    /// is the perfect window.
    /// </summary>
    static float Ring(NewNote _n) { return Host.Get<Image>(_n, "judgementImage").transform.localScale.x; }
    /// <summary>
    /// The pointer data is built with no EventSystem; OnPointerDown is called directly.
    /// </summary>
    static void Tap(NewNote _n) { _n.OnPointerDown(new PointerEventData(null)); }

    // One node per score, each holding one hidden note; the pattern itself starts hidden.
    static RhytymGamePattern Pattern(Component _parent, params int[] _scores)
    {
        RhytymGamePattern p = Add<RhytymGamePattern>("Pattern", _parent, false);
        RhytymGameNode[] nodes = _scores.Select(s => { RhytymGameNode n = Add<RhytymGameNode>("Node", p); Note(n, s); return n; }).ToArray();
        return Set(p, "rhytymGameNodes", nodes);
    }
    static NewRhythmControl Control(int _hearts, params int[][] _patterns)
    {
        NewRhythmControl c = Add<NewRhythmControl>();
        // Each int array becomes one pattern whose nodes carry those note scores; fishBar and the
        // heart count are set on the control.
        return Set(c, "rhytymGamePatterns", _patterns.Select(s => Pattern(c, s)).ToArray(), "fishBar", Rect(c), "heart", _hearts);
    }

    [Fact]
    public void Practice_NotesOnTimeEarlyAndUnhit_ResultCountsPerfectGoodMiss()
    {
        // The practice dance index is static and must be set before the scene's controls start.
        DancePracticeControl.PracticeDance = 7;
        NewRhythmScore score = null;
        NewRhythmControl rhythm = null;
        DancePracticeResult result = null;
        Text[] texts = null;
        Host.Scene(() =>
        {
            score = Add<NewRhythmScore>();
            rhythm = Control(3, new[] { 100, 50, 30 });
            texts = Enumerable.Range(0, 4).Select(i => Add<Text>()).ToArray();
            NewRhythmJudementText judText = Add<NewRhythmJudementText>();
            Host.Set(judText, "judText", judText.gameObject.AddComponent<Text>());
            result = Add<DancePracticeResult>("Result", null, false);
            Set(result, "rhythmGameScore", score, "scoreText", texts[0], "perfectText", texts[1], "goodText", texts[2], "missText", texts[3],
                "newRhythmJudementText", judText, "practiceResultAnimator", result.gameObject.AddComponent<Animator>());
            Set(Add<DancePracticeControl>(), "ui_notice", Set(Add<UI_Notice>(), "noticeText", Add<Text>()), "dancePracticeResult", result.gameObject,
                "rhythmScore", score, "rhythmControl", rhythm, "topAnimator", Add<Animator>(), "lepieDance", Lepie(), "cameraAnimator", Add<Animator>());
        });
        NewNote[] notes = rhythm.GetComponentsInChildren<NewNote>(true);

        // The practice run opens with a timed lead-in, so the test lets 3 s pass before expecting
        // play and the first note.
        Host.Run(3f);
        Assert.True(Host.RunUntil(() => rhythm.IsPlaying && notes[0].gameObject.activeInHierarchy, 1));
        Assert.True(Host.RunUntil(() => Ring(notes[0]) <= 1.02f, 2));
        // The first note is tapped at the outline for a perfect, and the second is tapped as soon
        // as it appears, which makes it a good; the third is never tapped and misses.
        Tap(notes[0]);
        Assert.True(Host.RunUntil(() => notes[1].gameObject.activeInHierarchy, 1));
        Tap(notes[1]);
        Assert.True(Host.RunUntil(() => !rhythm.IsPlaying, 3));

        Assert.True(rhythm.IsClear);
        // One progress entry per pattern; 1 means that pattern finished.
        Assert.Equal(new[] { 1f }, rhythm.GetPatternProgress());
        Assert.Equal(new[] { 1, 1, 1 }, score.RhythmgameJud);
        // 100 for the perfect plus 50 for the good, minus 30 for the miss, gives 120.
        Assert.Equal(100 + 50 - 30, score.Score);
        Assert.False(result.gameObject.activeSelf);

        // The result texts fill in over time, so the test waits up to 6 s for the miss count and
        // then 1.5 s more before the panel is active.
        Assert.True(Host.RunUntil(() => texts[3].text == "1", 6));
        Host.Run(1.5f);
        Assert.True(result.gameObject.activeSelf);
        // The panel's score text reads 150, which is 100 + 50 with the 30 for the miss not taken
        // off, although Score holds 120.
        Assert.Equal(new[] { "150", "1", "1", "1" }, texts.Select(t => t.text));
        Assert.Empty(result.GetComponentsInChildren<NewRhythmJudementText>(true));
    }

    [Fact]
    public void Note_PerfectAtOutline_GoodWhenEarly_MissWhenUnhit_ScoreNotBelowZero()
    {
        NewRhythmScore score = Add<NewRhythmScore>();
        // The 0.3 s judgement time makes the unhit note miss quickly.
        NewNote onTime = Note(null, 100), early = Note(null, 40), unhit = Note(null, 500, 0.3f);
        int perfects = 0, misses = 0;
        onTime.PerfectEvent += () => perfects++;
        // The early note's PerfectEvent is counted only to show that a good hit does not raise it.
        early.PerfectEvent += () => perfects++;
        unhit.MissEvent += () => misses++;
        foreach (NewNote n in new[] { onTime, early, unhit }) n.gameObject.SetActive(true);

        Host.Frame();
        Tap(early);
        Assert.True(Host.RunUntil(() => unhit.IsJudged, 1));
        // The good hit of 40 and the miss of 500 leave the score at 0, not -460, because the score
        // floors at zero.
        Assert.Equal(0, score.Score);
        Assert.True(Host.RunUntil(() => Ring(onTime) <= 1.02f, 2));
        Tap(onTime);
        // A second tap on a note that is already judged counts nothing more.
        Tap(onTime);
        Host.Run(1f);

        Assert.Equal(new[] { 1, 1, 1 }, score.RhythmgameJud);
        Assert.Equal((1, 1), (perfects, misses));
        Assert.Equal(new[] { 100 }, score.PerfectScoreList);
        Assert.Equal(new[] { 40 }, score.GoodScoreList);
        // The floored 0 plus the perfect of 100 gives 100.
        Assert.Equal(100, score.Score);
        Assert.False(onTime.gameObject.activeSelf);
        // A hit note hides itself, while a missed note stays visible with its ring tinted
        // MissColor.
        Assert.True(unhit.gameObject.activeSelf);
        Assert.Equal(NewNote.MissColor, Host.Get<Image>(unhit, "judgementImage").color);
    }

    [Fact]
    public void LinkedNotes_ScoreOnce_ForAHitAndForAMiss()
    {
        NewRhythmScore score = Add<NewRhythmScore>();
        RhytymGamePattern pattern = Set(Add<RhytymGamePattern>(), "rhytymGameNodes", new RhytymGameNode[0]);
        // The empty pattern is only initialised so that the notes in this test can report into
        // score.
        pattern.InitPattern(score, Rect());
        // Pair builds two notes that point at each other through linkNote and belong to the same
        // pattern.
        RhytymGameNote[] Pair(int _a, int _b)
        {
            RhytymGameNote a = Add<RhytymGameNote>(), b = Add<RhytymGameNote>();
            Set(a, "score", _a, "noteColorImage", a.gameObject.AddComponent<Image>(), "rhytymGamePattern", pattern, "linkNote", b);
            Set(b, "score", _b, "noteColorImage", b.gameObject.AddComponent<Image>(), "rhytymGamePattern", pattern, "linkNote", a);
            return new[] { a, b };
        }
        RhytymGameNote[] hit = Pair(100, 70), missed = Pair(30, 20);

        hit[0].Judgement(E_NoteState.Perfect);
        hit[1].Judgement(E_NoteState.Perfect);
        // Miss on a note already judged Perfect leaves it Perfect and adds no miss.
        hit[0].Miss();
        // One half of a linked pair missing on its own does not record a miss.
        missed[0].Miss();
        Assert.Equal(0, score.RhythmgameJud[2]);
        // Once the partner misses too, the pair records exactly one miss, and repeating Miss adds
        // nothing.
        missed[1].Miss();
        missed[0].Miss();

        Assert.Equal(new[] { 1, 0, 1 }, score.RhythmgameJud);
        // One perfect pair and one missed pair leave a score of 70 - 30 = 40.
        Assert.Equal(70 - 30, score.Score);
        Assert.Equal(E_NoteState.Perfect, hit[0].GetNoteState);
    }

    [Fact]
    public void Drag_TakenTo09_JudgesItsEndNote_AndEndsItsNode()
    {
        NewRhythmScore score = Add<NewRhythmScore>();
        RhytymGameNode node = null;
        TutorialDrag drag = null;
        NewNote[] notes = null;
        GameObject holder = null;
        Host.Scene(() =>
        {
            node = Add<RhytymGameNode>();
            holder = new GameObject("DragHolder");
            holder.transform.SetParent(node.transform);
            holder.SetActive(false);
            drag = Add<TutorialDrag>("Drag", holder.transform);
            Add<Mask>(null, drag);
            Slider slider = Add<Slider>(null, drag);
            // The slider's change callback is what runs drag.Slide, so setting slider.value below
            // drives the drag logic.
            slider.onValueChanged.AddListener(_ => drag.Slide());
            notes = new[] { Note(drag, 0, 1f, true), Note(drag, 0, 1f, true) };
            Set(drag, "slider", slider, "sliderRecttrasform", (RectTransform)slider.transform, "guardRect", Rect(drag), "backgroundFillImage", Add<Image>(null, drag),
                "dragNote", notes, "score", new[] { 80, 120 }, "judgementTime", new[] { 1f, 1f });
        });
        int perfects = 0;
        drag.PerfectEvent += () => perfects++;
        node.FishBar = Rect();
        // NodePlay activates the inactive holder, so it is active right after the coroutine
        // starts.
        node.StartCoroutine(node.NodePlay());

        Assert.True(holder.activeSelf);
        // The test waits for the ring of the end note, notes[1], to reach its outline before the
        // drag begins.
        Assert.True(Host.RunUntil(() => Ring(notes[1]) <= 1.02f, 2));
        drag.OnBeginDrag(new PointerEventData(null));
        Host.Run(0.5f);
        // Half a second into the held drag, the end note's ring is still above 0.95 in scale.
        Assert.True(Ring(notes[1]) > 0.95f);
        Host.Get<Slider>(drag, "slider").value = 0.5f;
        // A slider value of 0.5 is not far enough, so the node keeps running.
        Assert.True(holder.activeSelf);
        Host.Get<Slider>(drag, "slider").value = 0.9f;
        // At 0.9 the drag judges its end note and ends the node within one frame.
        Host.Frame();

        Assert.False(holder.activeSelf);
        Assert.Equal(1, perfects);
        Assert.Equal(new[] { 1, 0, 0 }, score.RhythmgameJud);
        // Only the end note's score of 120 is added; the first note stays unjudged.
        Assert.Equal(120, score.Score);
        Assert.False(notes[0].IsJudged);
        Assert.False(node.IsPlaying);
    }

    [Fact]
    public void Drag_Skill15_StaysUpsideDownOnEachEnable()
    {
        GameObject holder = new GameObject("DragHolder");
        holder.SetActive(false);
        TutorialDrag drag = Add<TutorialDrag>("Drag", holder.transform);
        Add<Mask>(null, drag);
        Slider slider = Add<Slider>(null, drag);
        Set(drag, "slider", slider, "sliderRecttrasform", (RectTransform)slider.transform, "guardRect", Rect(drag), "backgroundFillImage", Add<Image>(null, drag),
            "dragNote", new[] { Note(drag, 0), Note(drag, 0) }, "judgementTime", new[] { 1f, 1f });
        // SkillNum is static, so the finally block resets it to 0 and other tests do not see skill
        // 15.
        SkillControl.SkillNum = 15;
        try
        {
            // Enabling twice still leaves the holder upside down, so each enable sets the flip and
            // does not toggle it.
            holder.SetActive(true);
            holder.SetActive(false);
            holder.SetActive(true);
            Assert.True((holder.transform.rotation * Vector3.up).y < -0.99f);
        }
        finally { SkillControl.SkillNum = 0; }
    }
}
