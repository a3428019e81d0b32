/*
 * Tests the game's economy end to end: pears, tickets, dance and costume purchases, the in-app
 * shop, the roulette wheel, quest redraws and the home-scene reward popups. Each test builds only
 * the objects it needs inside Host.Scene, using Add to create components and Set to fill private
 * fields by name from alternating name/value pairs. It then moves time forward with Host.Frame,
 * Host.Run or Host.RunUntil and checks saved prefs, static data and UI text. The small static
 * factories below return components that are already wired, so the tests stay short.
 */
using System.Linq;
using System.Reflection;
using Billing;
using CodeStage.AntiCheat.ObscuredTypes;
using Home;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneHelpers;

public class EconomyTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so Host.Reset and then DataLoader.Load run
    /// before each one, in that order.
    /// </summary>
    public EconomyTests() { Host.Reset(); DataLoader.Load(); }

    /// <summary>
    /// Gives the popup its own Animator in the private popupAnimator field, which IsOpen reads
    /// back.
    /// </summary>
    static T Popup<T>() where T : AnimationPopup { T p = Add<T>(); Host.Set(p, "popupAnimator", p.gameObject.AddComponent<Animator>()); return p; }
    /// <summary>
    /// Counts a popup as open only when its object is active and its animator's IsOpen bool is
    /// true, so an active popup whose animator says closed counts as closed.
    /// </summary>
    static bool IsOpen(AnimationPopup _p) { return _p.gameObject.activeSelf && Host.Get<Animator>(_p, "popupAnimator").GetBool("IsOpen"); }
    /// <summary>
    /// Reads the saved ticket count and returns 0 when nothing has been saved yet.
    /// </summary>
    static int Tickets => ObscuredPrefs.GetInt("Ticket", 0);

    /// <summary>
    /// Builds a dancer with a child "Body" Animation that holds one clip per dance number, named
    /// like "1004_dance". With no arguments it has no clips.
    /// </summary>
    static LepieDanceTest Lepie(params int[] _dances)
    {
        LepieDanceTest l = Add<LepieDanceTest>();
        l.gameObject.AddComponent<Animator>();
        Animation body = Add<Animation>("Body", l);
        AnimationClip[] clips = _dances.Select(d => new AnimationClip { name = d + "_dance" }).ToArray();
        foreach (AnimationClip c in clips) body.AddClip(c, c.name);
        // Only the first of the five animation slots is filled; the rest are null.
        return Set(l, "animationParents", new[] { body.transform }, "animations", new Animation[] { body, null, null, null, null }, "clips", clips);
    }
    static LepieCostumeSpawner[] Spawners(LepieDanceTest _l)
    {
        // Creates four spawners for parts 1 to 4, cast to E_LepieParts. All of them point at the
        // same dancer and have no prefabs.
        return Enumerable.Range(1, 4).Select(i => Set(Add<LepieCostumeSpawner>(null, _l), "e_lepieParts", (E_LepieParts)i, "prefabs", new GameObject[0], "lepieDance", _l)).ToArray();
    }
    static ToInApp Shop(out GameObject _shop)
    {
        _shop = new GameObject("Shop");
        // The shop starts inactive, so a test can see it opening through activeSelf, as the
        // roulette test does when the player is short of pears.
        _shop.SetActive(false);
        return Set(Add<ToInApp>(), "inAppShop", _shop, "inAppTagList", Tags(3));
    }
    static ScrollRect Scroll()
    {
        return Set(Add<ScrollRect>(), "horizontalScrollbar", Add<Scrollbar>(), "verticalScrollbar", Add<Scrollbar>());
    }

    [Fact]
    public void PearsAndTickets_ChangeAreSavedClampAtZero_LabelFollows()
    {
        // Sets the private static pear field to 0 by reflection. The next assertion expects 1100
        // to be saved after adding 100, so the saved total does not come from that field alone.
        typeof(MoneyData).GetField("pear", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        MoneyData.Addpear(100);
        Assert.Equal(1100, ObscuredPrefs.GetInt("Pear"));
        Text label = null;
        // MoneyText is pointed at the label. After one frame the label must show the current Pear
        // value, and it must keep following later changes.
        Host.Scene(() => { label = Add<Text>(); Host.Set(label.gameObject.AddComponent<MoneyText>(), "moneyText", label); });
        Host.Frame();
        int pear = MoneyData.Pear;
        Assert.Equal(pear.ToString(), label.text);
        MoneyData.Addpear(250);
        Assert.Equal(pear + 250, MoneyData.Pear);
        Assert.Equal(pear + 250, ObscuredPrefs.GetInt("Pear"));
        Assert.Equal((pear + 250).ToString(), label.text);
        // Subtracting pear + 1000 would go below zero. The default of -1 makes the assertion fail
        // unless a 0 was actually written, not just missing.
        MoneyData.Addpear(-(pear + 1000));
        Assert.Equal(0, ObscuredPrefs.GetInt("Pear", -1));
        Assert.Equal("0", label.text);

        // Tickets go 0 → 3, then adding -5 clamps to 0 instead of giving -2.
        Assert.Equal(0, Tickets);
        TicketData.Instance.AddTicket(3, true);
        Assert.Equal(3, Tickets);
        TicketData.Instance.AddTicket(-5, true);
        Assert.Equal(0, Tickets);
    }

    /// <summary>
    /// The game object name is the dance number; the button named "12" later produces the title
    /// "Dance 12".
    /// </summary>
    static DanceChoiceButton DanceButton(string _num, DanceChoiceButtonContainer _box, DancePreview _preview)
    {
        DanceChoiceButton b = Add<DanceChoiceButton>(_num);
        return Set(b, "choiceButtonContainer", _box, "choiceButton", b.gameObject.AddComponent<Button>(), "buttonName", Add<Text>(), "outLine", Add<Image>(null, b),
            "buttonIcon", Add<Image>(), "choicedImage", Add<Image>(), "score", Add<Text>(), "getIcon", new GameObject(), "inappText", new GameObject(),
            "inappIcon", new GameObject(), "dancePreviewPopup", _preview);
    }

    [Fact]
    public void HomeDance_LockedOpensPreview_LessonCostsATicket_OwnedIsSavedAndPractised()
    {
        // Dance 7 is marked owned before the scene is built, so button "7" acts as owned and
        // button "12" as locked.
        DanceBoughtData.SetHadDance(7, true);
        DanceChoiceButtonContainer box = null;
        DancePreview preview = null;
        DanceChoiceButton owned = null, locked = null;
        Host.Scene(() =>
        {
            Button practice = Add<Button>();
            practice.gameObject.AddComponent<UI_BBoing>();
            UI_ScrollTagList tags = Set(Add<UI_ScrollTagList>(), "uI_Tag", Set(Add<UI_Tag>(), "tagElements", new GameObject[0]));
            box = Set(Add<DanceChoiceButtonContainer>(), "lepieDance", Lepie(), "practiceButton", practice, "uI_ScrollTagList", tags,
                "danceScroll", Enumerable.Range(0, 5).Select(_ => Scroll()).ToArray());
            LepieDanceTest pl = Lepie();
            preview = Set(Popup<DancePreview>(), "costumeSpawner", Spawners(pl), "lepieDance", pl, "tittleText", Add<Text>(), "soloButton", Add<SoloButton>());
            preview.gameObject.SetActive(false);
            owned = DanceButton("7", box, preview);
            locked = DanceButton("12", box, preview);
        });
        Host.Frame();

        locked.OnPointerClick(new PointerEventData(null));
        Assert.True(IsOpen(preview));
        Assert.Equal("Dance 12", Host.Get<Text>(preview, "tittleText").text);
        // With no tickets, ToSolo leaves the preview open and loads no scene.
        preview.ToSolo();
        Assert.True(IsOpen(preview));
        Assert.Equal("", ActiveScene);

        TicketData.Instance.AddTicket(2, true);
        int minus = Count(E_QuestType.Ticket_Minus);
        // With 2 tickets, ToSolo spends one (2 → 1), counts one Ticket_Minus, closes the preview
        // and goes to "Loading".
        preview.ToSolo();
        Assert.Equal(1, Tickets);
        Assert.Equal(minus + 1, Count(E_QuestType.Ticket_Minus));
        Assert.False(IsOpen(preview));
        Assert.Equal("Loading", ActiveScene);
        // The Loading scene needs a LoadingScene component with one text per language list before
        // it can move on to DanceSolo, which is waited for with a limit of 2.
        Host.Scene(() => Set(Add<LoadingScene>(), "loadingText", Add<Text>(), "loadingTexts", new[] { "로딩" }, "loadingTextEng", new[] { "Loading" }));
        Assert.True(Host.RunUntil(() => ActiveScene == "DanceSolo", 2));

        // Clicking the owned button saves 7 under "Dance". Practice then passes it to
        // DancePracticeControl and loads DancePractice.
        owned.OnPointerClick(new PointerEventData(null));
        Assert.Equal(7, PlayerPrefs.GetInt("Dance"));
        box.Practice();
        Assert.Equal(7, DancePracticeControl.PracticeDance);
        Assert.Equal("DancePractice", ActiveScene);
    }

    static InAppPopup InApp()
    {
        return Set(Popup<InAppPopup>(), "icon", Add<Image>(), "discript", Add<Text>(), "ticketSprites", new Sprite[3], "pearSprites", new Sprite[3]);
    }

    [Fact]
    public void Shop_PackGrantedOnlyWhenPaid_TicketsForPearsOrAd_Restore()
    {
        InAppShop shop = null;
        InAppPopup ask = null;
        AnimationPopup restore = null;
        DanceInAppPopup dancePack = null;
        DressInAppPopup dressPack = null;
        GameObject marker = null;
        Host.Scene(() =>
        {
            // The marker is the new-item icon. It should stay active until the first in-app
            // purchase sets BuyInapp.
            Set(Add<InAppNewIcon>(), "icon", marker = new GameObject("Marker"));
            ask = InApp();
            restore = Popup<AnimationPopup>();
            shop = Set(Add<InAppShop>(), "inAppPopup", ask, "adsPopp", InApp(), "restorePopup", restore);
            // The dancer gets one clip for each of the pack's three dances, 1004 to 1006.
            LepieDanceTest l = Lepie(1004, 1005, 1006);
            dancePack = Set(Popup<DanceInAppPopup>(), "lepie", l, "costume", Spawners(l), "subText", Add<Text>(), "tittleText", Add<Text>());
            dressPack = Set(Popup<DressInAppPopup>(), "lepieObj", l, "lepie", Spawners(l), "subText", Add<Text>(), "tittleText", Add<Text>());
        });
        Host.Frame();
        int[] dances = { 1004, 1005, 1006 };
        int[] dress = { 1002, 1252, 1502, 1752 };

        dancePack.OpenPopup();
        dancePack.Init(E_InAppDance.W_W, 1.99f);
        Host.Frame();
        // PayNext is not set here, so this Buy must grant none of the pack's dances.
        dancePack.Buy();
        Assert.DoesNotContain(dances, DanceBoughtData.GetHadDance);
        Host.Run(1.1f);
        // PayNext makes the next purchase succeed. The pack must then grant exactly 1004 to 1006
        // and not 1007.
        BillingStore.PayNext = true;
        dancePack.OpenPopup();
        dancePack.Init(E_InAppDance.W_W, 1.99f);
        dancePack.Buy();
        Assert.All(dances, d => Assert.True(DanceBoughtData.GetHadDance(d)));
        Assert.False(DanceBoughtData.GetHadDance(1007));

        dressPack.OpenPopup();
        dressPack.Init(E_InAppDress.Summer, 2.99f);
        BillingStore.PayNext = true;
        dressPack.Buy();
        // The Summer pack grants four costumes: 1002, 1252, 1502 and 1752.
        Assert.All(dress, d => Assert.True(DressBoughtData.GetBoughtDress(d)));

        // Ownership is cleared first, so Restore must grant every item again; it also opens the
        // restore popup.
        foreach (int d in dances) DanceBoughtData.SetHadDance(d, false);
        foreach (int d in dress) DressBoughtData.SetBoughtDress(d, false);
        shop.Restore();
        Assert.True(IsOpen(restore));
        Assert.All(dances, d => Assert.True(DanceBoughtData.GetHadDance(d)));
        Assert.All(dress, d => Assert.True(DressBoughtData.GetBoughtDress(d)));

        // With 2000 pears, buying ticket pack 1 takes 1500 pears (2000 → 500) and gives 3 tickets.
        // The second try with 500 pears changes nothing.
        SetPear(2000);
        Assert.True(marker.activeSelf);
        shop.AskBuyTicket_1();
        ask.Apply();
        Assert.Equal(500, MoneyData.Pear);
        Assert.Equal(3, Tickets);
        Assert.True(ObscuredPrefs.GetBool("BuyInapp"));
        Assert.False(marker.activeSelf);
        shop.AskBuyTicket_1();
        ask.Apply();
        Assert.Equal(500, MoneyData.Pear);
        Assert.Equal(3, Tickets);

        int ads = Count(E_QuestType.Show_Ads);
        // A watched rewarded ad adds one ticket (3 → 4) and one Show_Ads count.
        shop.ShowRV_Tieckt();
        Assert.Equal(4, Tickets);
        Assert.Equal(ads + 1, Count(E_QuestType.Show_Ads));
    }

    static Roulette Wheel(E_RouletteType _type, int _cost, out InAppRewardPopup _popup, out GameObject _shop, out Animator[] _buttons)
    {
        InAppRewardPopup popup = null;
        GameObject shop = null;
        Animator[] buttons = null;
        Roulette r = null;
        Host.Scene(() =>
        {
            GameObject content = new GameObject("Content");
            // 18 elements get the reward i % 15, so elements 0 to 14 carry rewards 0 to 14 and
            // elements 15 to 17 repeat 0 to 2; element 16, for example, carries reward 1.
            RouletteElement[] els = Enumerable.Range(0, 18).Select(i => Set(Add<RouletteElement>("E" + i, content.transform),
                "e_RouletteReward", (E_RouletteReward)(i % 15), "selectedObject", new GameObject(), "selectIcon", Add<Image>())).ToArray();
            RouletteScroll scroll = Set(Add<RouletteScroll>(), "scroll", Scroll(), "scrollElements", els);
            popup = Set(Popup<InAppRewardPopup>(), "rewardIcon", Add<Image>(), "rewardText", Add<Text>());
            popup.gameObject.SetActive(false);
            buttons = new[] { Add<Animator>(), Add<Animator>() };
            SoundControl sound = Set(Add<SoundControl>(), "e_SoundType", E_SoundType.Roulette, "audioSource", Add<AudioSource>());
            r = Set(Add<Roulette>(), "rouletteScroll", scroll, "rewardPopup", popup, "e_RouletteType", _type, "rouletteButtonAnimator", buttons,
                "rouletteAnimator", Add<Animator>(), "fade", new GameObject(), "rouletteSound", sound, "toInApp", Shop(out shop), "pearCost", _cost);
        });
        Host.Frame();
        // C# lambdas can't assign out parameters, so the values are kept in locals inside
        // Host.Scene and copied out here.
        _popup = popup; _shop = shop; _buttons = buttons;
        return r;
    }

    [Fact]
    public void Roulette_SpinForPears_StopsOnDrawnPrize_PopupGrantsAndGivesButtonsBack()
    {
        Roulette r = Wheel(E_RouletteType.Roulette_500, 500, out InAppRewardPopup popup, out _, out Animator[] buttons);
        SetPear(1000);
        // Seed 5 fixes the draw, which must be Pear_300.
        Random.InitState(5);
        // Spinning takes the 500-pear cost (1000 → 500) and turns off the spin buttons while the
        // wheel runs.
        r.MinusPear();
        Assert.Equal(500, MoneyData.Pear);
        Assert.False(buttons[0].GetBool("isActive"));
        E_RouletteReward drawn = Host.Get<E_RouletteReward>(r, "e_RouletteReward");
        Assert.Equal(E_RouletteReward.Pear_300, drawn);
        // The wheel scrolls until the reward popup shows, within a limit of 120. The element it
        // stops on must match the draw, be highlighted, and have added 300 pears (500 → 800).
        Assert.True(Host.RunUntil(() => popup.gameObject.activeSelf, 120));
        RouletteElement stopped = Host.Get<RouletteElement>(r, "stoppedElement");
        Assert.Equal(drawn, stopped.E_RouletteReward);
        Assert.True(Host.Get<GameObject>(stopped, "selectedObject").activeSelf);
        Assert.Equal(800, MoneyData.Pear);
        Assert.Equal("Get 300 shells!", Host.Get<Text>(popup, "rewardText").text);
        // Closing the popup must turn both spin buttons back on.
        popup.ClosePopup();
        Assert.All(buttons, b => Assert.True(b.GetBool("isActive")));
    }

    [Fact]
    public void Roulette_ShortOfPearsOpensShop_OneAdSpinADay_TicketAndCostumePrizes()
    {
        Roulette r = Wheel(E_RouletteType.Roulette_Ads, 1500, out InAppRewardPopup popup, out GameObject shop, out _);
        SetPear(100);
        // A cost of 1500 with only 100 pears opens the shop, takes no pears and leaves the wheel
        // animator inactive.
        r.MinusPear();
        Assert.True(shop.activeSelf);
        Assert.Equal(100, MoneyData.Pear);
        Assert.False(Host.Get<Animator>(r, "rouletteAnimator").GetBool("isActive"));

        int ads = Count(E_QuestType.Show_Ads);
        // The first ad spin counts one Show_Ads and turns on the wheel. A second call must add no
        // count, which matches one ad spin a day.
        r.ShowRV();
        Assert.Equal(ads + 1, Count(E_QuestType.Show_Ads));
        Assert.True(Host.Get<Animator>(r, "rouletteAnimator").GetBool("isActive"));
        r.ShowRV();
        Assert.Equal(ads + 1, Count(E_QuestType.Show_Ads));

        RouletteElement[] els = Host.Get<RouletteElement[]>(Host.Get<RouletteScroll>(r, "rouletteScroll"), "scrollElements");
        // Indexing by the enum value works because the first 15 elements carry reward i at index
        // i.
        popup.GetRouletteReward(r, els[(int)E_RouletteReward.Ticket_2], true);
        Assert.Equal(2, Tickets);
        // A Cloth prize must add one to the owned-cloth count for part 1 and show text starting
        // "Get Cloth ".
        int cloth = DressBoughtData.GetHadDressCount(1);
        popup.GetRouletteReward(r, els[(int)E_RouletteReward.Cloth], true);
        Assert.Equal(cloth + 1, DressBoughtData.GetHadDressCount(1));
        Assert.StartsWith("Get Cloth ", Host.Get<Text>(popup, "rewardText").text);
    }

    [Fact]
    public void QuestPopup_WatchedAdRedrawsUnclearedQuests_CountsShowAds()
    {
        QuestPopup popup = null;
        QuestElement[] els = null;
        Host.Scene(() =>
        {
            els = Enumerable.Range(0, 5).Select(_ => QuestEl()).ToArray();
            popup = Set(Popup<QuestPopup>(), "questElements", els, "adsButton", Add<Button>(), "questNewIcon", Set(Add<QuestNewIcon>(), "icon", Add<Image>()));
        });
        Host.Frame();
        // Quest slot 0 is cleared before the ad, so the redraw must keep it and change the other
        // four. Seed 3 fixes which quests are drawn.
        QuestDataContainer.SetClearQuest(QuestDataContainer.NowQuest[0]);
        int[] before = (int[])QuestDataContainer.NowQuest.Clone();
        // The Show_Ads count and the AppsFlyer event count are recorded first, so only what the ad
        // adds is checked.
        int ads = Count(E_QuestType.Show_Ads), events = AppsFlyer.Events.Count;
        Random.InitState(3);
        popup.ShowRV();
        int[] after = QuestDataContainer.NowQuest;
        Assert.Equal(before[0], after[0]);
        Assert.NotEqual(before.Skip(1), after.Skip(1));
        Assert.Equal(5, after.Distinct().Count());
        Assert.Equal(ads + 1, Count(E_QuestType.Show_Ads));
        Assert.Contains(AppsFlyer.Events.Skip(events), e => e.Key == "EvneDor_watchRV");
        // Element 1 must show the English name of the quest now in slot 1.
        Assert.Equal(QuestDataContainer.questDatas_s[after[1]].questName_e, Host.Get<Text>(els[1], "questNameText").text);
    }

    static (SoloGetDancePopup, SoloGetHadDancePopup) HomeScene()
    {
        SoloGetDancePopup got = null;
        SoloGetHadDancePopup had = null;
        Host.Scene(() =>
        {
            got = Set(Popup<SoloGetDancePopup>(), "danceIcon", Add<Image>(), "danceName", Add<Text>(), "stars", Set(Add<UI_Stars>(), "starts", Enumerable.Range(0, 5).Select(_ => Add<Image>()).ToArray()));
            had = Set(Popup<SoloGetHadDancePopup>(), "danceIcon", Add<Image>(), "danceName", Add<Text>(), "stars", Set(Add<UI_Stars>(), "starts", new Image[0]));
            got.gameObject.SetActive(false);
            had.gameObject.SetActive(false);
            Set(Add<HomeBeforeSceneControl>(), "newIcons", new Image[0], "soloGetDancePopup", got, "soloGetHadDancePopup", had);
        });
        Host.Frame();
        return (got, had);
    }

    [Fact]
    public void Home_WonDanceOpensGotDancePopup_OwnedOneOpensHadDancePopup()
    {
        // This flag and soloGetDance are set before the scene is built, and the popup checks below
        // run with both in place.
        ObscuredPrefs.SetBool("HadTutorial", true);
        // Dance 112 is not owned yet, so the got-dance popup opens with 2 stars, marks 112 owned
        // and passes it to DanceChoiceButton.getDance.
        HomeBeforeSceneControl.soloGetDance = 112;
        (SoloGetDancePopup got, SoloGetHadDancePopup had) = HomeScene();
        Assert.True(IsOpen(got));
        Assert.False(had.gameObject.activeSelf);
        Assert.Equal("Dance 112", Host.Get<Text>(got, "danceName").text);
        Assert.Equal(2, Host.Get<UI_Stars>(got, "stars").StarCount);
        Assert.True(DanceBoughtData.GetHadDance(112));
        Assert.Equal(112, DanceChoiceButton.getDance);

        // The same dance is now owned, so the had-dance popup opens instead and soloGetDance is
        // reset to 0.
        HomeBeforeSceneControl.soloGetDance = 112;
        (got, had) = HomeScene();
        Assert.True(IsOpen(had));
        Assert.False(got.gameObject.activeSelf);
        Assert.Equal(0, HomeBeforeSceneControl.soloGetDance);
    }
}
