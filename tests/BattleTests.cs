/*
 * Builds whole battle and stage-select scenes in code, runs the game's own controllers on them,
 * and checks scores, saved progress and rewards. The constructor resets the host and the game's
 * static fields before every test, so each test starts from the same state. Build fills each field
 * a battle controller reads from name and value pairs. Open sets the static stage and its data,
 * builds the scene and runs one frame. Drive then steps frames, tapping notes when asked, while
 * Round and StartSets pick dances and start each set. The tests compare result texts, prefs and
 * static fields once the battle or menu has settled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using DanceBattle;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneHelpers;

public class BattleTests
{
    /// <summary>
    /// Putting the reset in the constructor works because xUnit makes a new instance of the class
    /// for each test.
    /// </summary>
    public BattleTests()
    {
        Host.Reset();
        DataLoader.Load();
        // A new run of the game: no deck copied in yet, nothing worn, no reward handed on.
        Static(typeof(DanceChoiceControl), "danceList", null);
        // CopyTo writes into the existing shared array instead of replacing it, so any code that
        // holds that array sees the reset values. The win test later sets element 0 to 1.
        new[] { 0, 250, 500, 750 }.CopyTo(LepieCostumeSpawner.CostumeValue, 0);
        ContestRewardPopup.Reward = 0;
        ContestRewardPopup.Stage = 0;
        RatePopup.clearedStage = 0;
    }

    /// <summary>
    /// Finds a static field, public or private, by name. A wrong name gives null, and the two
    /// Static helpers below then throw NullReferenceException.
    /// </summary>
    static FieldInfo SF(Type _t, string _f) => _t.GetField(_f, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
    static void Static(Type _t, string _f, object _v) => SF(_t, _f).SetValue(null, _v);
    static object Static(Type _t, string _f) => SF(_t, _f).GetValue(null);

    /// <summary>
    /// The object is parented without keeping its world position, so its local values stay at their
    /// defaults. With _on false it is deactivated after parenting.
    /// </summary>
    static GameObject G(Transform _p = null, bool _on = true)
    {
        var g = new GameObject("o");
        if (_p != null) g.transform.SetParent(_p, false);
        g.SetActive(_on);
        return g;
    }
    /// <summary>
    /// Each component gets a new object of its own, placed under _p when one is given.
    /// </summary>
    static T C<T>(Transform _p = null) where T : Component => G(_p).AddComponent<T>();

    /// <summary>
    /// Five animation slots with only the first filled, and empty parent and clip arrays.
    /// </summary>
    static LepieDanceTest Lepie()
    {
        var l = C<LepieDanceTest>();
        return Set(l, "animations", new[] { l.gameObject.AddComponent<Animation>(), null, null, null, null }, "animationParents", new Transform[0], "clips", new AnimationClip[0]);
    }
    /// <summary>
    /// Adds four costume spawners under the dancer, with part values from i + 1: i = 0 gives part 1
    /// and i = 3 gives part 4. None of them has prefabs, and isMe is false for all.
    /// </summary>
    static LepieCostumeSpawner[] Spawners(LepieDanceTest _l) =>
        N(4, i => Set(C<LepieCostumeSpawner>(_l.transform), "e_lepieParts", (E_LepieParts)(i + 1), "prefabs", new GameObject[0], "lepieDance", _l, "isMe", false));

    /// <summary>
    /// Writes all ten deck slots to PlayerPrefs and fills the slots past the given dances with -1.
    /// Deck(10, 11) stores 10, 11 and then eight -1s. The first test shows DanceList holding these
    /// once the scene opens.
    /// </summary>
    static void Deck(params int[] _dances)
    {
        for (int i = 0; i < 10; i++) PlayerPrefs.SetInt("DanceDeck_" + i, i < _dances.Length ? _dances[i] : -1);
    }

    /// <summary>
    /// The panel starts inactive, so the tests can tell from activeSelf whether the win or the lose
    /// panel was shown. It gets two round score texts, one for each round.
    /// </summary>
    static DanceBattleResult Result()
    {
        var r = C<DanceBattleResult>();
        r.gameObject.SetActive(false);
        return Set(r, "stageNameText", C<Text>(), "scoreText", C<Text>(), "rankText", C<Text>(), "roundScoreTexts", N(2, i => C<Text>()),
            "bonusScoreText", C<Text>(), "pearText", C<Text>(), "ticketText", C<Text>());
    }
    /// <summary>
    /// An _i of -1 reads a single Text field, and any other _i reads that element of a Text array
    /// field. Tx(w, "roundScoreTexts", 1) reads the second round's score.
    /// </summary>
    static string Tx(Component _c, string _f, int _i = -1) => _i < 0 ? Host.Get<Text>(_c, _f).text : Host.Get<Text[]>(_c, _f)[_i].text;

    /// <summary>
    /// The parts of a built battle scene that the tests press or read. ctl is a
    /// DanceContestControl, or a TutorialDanceBattle when the scene is built for the tutorial.
    /// </summary>
    class Battle
    {
        public MonoBehaviour ctl;
        public DanceChoiceControl choice;
        public DanceBattleResult win, lose;
        public Text notice, uiText;
        public GameObject[] locks;
        public Button start;
        public ContestScoreBar bar;
        /// <summary>
        /// One note per pattern, in pattern order, for Drive to tap.
        /// </summary>
        public List<NewNote> notes = new List<NewNote>();
    }

    // The battle scene: three patterns of one 100-point note each, so an all-perfect set scores 300.
    static Battle Build(bool _tutorial, Action<Battle> _extra = null)
    {
        var b = new Battle();
        // Every object, including those added by _extra, is made inside the callback passed to
        // Host.Scene.
        Host.Scene(() =>
        {
            C<NewRhythmScore>();
            b.locks = N(10, i => G());
            b.start = C<Button>();
            b.choice = Set(C<DanceChoiceControl>(), "danceIcons", N(10, i => C<Image>()), "choiceMarks", N(10, i => G()), "lockImages", b.locks,
                "choiceIcons", N(3, i => C<Image>()), "startButton", b.start);
            var patterns = N(3, i =>
            {
                var p = C<RhytymGamePattern>();
                var node = C<RhytymGameNode>(p.transform);
                var n = C<NewNote>(node.transform);
                Set(n, "outlineImage", C<Image>(n.transform), "judgementImage", C<Image>(n.transform));
                b.notes.Add(n);
                // Each pattern is switched off after its node and note are made under it, so all
                // three start inactive.
                p.gameObject.SetActive(false);
                return Set(p, "rhytymGameNodes", new[] { node });
            });
            // The cast to RectTransform works because every GameObject in these stubs carries a
            // RectTransform.
            var rhythm = Set(C<NewRhythmControl>(), "rhytymGamePatterns", patterns, "fishBar", (RectTransform)G().transform);
            // Each medal image gets a UI_BBoing on the same object.
            Image Medal() { var m = C<Image>(); m.gameObject.AddComponent<UI_BBoing>(); return m; }
            // fillRect's object is a child of another new object.
            var bar = b.bar = Set(C<ContestScoreBar>(), "fillRect", (RectTransform)G(G().transform).transform, "bronzeMedal", Medal(), "silverMedal", Medal(),
                "goldMedal", Medal(), "fakeFillRect", C<Image>(), "animator", C<Animator>(), "goalScore", N(3, i => C<Text>()), "danceChoiceControl", b.choice);
            b.notice = C<Text>();
            var ui = C<UI_Notice>();
            Set(ui, "noticeText", b.uiText = C<Text>(ui.transform));
            var lepies = N(3, i => Lepie());
            // _tutorial chooses which controller type is built. Both types get the same fields
            // below.
            b.ctl = _tutorial ? (MonoBehaviour)C<TutorialDanceBattle>() : C<DanceContestControl>();
            Set(b.ctl, "danceChoiceControl", b.choice, "rhytymGameControl", rhythm, "contestScoreBar", bar, "noticeText", b.notice, "ui_notice", ui,
                "danceBattleUI", Set(C<DanceBattleUI>(), "danceChoiceAnimator", C<Animator>(), "rhythmGameAnimator", C<Animator>(), "rhythmGameScoreBarAnimator", C<Animator>()),
                "winResult", b.win = Result(), "loseResult", b.lose = Result(),
                "background", Set(C<ContestBackground>(), "background", G(), "stageBackgrounds", N(10, i => G()), "rankFloor", G()),
                "contestRanker", Set(C<ContestRanker>(), "lepies", lepies, "gold", Spawners(lepies[0]), "silver", Spawners(lepies[1]), "bronze", Spawners(lepies[2]),
                    "names", N(3, i => C<Text>()), "me", Lepie()),
                "cameraAnimator", C<Animator>(), "fade", Set(C<UI_Fade>(), "fadeImage", C<Image>()));
            // Runs last, so the extra parts can refer to everything already stored in b.
            _extra?.Invoke(b);
        });
        return b;
    }

    // As StageChoiceControl.StartGame leaves it, then the scene's first frame.
    static Battle Open(int _stage, bool _tutorial = false, Action<Battle> _extra = null)
    {
        // Set before Build, so both values are in place when the scene's first frame runs.
        DanceContestControl.Stage = _stage;
        DanceContestControl.StageData = StageDataContainer.GetStageData(_stage);
        var b = Build(_tutorial, _extra);
        Host.Frame();
        return b;
    }

    // Runs frames, tapping each note when its ring reaches the outline (a perfect) if _hit.
    static bool Drive(Battle _b, Func<bool> _until, bool _hit = true) => Host.RunUntil(() =>
    {
        // A note is tapped only while it is active, not yet judged and its judgement image's x
        // scale is at or below 1.05. With _hit false no note is ever tapped.
        foreach (var n in _b.notes)
            if (_hit && n.isActiveAndEnabled && !n.IsJudged && Host.Get<Image>(n, "judgementImage").transform.localScale.x <= 1.05f)
                n.OnPointerDown(new PointerEventData(null));
        return _until();
    }, 120);

    static void StartSets(Battle _b)
    {
        // The tests show the start button turning on once three dances are picked.
        Assert.True(_b.start.interactable);
        if (_b.ctl is DanceContestControl d) d.StartRhythmGame();
        else ((TutorialDanceBattle)_b.ctl).StartRhythmGame();
    }

    /// <summary>
    /// Before each pick the button must still be off. Afterwards the picks must map through
    /// DanceList to ChoiceDanceNums in order: after Deck(0, 1, 2, 3, 4, 5), Round(b, 3, 4, 5)
    /// expects 3, 4, 5.
    /// </summary>
    static void Round(Battle _b, params int[] _slots)
    {
        foreach (int s in _slots)
        {
            Assert.False(_b.start.interactable);
            _b.choice.ChoiceDance(s);
        }
        Assert.Equal(_slots.Select(s => DanceChoiceControl.DanceList[s]), _b.choice.ChoiceDanceNums);
        StartSets(_b);
    }

    /// <summary>
    /// Read from obscured prefs, with 0 when no value is saved.
    /// </summary>
    static int Tickets => ObscuredPrefs.GetInt("Ticket", 0);

    [Fact]
    public void WonBattleFromSavedDeckSavesStageAndPaysReward()
    {
        // Six dances, so slots 6 to 9 hold -1, as the next assert shows.
        Deck(10, 11, 12, 13, 14, 15);
        int pear = MoneyData.Pear;
        var b = Open(1);
        Assert.Equal(new[] { 10, 11, 12, 13, 14, 15, -1, -1, -1, -1 }, DanceChoiceControl.DanceList);
        // Stage 1's bonus: its costume 1 (a hat) worn adds 20%.
        LepieCostumeSpawner.CostumeValue[0] = 1;

        b.choice.ChoiceDance(0);
        Host.Run(0.3f);
        // The bar previews the chosen dance's 100 points against gold 300.
        Assert.InRange(Host.Get<Image>(b.bar, "fakeFillRect").rectTransform.sizeDelta.x, 33f, 34f);
        // Worked through: 0 is picked, 3 is picked and then tapped again, which takes it out, 6
        // holds -1 and is not taken, and 1 is picked. That leaves two picks and the button off.
        // Then 2 fills the third place, 4 is refused, and the picks are slots 0, 1 and 2, which
        // hold dances 10, 11 and 12.
        b.choice.ChoiceDance(3);
        b.choice.ChoiceDance(3);
        b.choice.ChoiceDance(6);
        b.choice.ChoiceDance(1);
        Assert.False(b.start.interactable);
        b.choice.ChoiceDance(2);
        b.choice.ChoiceDance(4);
        Assert.Equal(new[] { 10, 11, 12 }, b.choice.ChoiceDanceNums);
        StartSets(b);

        // Every note is tapped perfectly, which gives the 300 seen for round 1 below.
        Assert.True(Drive(b, () => b.notice.text == "round 2"));
        // After round 1 the picks are cleared. Slots 0 to 2, used in round 1, are locked, so
        // tapping 0 and 2 picks nothing, and only the first three lock images are on.
        Assert.Equal(new[] { -1, -1, -1 }, b.choice.ChoiceDanceNums);
        b.choice.ChoiceDance(0);
        b.choice.ChoiceDance(2);
        Assert.Equal(new[] { -1, -1, -1 }, b.choice.ChoiceDanceNums);
        Assert.True(b.locks.Take(3).All(l => l.activeSelf) && !b.locks[3].activeSelf);
        Round(b, 3, 4, 5);

        Assert.True(Drive(b, () => b.win.gameObject.activeSelf || b.lose.gameObject.activeSelf));
        Assert.False(b.lose.gameObject.activeSelf);
        // Best sets 300 + 300, then 20% once.
        var w = b.win;
        // The expected texts are, in order, total 720 from (300 + 300) × 1.2, the rank, the two
        // round scores, a bonus of 600 × 0.2 = 120, 100 pears and 1 ticket.
        Assert.Equal(new[] { "720", "RANK 1", "300", "300", "+120", "100", "1" }, new[] { Tx(w, "scoreText"), Tx(w, "rankText"),
            Tx(w, "roundScoreTexts", 0), Tx(w, "roundScoreTexts", 1), Tx(w, "bonusScoreText"), Tx(w, "pearText"), Tx(w, "ticketText") });
        // Winning stage 1 moves the saved stage on to 2 and stores 720 as that stage's best.
        Assert.Equal(2, StageDataContainer.GetNowStage());
        Assert.Equal(720, StageDataContainer.GetMyMaxScore(1));
        // The bar shows the whole total with its bonus.
        Assert.Equal(720, Host.Get<int>(b.bar, "nowScore"));
        Assert.Equal(100, MoneyData.Pear - pear);
        Assert.Equal(1, Tickets);
        // Read by reflection through the lower-case static fields, which the constructor resets
        // through the Reward and Stage members.
        Assert.Equal(30, Static(typeof(ContestRewardPopup), "reward"));
        Assert.Equal(1, Static(typeof(ContestRewardPopup), "stage"));
        Assert.Equal(1, RatePopup.clearedStage);

        // Leaving goes through the Loading scene, with Main as the scene to load next.
        b.win.ToHome();
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Equal("Main", Static(typeof(LoadingScene), "willGoScene"));
    }

    [Fact]
    public void LostBattlePaysNothing()
    {
        Deck(0, 1, 2, 3, 4, 5);
        int pear = MoneyData.Pear;
        var b = Open(1);
        Round(b, 0, 1, 2);
        // With _hit false no note is tapped in either round.
        Assert.True(Drive(b, () => b.notice.text == "round 2", false));
        Round(b, 3, 4, 5);
        Assert.True(Drive(b, () => b.win.gameObject.activeSelf || b.lose.gameObject.activeSelf, false));

        Assert.True(b.lose.gameObject.activeSelf);
        // With no taps the player ends at RANK 4. The saved stage, best score, pears, tickets,
        // reward and cleared stage all keep their starting values.
        Assert.Equal("RANK 4", Tx(b.lose, "rankText"));
        Assert.Equal(1, StageDataContainer.GetNowStage());
        Assert.Equal(0, StageDataContainer.GetMyMaxScore(1));
        Assert.Equal(pear, MoneyData.Pear);
        Assert.Equal(0, Tickets);
        Assert.Equal(0, Static(typeof(ContestRewardPopup), "reward"));
        Assert.Equal(0, RatePopup.clearedStage);
    }

    [Fact]
    public void WinBelowGoldPaysButHandsNoCostume()
    {
        DanceBattleResult result = null;
        Host.Scene(() => result = Result());
        // Stage 3 rewards 300 pears, a ticket and costume 280.
        result.gameObject.SetActive(true);
        // Init is called directly on an active panel, with no battle around it. The second
        // argument acts as the stage number, as the stage name text and clearedStage show.
        result.Init(650, 3, 2, false);
        Assert.Equal(1, Tickets);
        Assert.Equal(0, Static(typeof(ContestRewardPopup), "reward"));
        Assert.Equal(3, RatePopup.clearedStage);
        Assert.Equal("Stage 3", Tx(result, "stageNameText"));

        // Stage 2 has no costume reward: two tickets.
        result.Init(500, 2, 1, false);
        // Tickets go from 1 to 3, so the stage 2 win adds two.
        Assert.Equal(3, Tickets);
        Assert.Equal(0, Static(typeof(ContestRewardPopup), "reward"));
    }

    [Fact]
    public void BonusDanceAddsItsPointsOnlyWhenInTheDeck()
    {
        Deck(0, 1, 2, 3, 4, 5);
        var b = Open(1);
        var ctl = (DanceContestControl)b.ctl;
        var score = DanceContestControl.danceContestScore;
        // The first round's 605 is on the bar, and the second round is playing.
        b.bar.SetScore(605);
        b.bar.AddRound();
        // Sets the stage, clears the score record and makes 1005 the running total. It then checks
        // that the bonus is added on top of 1005 and nothing else, and returns the bonus alone.
        int Bonus(int _stage)
        {
            DanceContestControl.Stage = _stage;
            score.Reset();
            Host.Set(ctl, "nowScore", 1005);
            ctl.AddBonusEffect();
            Assert.Equal(1005, score.GetBeforeCostumeBonusScore());
            Assert.Equal(score.GetCostumeBonusScore(), Host.Get<int>(ctl, "nowScore") - 1005);
            return score.GetCostumeBonusScore();
        }

        // Stage 2: dance 2 in the deck adds 50 points.
        Assert.Equal(50, Bonus(2));
        // The bar shows the whole total with the bonus, not round 1 plus it.
        Assert.Equal(1055, Host.Get<int>(b.bar, "nowScore"));
        // Putting dance 9 in slot 2 takes dance 2 out of the deck, so the stage 2 bonus falls to
        // 0.
        DanceChoiceControl.DanceList[2] = 9;
        Assert.Equal(0, Bonus(2));
    }

    [Fact]
    public void TutorialBubblesPauseAndResumeTheBattle()
    {
        Deck(0, 1, 2, 3, 4, 5);
        GameObject[] bubbles = null;
        GameObject next = null;
        TutorialBattle tutorial = null;
        // _extra adds a TutorialBattle with two hidden bubbles and a hidden next button to the
        // same scene as the battle.
        var b = Open(1, false, x =>
        {
            bubbles = N(2, i => G(null, false));
            next = G(null, false);
            tutorial = Set(C<TutorialBattle>(), "datas", bubbles.Select(g => new TutorialScriptData { tutorialBubble = g }).ToArray(),
                "nextButton", next, "danceChoiceControl", x.choice, "danceContestControl", x.ctl);
        });

        b.choice.ChoiceDance(0);
        Assert.True(bubbles[0].activeSelf && next.activeSelf);
        // The open bubble pauses the battle through Time.timeScale 0, and ClickButton puts it back
        // to 1.
        Assert.Equal(0f, Time.timeScale);
        tutorial.ClickButton();
        Assert.False(bubbles[0].activeSelf || next.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        b.choice.ChoiceDance(1);
        b.choice.ChoiceDance(2);
        // Bubble 1 stays hidden while dances are picked and appears only after the first set has
        // been played.
        Assert.False(bubbles[1].activeSelf);
        StartSets(b);
        Assert.True(Drive(b, () => bubbles[1].activeSelf));
        Assert.Equal("1 Set Finish!", b.uiText.text);
        // Three seconds later the set-finish text is still shown, because the open bubble keeps
        // the battle paused.
        Host.Run(3f);
        Assert.Equal("1 Set Finish!", b.uiText.text);

        tutorial.ClickButton();
        Assert.Equal(1f, Time.timeScale);
        // Closing the last bubble saves HadTutorial3 as true, and the battle then goes on until
        // the notice text reads 3.
        Assert.True(ObscuredPrefs.GetBool("HadTutorial3"));
        Assert.True(Drive(b, () => b.uiText.text == "3"));
    }

    [Fact]
    public void TutorialDanceBattleEndsInWinWithoutReward()
    {
        Deck(0, 1, 2, 3, 4, 5);
        int pear = MoneyData.Pear;
        // true builds a TutorialDanceBattle. One round with no taps still ends in a win at rank 1,
        // and no reward or progress is saved.
        var b = Open(1, true);
        Round(b, 0, 1, 2);
        Assert.True(Drive(b, () => b.win.gameObject.activeSelf || b.lose.gameObject.activeSelf, false));

        Assert.True(b.win.gameObject.activeSelf);
        Assert.Equal("RANK 1", Tx(b.win, "rankText"));
        Assert.Equal(pear, MoneyData.Pear);
        Assert.Equal(0, Tickets);
        Assert.Equal(0, RatePopup.clearedStage);
        Assert.Equal(1, StageDataContainer.GetNowStage());
    }

    [Fact]
    public void StageSelectShowsStagesAndStartsTheChosenOne()
    {
        // Saved progress: stage 3 reached, with a best score of 700 on it.
        ObscuredPrefs.SetInt("NowStage", 3);
        ObscuredPrefs.SetInt("MaxScore_3", 700);
        Scrollbar bar = null;
        UI_FadeScroll scroll = null;
        StageChoiceControl control = null;
        Text stage = null, ticket = null;
        Image locked = null;
        GameObject bonus = null;
        StageRankUI[] rows = null;
        Host.Scene(() =>
        {
            bar = C<Scrollbar>();
            scroll = Set(C<UI_FadeScroll>(), "scrollElement", new List<GameObject>(), "scroll", Set(C<ScrollRect_SetSpeed>(), "horizontalScrollbar", bar));
            var origin = G();
            origin.AddComponent<EnemyChoiceData>();
            // origin carries the EnemyChoiceData that each of the ten stage elements is checked
            // for, and its StageChoiceElement gets ten background objects.
            Set(origin.AddComponent<StageChoiceElement>(), "backgroundPrefebs", N(10, i => G()));
            rows = N(3, i =>
            {
                var l = Lepie();
                return Set(C<StageRankUI>(), "lepieName", C<Text>(), "score", C<Text>(), "lepieDance", l, "lepieCostumeSpawner", Spawners(l), "rank", i);
            });
            control = Set(C<StageChoiceControl>(), "fadeScroll", scroll, "content", G().transform, "enemyElementOrigin", origin, "gameStartButton", C<Button>(),
                "stageText", stage = C<Text>(), "pearText", N(2, i => C<Text>()), "ticketText", new[] { ticket = C<Text>() }, "nameText", C<Text>(),
                "noneStartImage", locked = C<Image>(), "stageChoiceIndex", Set(C<StageChoiceIndex>(), "bonusNameText", C<Text>(), "bonusIcon", C<Image>(), "bonusEffectText", C<Text>()),
                "bonusRewardUI", bonus = G(), "stageIcon", C<Image>(), "stageIconSprites", new Sprite[10], "stageRankUIs", rows);
        });
        Host.Run(0.5f);

        // Ten elements, for stages 1 to 10 in order, each with one child.
        Assert.Equal(Enumerable.Range(1, 10), scroll.ScrollElement.Select(e => e.GetComponent<EnemyChoiceData>().Data.stageNum));
        Assert.All(scroll.ScrollElement, e => Assert.Equal(1, e.transform.childCount));
        Assert.Equal("STAGE 3", stage.text);
        // Stage 3 has been reached, so it is not locked, its bonus panel shows and the ticket text
        // reads 1.
        Assert.False(locked.gameObject.activeSelf);
        Assert.True(bonus.activeSelf);
        Assert.Equal("1", ticket.text);
        Assert.Equal(3, DanceContestControl.StageData.stageNum);
        // The best, 700, sits between gold 900 and silver 600: bronze drops off.
        Assert.Equal(new[] { "Gold 3 900", "Lepie 700", "Silver 3 600" },
            rows.Select(r => Host.Get<Text>(r, "lepieName").text + " " + Host.Get<Text>(r, "score").text));

        // Turns an element index into a scrollbar value across ten elements: index 3 gives 3 / 9 ≈
        // 0.333 and index 9 gives 1. SetPermernentValue then applies the value, and 0.2 seconds
        // are run.
        void ScrollTo(int _index)
        {
            bar.value = _index / 9f;
            scroll.SetPermernentValue();
            Host.Run(0.2f);
        }
        // Stage 4 lies past the saved stage 3, so it shows as locked, with no bonus panel and a
        // ticket text of 2.
        ScrollTo(3);
        Assert.Equal("STAGE 4", stage.text);
        Assert.True(locked.gameObject.activeSelf);
        Assert.False(bonus.activeSelf);
        Assert.Equal("2", ticket.text);

        ScrollTo(1);
        Assert.False(locked.gameObject.activeSelf);
        // willGoScene is cleared first, so the later check proves that StartGame set it.
        Static(typeof(LoadingScene), "willGoScene", "");
        control.StartGame();
        // StartGame stores stage 2 in the private static field and sets the matching StageData,
        // which is the state Open sets up by hand.
        Assert.Equal(2, Static(typeof(DanceContestControl), "stage"));
        Assert.Equal(2, DanceContestControl.StageData.stageNum);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Equal("DanceBattle", Static(typeof(LoadingScene), "willGoScene"));
    }
}
