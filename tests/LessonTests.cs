using System;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static B7;

// Scene-building helpers shared by LessonTests, TutorialTests, PlazaTests, ScreensTests and RulesTests.
static class B7
{
    public static T C<T>(string _n = null, Component _p = null, bool _on = true) where T : Component
    {
        var g = new GameObject(_n ?? typeof(T).Name);
        if (_p) g.transform.SetParent(_p.transform, false);
        g.SetActive(_on);
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }
    public static T F<T>(T _o, params object[] _kv) { for (int i = 0; i < _kv.Length; i += 2) Host.Set(_o, (string)_kv[i], _kv[i + 1]); return _o; }
    public static T[] N<T>(int _n, Func<int, T> _f) { return Enumerable.Range(0, _n).Select(_f).ToArray(); }
    public static Animator A() { return C<Animator>(); }
    public static Text Tx() { return C<Text>(); }
    public static Image Im(float _fill = 1) { var i = C<Image>(); i.fillAmount = _fill; return i; }
    public static GameObject Off(string _n) { return C<Transform>(_n, null, false).gameObject; }
    public static PointerEventData P(float _x = 0) { return new PointerEventData(null) { position = new Vector2(_x, 0) }; }
    public static string Next => (string)typeof(LoadingScene).GetField("willGoScene", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
    public static string Active => SceneManager.GetActiveScene().name;
    public static int Repeat(LepieDanceTest _l) { return Host.Get<int>(_l, "repeatDance"); }
    public static UI_Stars Stars() { return F(C<UI_Stars>(), "starts", N(5, _ => Im())); }
    public static UI_Notice Notice() { return F(C<UI_Notice>(), "noticeText", Tx()); }
    public static UI_Fade Fade() { return F(C<UI_Fade>(), "fadeImage", Im()); }
    public static NewNote Note(string _n, Component _p = null, float _time = 1) { return F(C<NewNote>(_n, _p, false), "outlineImage", Im(), "judgementImage", Im(), "judgementTime", _time); }
    // A result panel two levels below an inactive root, as the lesson controls open it; returns the panel.
    public static Transform Panel() { return C<Transform>("Panel", C<Transform>("Result", null, false)); }
    public static Card[] Cards(Transform _panel) { return N(3, i => F(C<Card>("Card" + i, _panel), "danceName", Tx(), "star", Stars(), "danceIcon", Im(), "newIcon", Im(), "cardAnimator", A())); }
    public static LepieDanceTest Lepie()
    {
        var l = C<LepieDanceTest>("Lepie");
        var body = C<Animation>("Body", l);
        var parts = N(5, i => i == 0 ? body.transform : C<Transform>("Part" + i, l));
        return F(l, "animationParents", parts, "animations", new[] { body, null, null, null, null }, "clips", new AnimationClip[0]);
    }
}

public class LessonTests : IDisposable
{
    DanceSoloControl ctl; SoloResult_Clear clear; SoloResult_Fail fail; NewNote[][] notes; Card[] cards;
    Text pear, pct; Text[] marks; Image[] bars; GameObject end; LepieDanceTest lepie;

    public LessonTests() { Host.Reset(); DataLoader.Load(); }
    public void Dispose() { HomeBeforeSceneControl.soloGetDance = 0; }

    // The lesson scene: one pattern per dance with the given number of one-note beats, one heart.
    void Build(params int[] _beats)
    {
        Host.Scene(() =>
        {
            C<NewRhythmScore>();
            notes = new NewNote[_beats.Length][];
            var pats = N(_beats.Length, i =>
            {
                var p = C<RhytymGamePattern>("Pattern" + i, null, false);
                notes[i] = N(_beats[i], j => Note("Note", C<RhytymGameNode>("Node", p)));
                return F(p, "rhytymGameNodes", notes[i].Select(n => n.transform.parent.GetComponent<RhytymGameNode>()).ToArray());
            });
            var rc = F(C<NewRhythmControl>(), "rhytymGamePatterns", pats, "fishBar", C<RectTransform>(), "heart", 1);
            ctl = C<DanceSoloControl>();
            var panel = Panel();
            cards = Cards(panel);
            clear = F(C<SoloResult_Clear>("Clear", panel, false), "danceSoloControl", ctl, "cards", cards, "soloClearAnimator", A(),
                "cardsAnimator", A(), "endButton", end = Off("End"), "pearText", pear = Tx());
            fail = F(C<SoloResult_Fail>("Fail", panel, false), "danceSoloControl", ctl, "rhytymGameControl", rc, "progressBar", bars = N(2, _ => Im(0)),
                "iconFill", N(3, _ => Im()), "clearText", marks = N(3, _ => Tx()), "danceIcon", N(3, _ => Im()), "danceName", N(3, _ => Tx()),
                "uI_Stars", N(3, _ => Stars()), "percentageText", pct = Tx());
            F(ctl, "ui_notice", Notice(), "rhythmControl", rc, "soloResult_Clear", clear, "soloResult_Fail", fail, "lepieDance", lepie = Lepie(),
                "topAnimator", N(2, _ => A()), "cameraAnimator", A(), "fade", Fade());
        });
        Host.Frame();
    }

