/*
 * Tests the lesson (solo dance) scene and its result screens. Build creates one rhythm pattern per
 * dance with the given number of notes, plus the clear and fail screens, and wires them to
 * DanceSoloControl. Tests either play by tapping notes at the right moment or open the clear
 * screen directly with Open. They check card draws, shell rewards, quest counts, the dance won and
 * the next scene. Dispose resets the static won-dance value, which ToHome sets.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneHelpers;

public class LessonTests : IDisposable
{
    /// <summary>
    /// These fields hold the scene parts from Build for the assertions, such as the reward and
    /// percentage texts, the clear/fail marks, the progress bars and the end button.
    /// </summary>
    DanceSoloControl ctl; SoloResult_Clear clear; SoloResult_Fail fail; NewNote[][] notes; Card[] cards;
    Text pear, pct; Text[] marks; Image[] bars; GameObject end; LepieDanceTest lepie;

    public LessonTests() { Host.Reset(); DataLoader.Load(); }
    /// <summary>
    /// ToHome writes this static, so it is reset to keep one test's won dance out of the next.
    /// </summary>
    public void Dispose() { HomeBeforeSceneControl.soloGetDance = 0; }

    // The lesson scene: one pattern per dance with the given number of one-note beats, one heart.
    void Build(params int[] _beats)
    {
        Host.Scene(() =>
        {
            Add<NewRhythmScore>();
            notes = new NewNote[_beats.Length][];
            // N builds one pattern per dance. Each note sits under its own node, and the pattern's
            // node list is read back from the notes' parents.
            var pats = N(_beats.Length, i =>
            {
                var p = Add<RhytymGamePattern>("Pattern" + i, null, false);
                notes[i] = N(_beats[i], j => Note("Note", Add<RhytymGameNode>("Node", p)));
                return Set(p, "rhytymGameNodes", notes[i].Select(n => n.transform.parent.GetComponent<RhytymGameNode>()).ToArray());
            });
            var rc = Set(Add<NewRhythmControl>(), "rhytymGamePatterns", pats, "fishBar", Add<RectTransform>(), "heart", 1);
            ctl = Add<DanceSoloControl>();
            var panel = Panel();
            cards = Cards(panel);
            clear = Set(Add<SoloResult_Clear>("Clear", panel, false), "danceSoloControl", ctl, "cards", cards, "soloClearAnimator", A(),
                "cardsAnimator", A(), "endButton", end = Off("End"), "pearText", pear = Tx());
            fail = Set(Add<SoloResult_Fail>("Fail", panel, false), "danceSoloControl", ctl, "rhytymGameControl", rc, "progressBar", bars = N(2, _ => Im(0)),
                "iconFill", N(3, _ => Im()), "clearText", marks = N(3, _ => Tx()), "danceIcon", N(3, _ => Im()), "danceName", N(3, _ => Tx()),
                "uI_Stars", N(3, _ => Stars()), "percentageText", pct = Tx());
            Set(ctl, "ui_notice", Notice(), "rhythmControl", rc, "soloResult_Clear", clear, "soloResult_Fail", fail, "lepieDance", lepie = Lepie(),
                "topAnimator", N(2, _ => A()), "cameraAnimator", A(), "fade", Fade());
        });
        Host.Frame();
    }

    static void Tap(NewNote _n)
    {
        // Waits until the note is active and its judgement ring has shrunk to scale 1.1 or below,
        // then presses it, so the tap counts as a timed hit.
        var ring = Host.Get<Image>(_n, "judgementImage").transform;
        Assert.True(Host.RunUntil(() => _n.isActiveAndEnabled && ring.localScale.x <= 1.1f));
        _n.OnPointerDown(P());
    }

    // Opens the clear screen for the given dances without playing.
    void Open(params int[] _d)
    {
        // Sets the dances and the clear screen's cards directly, then activates the panel and the
        // clear screen, skipping play.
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
        // Dances 7 to 11 start out owned, and the fixed seed makes the draws the same on every
        // run.
        for (int k = 7; k < 12; k++) DanceBoughtData.SetHadDance(k, true);
        UnityEngine.Random.InitState(4);
        Build(1, 1, 1);
        int pear0 = MoneyData.Pear, lessons = QuestDataContainer.QuestCount[(int)E_QuestType.Lesson_Success], got = Count(E_QuestType.Get_Dance);
        foreach (var n in notes.SelectMany(x => x)) Tap(n);
        Assert.True(Host.RunUntil(() => clear.isActiveAndEnabled));
        int[] d = ctl.SoloDanceNum;
        // The three drawn dances are distinct, and each lies in 7 to 30 or in 101 to 130.
        Assert.Equal(3, d.Distinct().Count());
        Assert.All(d, x => Assert.True(x >= 7 && x <= 30 || x >= 101 && x <= 130));
        Assert.False(fail.gameObject.activeSelf);
        Assert.Equal(3001, Repeat(lepie));
        Host.Frame();
        // The reward comes from the star total of the drawn dances divided by 3. For example, a
        // total of 3 picks index 1, which pays 150 shells.
        int reward = new[] { 0, 150, 310 }[d.Sum(x => DanceDataContainer.SearchDance(x).star) / 3];
        Assert.Equal(reward.ToString(), pear.text);
        clear.OpenCardSetting(1);
        Assert.True(Host.RunUntil(() => end.activeSelf, 3));
        // The opened card must show one of the three lesson dances.
        Assert.Contains(cards[1].CardNum, d);
        clear.ToHome();
        Assert.Equal(pear0 + reward, MoneyData.Pear);
        Assert.Equal(lessons + 1, QuestDataContainer.QuestCount[(int)E_QuestType.Lesson_Success]);
        Assert.Equal(got + 1, Count(E_QuestType.Get_Dance));
        Assert.Equal(cards[1].CardNum, HomeBeforeSceneControl.soloGetDance);
        // ToHome moves to "Loading" with Main as the next scene.
        Assert.Equal(("Loading", "Main"), (ActiveScene, Next));
    }

    [Fact]
    public void FailedLessonShowsItsProgress()
    {
        // The second dance has two notes. Tapping only its first note leaves one missed, which
        // uses up the single heart.
        Build(1, 2, 1);
        Tap(notes[0][0]);
        Tap(notes[1][0]);
        Assert.True(Host.RunUntil(() => fail.isActiveAndEnabled));
        Host.Run(2);
        // Only the first dance is marked CLEAR. The first progress bar stays in 0.45 to 0.5,
        // beside the 45% text.
        Assert.Equal(new[] { "CLEAR", "FAIL", "FAIL" }, marks.Select(t => t.text));
        Assert.Equal("45%", pct.text);
        Assert.InRange(bars[0].fillAmount, 0.45f, 0.5f);
        Assert.Equal(0, bars[1].fillAmount);
        Assert.False(clear.gameObject.activeSelf);
        Assert.Equal(3002, Repeat(lepie));
    }

    [Fact]
    public void EmptyCardPaysPearsButCountsNoWonDance()
    {
        ObscuredPrefs.SetBool("HadTutorial_1", true);
        Build(1, 1, 1);
        Open(7, 101, 201);
        int pear0 = MoneyData.Pear, got = Count(E_QuestType.Get_Dance), bonus = Count(E_QuestType.Get_DanceBonus_1);
        // With this seed and these dances, card 0 comes out empty (-1).
        UnityEngine.Random.InitState(4);
        clear.OpenCardSetting(0);
        Assert.Equal(-1, Host.Get<int[]>(clear, "result")[0]);
        clear.ToHome();
        // An empty card still pays the 310 shells, but it adds nothing to Get_Dance or
        // Get_DanceBonus_1.
        Assert.Equal(pear0 + 310, MoneyData.Pear);
        Assert.Equal((got, bonus), (Count(E_QuestType.Get_Dance), Count(E_QuestType.Get_DanceBonus_1)));
    }

    [Fact]
    public void OneCardPerShuffleAndTheAdRemixNeverRepeatsAnOutcome()
    {
        ObscuredPrefs.SetBool("HadTutorial_1", true);
        Build(1, 1, 1);
        Open(7, 101, 201);
        clear.OpenCardSetting(0);
        // A second card in the same shuffle stays closed until ShowRV allows another draw. The new
        // result differs from the first and is one of the three dances.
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
        // Without HadTutorial_1 the lesson runs on its tutorial path. Go resets everything, marks
        // dances 0 to _owned - 1 as owned, wins one of 7, 8 and 9, saves it and returns the next
        // scene. With 4 owned the next scene is Main; with 5 owned it is TutorialMain_3.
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
