/*
 * Drives tutorial components through scripted scenes and asserts what they visibly do. Each test
 * builds a scene with Host.Scene, wires serialized fields by name through Set and the SceneHelpers
 * builders, then advances time with Host.Frame, Host.Run and Host.RunUntil while simulating
 * touches through OnPointerDown or OnPointerClick. Every test starts from Host.Reset and
 * DataLoader.Load. Assertions read the time scale, active flags, Perfect counts, prefs, dance
 * ownership and the requested next scene.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneHelpers;

public class TutorialTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset and load run before every test.
    /// </summary>
    public TutorialTests() { Host.Reset(); DataLoader.Load(); }

    [Fact]
    public void SoloTutorialWaitsForEachTouchThenGivesDanceTwo()
    {
        // These locals are assigned inside the scene lambda so that the assertions after
        // Host.Scene can reach the built objects.
        NewNote normal = null; NewNote[] dbl = null; TutorialDrag drag = null; Slider slider = null; TutorialLongTouchNote lng = null;
        GameObject[] bubble = null; TutorialSoloResult res = null; Card[] cards = null; GameObject end = null;
        Host.Scene(() =>
        {
            Add<NewRhythmScore>();
            normal = Note("Normal", null, 1.8f);
            dbl = N(2, i => Note("Double" + i, null, 1.8f));
            drag = Add<TutorialDrag>("Drag", Add<Transform>("DragRoot", null, false));
            Add<Mask>("Mask", drag);
            Set(drag, "slider", slider = Add<Slider>(), "sliderRecttrasform", Add<RectTransform>(), "guardRect", Add<RectTransform>(),
                "backgroundFillImage", Im(), "dragNote", N(2, i => Note("DragNote" + i, drag)), "judgementTime", new[] { 1.8f, 1.8f });
            // Slider changes are routed to drag.Slide, so setting slider.value later is how the
            // test performs the drag.
            slider.onValueChanged.AddListener(_ => drag.Slide());
            lng = Set(Add<TutorialLongTouchNote>("Long", null, false), "outlineImage", Im(), "judgementImage", Im(), "judgementTime", 3f, "stateImage", Im());
            var panel = Panel();
            res = Set(Add<TutorialSoloResult>("Result", panel, false), "cards", cards = Cards(panel), "soloClearAnimator", A(), "cardsAnimator", A(),
                "endButton", end = Off("End"), "pearText", Tx());
            Set(Add<TutorialSolo>(), "ui_notice", Notice(), "soloResult_Clear", res, "lepieDance", Lepie(), "topAnimator", N(2, _ => A()),
                "cameraAnimator", A(), "fade", Fade(), "normalNote", normal, "doubleNote", dbl, "dragNote", drag, "longNote", lng,
                "nextButton", Off("Next"), "notTouchFade", Off("Block"), "bubble", bubble = N(4, i => Off("Bubble" + i)));
        });
        // Advances one frame before polling, so the touch just sent gets a frame to be handled
        // before the condition is checked with a limit of 10.
        bool Then(Func<bool> _c) { Host.Frame(); return Host.RunUntil(_c, 10); }

        Assert.True(Host.RunUntil(() => bubble[0].activeSelf, 10));
        // After running on, time is still frozen and the first bubble is still shown, so the
        // tutorial waits for the touch instead of moving on by itself.
        Host.Run(1);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(bubble[0].activeSelf);
        normal.OnPointerDown(P());
        Assert.True(Then(() => bubble[1].activeSelf && Time.timeScale == 0));
        dbl[0].OnPointerDown(P());
        // Touching only the first note of the double keeps time frozen and bubble 1 shown, so both
        // notes must be touched.
        Assert.True(Then(() => Time.timeScale == 0));
        Assert.True(bubble[1].activeSelf);
        dbl[1].OnPointerDown(P());
        Assert.True(Then(() => bubble[2].activeSelf));
        // Moving the slider to 0.95 is expected to hide the drag root at once, before any frame
        // runs.
        slider.value = 0.95f;
        Assert.False(drag.transform.parent.gameObject.activeSelf);
        Assert.True(Then(() => bubble[3].activeSelf));
        lng.OnPointerDown(P());
        Assert.True(Then(() => res.isActiveAndEnabled));
        Assert.Equal(5, NewRhythmScore.Instance.RhythmgameJud[(int)E_RhythmGameJudgement.Perfect]);
        Host.Frame();
        // Opening the first card gives dance 2, which is checked through both the card number and
        // DanceBoughtData.
        res.OpenCardSetting(0);
        Assert.True(Host.RunUntil(() => end.activeSelf, 3));
        Assert.Equal(2, cards[0].CardNum);
        Assert.True(DanceBoughtData.GetHadDance(2));
        // The second card is opened after ShowRV and is then expected to report IsOpen.
        res.ShowRV();
        res.OpenCardSetting(1);
        Assert.True(cards[1].IsOpen);
        res.ToHome();
        // Next holds the scene name requested by ToHome.
        Assert.Equal("TutorialMain_2", Next);
    }

    [Fact]
    public void UntouchedLongNoteStopsTimeUntilATouchThenIsJudged()
    {
        TutorialLongTouchNote lng = null;
        Host.Scene(() =>
        {
            Add<NewRhythmScore>();
            lng = Set(Add<TutorialLongTouchNote>("Long", null, false), "outlineImage", Im(), "judgementImage", Im(), "judgementTime", 3f, "stateImage", Im());
        });
        lng.gameObject.SetActive(true);
        // With no touch, the note stops time, and its judgement image is then expected at a scale
        // between 1.2 and 1.25.
        Assert.True(Host.RunUntil(() => Time.timeScale == 0, 5));
        Assert.InRange(Host.Get<Image>(lng, "judgementImage").transform.localScale.x, 1.2f, 1.25f);
        Host.Run(1);
        // A touch after the freeze is expected to give one Perfect judgement and to restore the
        // time scale to 1.
        lng.OnPointerDown(P());
        Assert.True(Host.RunUntil(() => lng.IsJudged, 3));
        Assert.Equal(1, NewRhythmScore.Instance.RhythmgameJud[(int)E_RhythmGameJudgement.Perfect]);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TutorialMarkShowsOnceItsDancesAreOwnedAndUntilItsFlag()
    {
        // Adds a fresh CheckTutorialObj on each call and reads its active flag after one frame, so
        // each check sees the current ownership and prefs.
        bool Shown() { var o = Add<CheckTutorialObj>(); Host.Frame(); return o.gameObject.activeSelf; }
        // Owning dances 0 to 4 plus 101 is not enough, but adding dance 5 makes the mark show.
        for (int d = 0; d < 5; d++) DanceBoughtData.SetHadDance(d, true);
        DanceBoughtData.SetHadDance(101, true);
        Assert.False(Shown());
        DanceBoughtData.SetHadDance(5, true);
        Assert.True(Shown());
        // Setting HadTutorial_1 hides the mark again, even though dance 5 is still owned.
        ObscuredPrefs.SetBool("HadTutorial_1", true);
        Assert.False(Shown());
    }

    [Fact]
    public void ChoosingADanceInTutorialFourSwapsPickForPractice()
    {
        DanceBoughtData.SetHadDance(2, true);
        GameObject pick = null, prac = null; Home.DanceChoiceButton b = null;
        Host.Scene(() =>
        {
            var box = Set(Add<Home.DanceChoiceButtonContainer>(), "lepieDance", Lepie(), "practiceButton", Add<UI_BBoing>("Practice").gameObject.AddComponent<Button>(),
                "uI_ScrollTagList", Set(Add<UI_ScrollTagList>(), "uI_Tag", Set(Add<UI_Tag>(), "tagChangeAnimator", A(), "tagElements", new GameObject[0])),
                "danceScroll", N(5, _ => Set(Add<ScrollRect>(), "verticalScrollbar", Add<Scrollbar>())));
            b = Set(Add<Home.DanceChoiceButton>("2"), "choiceButtonContainer", box, "buttonName", Tx(), "outLine", Im(), "buttonIcon", Im(),
                "choicedImage", Im(), "score", Tx(), "getIcon", Off("Get"), "inappText", Off("InApp"), "inappIcon", Off("Icon"));
            // pick starts active as a new GameObject and prac starts off, so the click is expected
            // to swap them and store 2 in the Dance pref.
            Set(Add<Tutorial4>(), "pick", pick = new GameObject("Pick"), "prac", prac = Off("Practice"), "dressChoiceButton", b);
        });
        Host.Frame();
        b.OnPointerClick(P());
        Assert.False(pick.activeSelf);
        Assert.True(prac.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Dance"));
    }

    [Fact]
    public void HomeOffersTheTutorialRewardUntilItIsCleared()
    {
        // soloGetDance is a static field and is set to 0 before the first scene is built.
        HomeBeforeSceneControl.soloGetDance = 0;
        HomeBeforeSceneControl h = null;
        // Rebuilds the home scene on each call and returns the reward popup, which is added
        // inactive, after one frame.
        AnimationPopup Home()
        {
            AnimationPopup pop = null;
            Host.Scene(() => h = Set(Add<HomeBeforeSceneControl>(), "newIcons", new Image[0], "danceButton", Add<Button>(),
                "tutorialRewardPopup", pop = Set(Add<AnimationPopup>("Reward", null, false), "popupAnimator", A())));
            Host.Frame();
            return pop;
        }
        // The first visit shows the popup and gives dance 5.
        Assert.True(Home().gameObject.activeSelf);
        Assert.True(DanceBoughtData.GetHadDance(5));
        // ClearTutorial_1 sets the HadTutorial pref and records an AppsFlyer event, after which a
        // rebuilt home no longer shows the popup.
        h.ClearTutorial_1();
        Assert.True(ObscuredPrefs.GetBool("HadTutorial"));
        Assert.Equal("EvneDor_tutorial__lesson", AppsFlyer.Events[^1].Key);
        Assert.False(Home().gameObject.activeSelf);
    }
}