    static void Tap(NewNote _n)
    {
        var ring = Host.Get<Image>(_n, "judgementImage").transform;
        Assert.True(Host.RunUntil(() => _n.isActiveAndEnabled && ring.localScale.x <= 1.1f));
        _n.OnPointerDown(P());
    }

    // Opens the clear screen for the given dances without playing.
    void Open(params int[] _d)
    {
        Host.Set(ctl, "soloDanceNum", _d);
        clear.cardsssss = _d;
        clear.transform.parent.parent.gameObject.SetActive(true);
        clear.gameObject.SetActive(true);
        Host.Frame();
    }

    [Fact]
    public void ClearedLessonPaysPearsAndACardWinsOneOfItsDances()
    {
        ObscuredPrefs.SetBool("HadTutorial_1", true);
        for (int k = 7; k < 12; k++) DanceBoughtData.SetHadDance(k, true);
        UnityEngine.Random.InitState(4);
        Build(1, 1, 1);
        int pear0 = MoneyData.Pear, lessons = QuestDataContainer.QuestCount[(int)E_QuestType.Lesson_Success];
        foreach (var n in notes.SelectMany(x => x)) Tap(n);
        Assert.True(Host.RunUntil(() => clear.isActiveAndEnabled));
        int[] d = ctl.SoloDanceNum;
        Assert.Equal(3, d.Distinct().Count());
        Assert.All(d, x => Assert.True(x >= 7 && x <= 30 || x >= 101 && x <= 130));
        Assert.False(fail.gameObject.activeSelf);
        Assert.Equal(3001, Repeat(lepie));
        Host.Frame();
        int reward = new[] { 0, 150, 310 }[d.Sum(x => DanceDataContainer.SearchDance(x).star) / 3];
        Assert.Equal(reward.ToString(), pear.text);
        clear.OpenCardSetting(1);
        Assert.True(Host.RunUntil(() => end.activeSelf, 3));
        Assert.Contains(cards[1].CardNum, d);
        clear.ToHome();
        Assert.Equal(pear0 + reward, MoneyData.Pear);
        Assert.Equal(lessons + 1, QuestDataContainer.QuestCount[(int)E_QuestType.Lesson_Success]);
        Assert.Equal(cards[1].CardNum, HomeBeforeSceneControl.soloGetDance);
        Assert.Equal(("Loading", "Main"), (Active, Next));
    }

    [Fact]
    public void FailedLessonShowsItsProgress()
    {
        Build(1, 2, 1);
        Tap(notes[0][0]);
        Tap(notes[1][0]);
        Assert.True(Host.RunUntil(() => fail.isActiveAndEnabled));
        Host.Run(2);
        Assert.Equal(new[] { "CLEAR", "FAIL", "FAIL" }, marks.Select(t => t.text));
        Assert.Equal("45%", pct.text);
        Assert.InRange(bars[0].fillAmount, 0.45f, 0.5f);
        Assert.Equal(0, bars[1].fillAmount);
        Assert.False(clear.gameObject.activeSelf);
        Assert.Equal(3002, Repeat(lepie));
    }

    [Fact]
    public void OneCardPerShuffleAndTheAdRemixNeverRepeatsAnOutcome()
    {
        ObscuredPrefs.SetBool("HadTutorial_1", true);
        Build(1, 1, 1);
        Open(7, 101, 201);
        clear.OpenCardSetting(0);
        clear.OpenCardSetting(2);
        Assert.False(cards[2].IsOpen);
        clear.ShowRV();
        clear.OpenCardSetting(2);
        Assert.True(cards[2].IsOpen);
        int[] r = Host.Get<int[]>(clear, "result");
        Assert.NotEqual(r[0], r[1]);
        Assert.Contains(r[1], new[] { 7, 101, 201 });
    }

    [Fact]
    public void TutorialLessonAlwaysWinsADanceAndSavesIt()
    {
        string Go(int _owned)
        {
            Host.Reset(); DataLoader.Load();
            for (int d = 0; d < _owned; d++) DanceBoughtData.SetHadDance(d, true);
            Build(1, 1, 1);
            Open(7, 8, 9);
            clear.OpenCardSetting(0);
            Assert.Contains(cards[0].CardNum, new[] { 7, 8, 9 });
            clear.ToHome();
            Assert.True(DanceBoughtData.GetHadDance(cards[0].CardNum));
            return Next;
        }
        Assert.Equal("Main", Go(4));
        Assert.Equal("TutorialMain_3", Go(5));
    }
}
