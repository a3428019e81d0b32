/*
 * Tests the home-screen flows: scene changes through the loading scene, sound muting, buying and
 * wearing costumes, daily quests, and building and saving dance decks. Each test builds its
 * objects inside Host.Scene and sets private fields by name with Set. It then advances time with
 * Host.Frame, Run or RunUntil and checks texts, prefs, statics and the active scene. The helpers
 * Loading, Sound, Dress, Spawners, DeckScene and Decks build the scene parts that several tests
 * share. The constructor's reset and data load give every test the same starting state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DanceChoiceButton = DanceChoice.DanceChoiceButton;
using DanceChoice;
using Home;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneHelpers;
using Object = UnityEngine.Object;

public class HomeTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this runs before each one. The reset comes
    /// first so that the data load lands in the fresh state.
    /// </summary>
    public HomeTests() { Host.Reset(); DataLoader.Load(); }

    /// <summary>
    /// Reads a private GameObject field by name and reports its own activeSelf, which ignores
    /// whether its parents are active.
    /// </summary>
    static bool Shown(Component _c, string _field) => Host.Get<GameObject>(_c, _field).activeSelf;
    static string TextOf(Component _c, string _field) => Host.Get<Text>(_c, _field).text;
    /// <summary>
    /// Pads the given dance numbers with -1 up to the ten deck slots. For example, Deck(1, 2) gives
    /// {1, 2} followed by eight -1 entries. More than ten arguments makes the Repeat count
    /// negative, which throws.
    /// </summary>
    static int[] Deck(params int[] _d) => _d.Concat(Enumerable.Repeat(-1, 10 - _d.Length)).ToArray();

    // The "Loading" scene: its LoadingScene goes on to the target.
    static Text Loading(string _target)
    {
        // The caller must already have started a scene change, because the move always passes
        // through "Loading" first.
        Assert.Equal("Loading", ActiveScene);
        Text tip = null;
        // Gives LoadingScene both a Korean and an English tip, so the text it shows reveals which
        // language was chosen.
        Host.Scene(() => { tip = Add<Text>(); Set(Add<LoadingScene>(), "loadingText", tip, "loadingImage", Add<Image>(), "loadingTexts", new[] { "팁" }, "loadingTextEng", new[] { "Tip" }); });
        // After one frame the scene must still be "Loading", which shows that the move to the
        // target is not immediate.
        Host.Frame();
        Assert.Equal("Loading", ActiveScene);
        // Fails if the target scene is not active within 1 unit of run time. The tip is returned
        // so callers can check its text after the move.
        Assert.True(Host.RunUntil(() => ActiveScene == _target, 1));
        return tip;
    }

    /// <summary>
    /// Only events recorded after index _from count, so events from earlier steps in the same test
    /// are ignored.
    /// </summary>
    static bool Interstitial(int _from) => AppsFlyer.Events.Skip(_from).Any(e => e.Key == "EvneDor_watchIS");

    [Fact]
    public void SceneChange_LoadingFirstThenTarget_TipInLanguage_InterstitialOnlyToMain()
    {
        SceneMove move = Add<SceneMove>();
        // Takes a snapshot of the event count so that only events from these scene changes are
        // checked.
        int ev = AppsFlyer.Events.Count;
        move.SceneChange("StageChoice");
        Assert.Equal("Tip", Loading("StageChoice").text);
        // A move to StageChoice records no interstitial event.
        Assert.False(Interstitial(ev));

        LanguageContainer.SetLanguage(E_Language.Korea);
        move.SceneChange("Main");
        // The event is already present before the loading scene runs, so the move to "Main"
        // records it when SceneChange is called.
        Assert.True(Interstitial(ev));
        Assert.Equal("팁", Loading("Main").text);
    }

    /// <summary>
    /// Creates one SoundControl with its own AudioSource, and sets its type and music flag through
    /// private fields.
    /// </summary>
    static AudioSource Sound(E_SoundType _type, bool _music)
    {
        SoundControl s = Add<SoundControl>();
        AudioSource a = s.gameObject.AddComponent<AudioSource>();
        Set(s, "e_SoundType", _type, "audioSource", a, "isMusic", _music);
        return a;
    }

    [Fact]
    public void Sound_PlaysByType_OptionMutesApplyToRegisteredSourcesAndAreSaved()
    {
        AudioSource touch = null, miss = null, music = null, late = null, lateMusic = null;
        UI_Toggle[] t = null;
        UI_Option option = null;
        Host.Scene(() =>
        {
            touch = Sound(E_SoundType.ButtonTouch, false);
            miss = Sound(E_SoundType.NoteMiss, false);
            music = Sound(E_SoundType.ButtonTouch, true);
            // Every toggle starts on, and the checks below treat on as unmuted.
            t = Enumerable.Range(0, 3).Select(_ => Set(Add<UI_Toggle>(), "isOn", true)).ToArray();
            option = Set(Add<UI_Option>(), "musicToggle", t[0], "soundEffectToggle", t[1], "languageToggle", t[2]);
            // The options screen stays inactive until after the first playback check.
            option.gameObject.SetActive(false);
        });
        Host.Frame();
        SoundControl.PlaySound(E_SoundType.ButtonTouch);
        Assert.True(touch.isPlaying);
        Assert.False(miss.isPlaying || music.isPlaying);

        option.gameObject.SetActive(true);
        // Turning off the first toggle mutes only the music sources and saves MusicMute as true.
        t[0].Toggle();
        Assert.True(music.mute);
        Assert.False(touch.mute || miss.mute);
        Assert.True(ObscuredPrefs.GetBool("MusicMute"));
        t[1].Toggle();
        Assert.True(touch.mute && miss.mute);
        Assert.True(ObscuredPrefs.GetBool("SoundEffectMute"));

        // Sources created after both mutes start muted, whether or not they are music.
        Host.Scene(() => { late = Sound(E_SoundType.NoteTouch, false); lateMusic = Sound(E_SoundType.NoteTouch, true); });
        Assert.True(late.mute && lateMusic.mute);
        option.gameObject.SetActive(false);
        // Reopening the options screen shows both toggles off, matching the saved mute state.
        option.gameObject.SetActive(true);
        Assert.False(t[0].IsOn || t[1].IsOn);
        t[0].Toggle();
        Assert.False(music.mute || lateMusic.mute);
        Assert.True(late.mute);
        // The default of true means that this check passes only if MusicMute was actually saved as
        // false.
        Assert.False(ObscuredPrefs.GetBool("MusicMute", true));
    }

    /// <summary>
    /// Builds spawners for body parts 1 through 4 under the given Lepie, all sharing three named
    /// prefabs. A worn costume appears as a "(Clone)" child named after its prefab.
    /// </summary>
    static LepieCostumeSpawner[] Spawners(LepieDanceTest _l)
    {
        GameObject[] prefabs = new[] { "c_005", "c_007", "c_255" }.Select(n => new GameObject(n)).ToArray();
        return Enumerable.Range(1, 4).Select(i => Set(Add<LepieCostumeSpawner>(null, _l), "e_lepieParts", (E_LepieParts)i, "prefabs", prefabs, "lepieDance", _l)).ToArray();
    }
    /// <summary>
    /// Builds a costume button named after its number. Its kind is _num / 250, so 7 gives kind 0
    /// and 255 gives kind 1. _ads sets how many ad views unlock it.
    /// </summary>
    static DressChoiceButton Dress(int _num, DressChoiceButtonContainer _box, DressBuyPopup _buy, ToInApp _shop, int _ads = 0)
    {
        DressChoiceButton b = Add<DressChoiceButton>(_num.ToString());
        return Set(b, "choiceButtonContainer", _box, "choiceButton", b.gameObject.AddComponent<Button>(), "buttonName", Add<Text>(), "outLine", Add<Image>(null, b),
            "buttonIcon", Add<Image>(), "choicedImage", Add<Image>(), "e_Dress", (E_Dress)(_num / 250), "costText", new GameObject(), "cost", Add<Text>(),
            "conditionText", Add<Text>(), "dressBuyPopup", _buy, "bonusIcon", Add<Image>(), "adsCount", _ads, "adsObejct", new GameObject(),
            "goalAdsText", Add<Text>(), "leftAdsText", Add<Text>(), "stageObject", new GameObject(), "toInApp", _shop, "inappText", new GameObject());
    }
    /// <summary>
    /// Sends a pointer click with an event that has no EventSystem.
    /// </summary>
    static void Click(IPointerClickHandler _b) { _b.OnPointerClick(new PointerEventData(null)); }
    static bool Interactive(ChoiceButton _b) => Host.Get<bool>(_b, "interactive");

    [Fact]
    public void DressUp_OwnedWornAndSavedPerSlot_BuyWithPearsOrShop_AdCostume_CollectionPerKind()
    {
        // Dresses 5 and 255 and dances 101 and 102 start out owned. These account for the 1/46
        // collection counts and the later 2/30.
        DressBoughtData.SetBoughtDress(5, true);
        DressBoughtData.SetBoughtDress(255, true);
        DanceBoughtData.SetHadDance(101, true);
        DanceBoughtData.SetHadDance(102, true);
        LepieCostumeSpawner[] worn = null;
        DressBuyPopup buy = null;
        GameObject shop = null;
        UI_ScrollTagList dressTags = null, danceTags = null;
        DressCollectUI dressCollect = null;
        DanceCollectUI danceCollect = null;
        DressChoiceButton hat = null, cloth = null, dear = null, ad = null, stage = null;
        Host.Scene(() =>
        {
            shop = new GameObject("Shop");
            shop.SetActive(false);
            ToInApp toInApp = Set(Add<ToInApp>(), "inAppShop", shop, "inAppTagList", Tags(3));
            dressTags = Tags(4);
            dressCollect = Set(Add<DressCollectUI>(), "kindText", Add<Text>(), "progressText", Add<Text>(), "progressImage", Add<Image>(), "uI_ScrollTagList", dressTags);
            danceTags = Tags(5);
            danceCollect = Set(Add<DanceCollectUI>(), "starText", Add<Text>(), "progressText", Add<Text>(), "progressImage", Add<Image>(), "uI_ScrollTagList", danceTags);
            worn = Spawners(Lepie());
            DressChoiceButtonContainer box = Set(Add<DressChoiceButtonContainer>(), "lepieCostumeSpawners", worn, "uI_ScrollTagList", dressTags, "categoryScrolls", new ScrollRect[0]);
            GameObject window = new GameObject("BuyWindow");
            LepieDanceTest shown = Lepie();
            buy = Set(Add<DressBuyPopup>(null, window.transform), "popupLepie", shown, "lepieCostumeSpawner", Spawners(shown), "dressNameText", Add<Text>(),
                "dressCostText", Add<Text>(), "toInApp", toInApp);
            window.SetActive(false);
            hat = Dress(5, box, buy, toInApp);
            cloth = Dress(255, box, buy, toInApp);
            dear = Dress(7, box, buy, toInApp);
            ad = Dress(8, box, buy, toInApp, 2);
            stage = Set(Dress(10001, box, buy, toInApp), "e_Dress", E_Dress.hat);
        });
        worn[0].LoadCostume();
        Host.Frame();
        Assert.Equal("Collection of hats", TextOf(dressCollect, "kindText"));
        // Dress 5 is the only hat owned, so the progress shows 1/46.
        Assert.Equal("1/46", TextOf(dressCollect, "progressText"));

        Click(hat);
        Click(cloth);
        // Because of the -1 default, Shoes must hold a stored 500 even though no shoe button was
        // clicked.
        Assert.Equal((5, 255, 500), (PlayerPrefs.GetInt("Hat"), PlayerPrefs.GetInt("Cloth"), PlayerPrefs.GetInt("Shoes", -1)));
        Assert.Equal("c_005(Clone)", worn[0].transform.GetChild(0).name);
        Assert.Equal("c_255(Clone)", worn[1].transform.GetChild(0).name);
        Assert.True(Host.Get<Image>(hat, "choicedImage").gameObject.activeSelf);
        Click(stage);
        Assert.False(shop.activeSelf || buy.transform.parent.gameObject.activeSelf);

        // 1000 shells do not cover the 2100 price. Buy therefore opens the shop, closes the popup
        // and takes neither shells nor the dress.
        SetPear(1000);
        Click(dear);
        Assert.True(buy.transform.parent.gameObject.activeSelf);
        Assert.Equal("Do you want to buy <color=#0045ff>Hat 7</color> for <color=#0045ff>2100</color> shells?", TextOf(buy, "dressCostText"));
        buy.Buy();
        Assert.True(shop.activeSelf);
        Assert.False(buy.transform.parent.gameObject.activeSelf);
        Assert.False(DressBoughtData.GetBoughtDress(7));
        Assert.Equal(1000, MoneyData.Pear);

        SetPear(3000);
        int hats = Count(E_QuestType.Buy_Hat);
        Click(dear);
        buy.Buy();
        // 3000 - 2100 = 900, and the purchase also makes the button interactive and adds one
        // Buy_Hat count.
        Assert.Equal(900, MoneyData.Pear);
        Assert.True(DressBoughtData.GetBoughtDress(7) && Interactive(dear));
        Assert.Equal(hats + 1, Count(E_QuestType.Buy_Hat));
        // Dresses 5 and 7 are now owned hats, so the progress reads 2/46.
        Assert.Equal("2/46", TextOf(dressCollect, "progressText"));
        Click(dear);
        Assert.Equal(7, PlayerPrefs.GetInt("Hat"));

        // The ad costume needs two views. After the first view it is still locked; the second view
        // unlocks it and counts as a hat purchase, since 8 / 250 = 0.
        Assert.Equal("(0/2)", TextOf(ad, "leftAdsText"));
        ad.ShowAds();
        Assert.Equal("(1/2)", TextOf(ad, "leftAdsText"));
        Assert.False(DressBoughtData.GetBoughtDress(8) || Interactive(ad));
        ad.ShowAds();
        Assert.True(DressBoughtData.GetBoughtDress(8) && Interactive(ad));
        Assert.Equal(hats + 2, Count(E_QuestType.Buy_Hat));

        // Switching to tag 1 changes the collection to cloths. Only 255 is owned there, so the
        // progress reads 1/46.
        dressTags.TagOn(1);
        Assert.Equal(("Collection of cloths", "1/46"), (TextOf(dressCollect, "kindText"), TextOf(dressCollect, "progressText")));
        danceTags.TagOn(1);
        // One unit of run time lets the dance collection refresh. The owned dances 101 and 102
        // make up 2/30.
        Host.Run(1);
        Assert.Equal(("Collection of 2 star dances", "2/30"), (TextOf(danceCollect, "starText"), TextOf(danceCollect, "progressText")));
        Assert.InRange(Host.Get<Image>(danceCollect, "progressImage").rectTransform.rect.width, 6.5f, 6.8f);
    }

    /// <summary>
    /// Building a new container fed with the static quest table makes it run its load and day check
    /// again. The tests use this to simulate a scene change or restart.
    /// </summary>
    static void QuestData() { Host.Scene(() => Set(Add<QuestDataContainer>(), "questDatas", QuestDataContainer.questDatas_s)); }
    static QuestNewIcon NewIcon() => Set(Add<QuestNewIcon>(), "icon", Add<Image>());
    /// <summary>
    /// A quest counts as claimable when its reward button is active.
    /// </summary>
    static bool CanGet(QuestElement _e) => Host.Get<Button>(_e, "rewardGetButton").gameObject.activeSelf;
    /// <summary>
    /// Deactivating the popup before OpenPopup makes the quest elements refresh their state.
    /// </summary>
    static void Reopen(AnimationPopup _p) { _p.gameObject.SetActive(false); _p.OpenPopup(); }

    [Fact]
    public void DailyQuests_CountsRise_DoneQuestPaysOnce_NewDayResets_NewIconFollows()
    {
        // Fixes today's quest indices. Index 5 is the one-hat quest shown in the first slot.
        new[] { 5, 6, 7, 8, 0 }.CopyTo(QuestDataContainer.NowQuest, 0);
        QuestPopup popup = null;
        QuestNewIcon newIcon = null;
        QuestElement[] els = null;
        Host.Scene(() =>
        {
            els = Enumerable.Range(0, 5).Select(_ => QuestEl()).ToArray();
            newIcon = NewIcon();
            popup = Set(Add<QuestPopup>(), "popupAnimator", Add<Animator>(), "questElements", els, "adsButton", Add<Button>(), "questNewIcon", newIcon);
            popup.gameObject.SetActive(false);
        });
        Host.Frame();
        Image icon = Host.Get<Image>(newIcon, "icon");
        Assert.False(icon.gameObject.activeSelf);
        popup.OpenPopup();
        Assert.Equal("Buy a hat", TextOf(els[0], "questNameText"));
        Assert.Equal("(0/1)", TextOf(els[0], "questProgressText"));
        Assert.False(CanGet(els[0]));

        // One hat and one cloth purchase complete the first two quests. The count is saved under
        // "QuestCount_" plus the number of the enum value, and the new icon turns on.
        QuestDataContainer.AddQuestCount(E_QuestType.Buy_Hat);
        QuestDataContainer.AddQuestCount(E_QuestType.Buy_Cloth);
        Assert.Equal((1, 1), (Count(E_QuestType.Buy_Hat), ObscuredPrefs.GetInt("QuestCount_" + (int)E_QuestType.Buy_Hat)));
        Assert.True(icon.gameObject.activeSelf);
        Reopen(popup);
        Assert.True(CanGet(els[0]) && CanGet(els[1]));
        Assert.Equal("Get 200 Shell", TextOf(els[0], "getRewardText"));

        SetPear(1000);
        els[0].Clear();
        // Claiming the first quest pays 200 shells: 1000 + 200 = 1200.
        Assert.Equal(1200, MoneyData.Pear);
        Assert.True(QuestDataContainer.ClearQuest[0] && ObscuredPrefs.GetBool("ClearQuest_0"));
        // The icon stays on while the second finished quest is still unclaimed.
        Assert.True(icon.gameObject.activeSelf);
        els[1].Clear();
        // The second quest pays one Ticket. Once nothing is left to claim, the icon turns off.
        Assert.Equal(1, ObscuredPrefs.GetInt("Ticket"));
        Assert.False(icon.gameObject.activeSelf);
        Reopen(popup);
        Assert.True(Shown(els[0], "clearObj"));
        Assert.False(CanGet(els[0]) || CanGet(els[1]));

        QuestDataContainer.AddQuestCount(E_QuestType.Buy_Shoes);
        // A new Buy_Shoes count lights the icon again.
        Assert.True(icon.gameObject.activeSelf);
        // day % 28 + 1 is in the range 1 to 28 and differs from today's day for every day from 1
        // to 31. For example, day 28 gives 1 and day 31 gives 4. Rebuilding the container
        // therefore sees a new day, resets counts and clears, and picks five distinct quests.
        ObscuredPrefs.SetInt("Today_D", DateTime.Today.Day % 28 + 1);
        QuestData();
        Assert.All(QuestDataContainer.QuestCount, c => Assert.Equal(0, c));
        Assert.DoesNotContain(true, QuestDataContainer.ClearQuest);
        Assert.Equal(5, QuestDataContainer.NowQuest.Distinct().Count());
        // A new icon built after the reset starts off.
        Host.Scene(() => newIcon = NewIcon());
        Host.Frame();
        Assert.False(Host.Get<Image>(newIcon, "icon").gameObject.activeSelf);
        QuestData q0 = QuestDataContainer.questDatas_s[QuestDataContainer.NowQuest[0]];
        // Adding counts up to the new first quest's own goal makes it claimable without marking it
        // cleared.
        for (int i = 0; i < q0.questCount; i++) QuestDataContainer.AddQuestCount(q0.questType);
        Reopen(popup);
        Assert.True(CanGet(els[0]) && !Shown(els[0], "clearObj"));
        Assert.Equal(string.Format("({0}/{0})", q0.questCount), TextOf(els[0], "questProgressText"));
    }

    [Fact]
    public void QuestDay_SceneChangeKeepsUnsavedClear_SameDayRestartRestoresSaved()
    {
        QuestDataContainer.AddQuestCount(E_QuestType.Get_Dance);
        QuestDataContainer.AddQuestCount(E_QuestType.Get_Dance);
        // SetClearQuest takes a quest index and marks the slot that holds it. Here that is slot 2.
        QuestDataContainer.SetClearQuest(QuestDataContainer.NowQuest[2]);
        QuestData();
        // A rebuild within the same session keeps this clear even though nothing has been saved
        // yet.
        Assert.True(QuestDataContainer.ClearQuest[2]);
        QuestDataContainer.SaveQuestData();
        int[] now = (int[])QuestDataContainer.NowQuest.Clone();
        // A restart clears every static, the loaded flag too.
        Array.Clear(QuestDataContainer.QuestCount);
        Array.Clear(QuestDataContainer.ClearQuest);
        Array.Clear(QuestDataContainer.NowQuest);
        // Clearing the private static load flag makes the next container read everything back from
        // prefs, as after a real restart.
        typeof(QuestDataContainer).GetField("isLoaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        QuestData();
        Assert.Equal(2, Count(E_QuestType.Get_Dance));
        Assert.True(QuestDataContainer.ClearQuest[2]);
        Assert.Equal(now, QuestDataContainer.NowQuest);
    }

    [Fact]
    public void DressQuestBands_EachNumberBlockCountsItsKind_2000AndAboveNothing()
    {
        // Each 250-wide block from 0 maps to hat, cloth, shoes and accessory in turn, and the
        // pattern repeats from 1000. For example, 1300 falls in 1250 to 1499, which is cloth.
        // Number 2000 counts nothing.
        var cases = new (int, E_QuestType?)[] { (0, E_QuestType.Buy_Hat), (250, E_QuestType.Buy_Cloth), (749, E_QuestType.Buy_Shoes),
            (750, E_QuestType.Buy_Acc), (1000, E_QuestType.Buy_Hat), (1300, E_QuestType.Buy_Cloth), (1500, E_QuestType.Buy_Shoes),
            (1999, E_QuestType.Buy_Acc), (2000, null) };
        foreach (var (num, kind) in cases)
        {
            int[] before = (int[])QuestDataContainer.QuestCount.Clone();
            DressBoughtData.CheckQuest(num);
            for (int i = 0; i < before.Length; i++)
                Assert.Equal(before[i] + ((int?)kind == i ? 1 : 0), QuestDataContainer.QuestCount[i]);
        }
        int[] was = (int[])QuestDataContainer.QuestCount.Clone();
        // Marking a dress as not bought adds no quest count.
        DressBoughtData.SetBoughtDress(300, false);
        Assert.Equal(was, QuestDataContainer.QuestCount);
    }

    /// <summary>
    /// Builds a deck screen with seven dance cards for dances 1 to 7 in one fade scroll (repeated
    /// five times for the container), ten deck slots, a start button and a deck list.
    /// </summary>
    DanceChoiceContainer DeckScene(out UI_FadeScroll _fade, out Button _start, out Text _startText, out DeckContainer _decks)
    {
        UI_FadeScroll fade = null;
        Button start = null;
        Text startText = null;
        DeckContainer decks = null;
        DanceChoiceContainer box = null;
        Host.Scene(() =>
        {
            ScrollRect_SetSpeed scroll = Set(Add<ScrollRect_SetSpeed>(), "horizontalScrollbar", Add<Scrollbar>());
            List<GameObject> cards = Enumerable.Range(1, 7).Select(n =>
            {
                GameObject mark = new GameObject();
                mark.SetActive(false);
                return Set(Add<DanceChoiceButton>(n.ToString()), "choicedImage", mark).gameObject;
            }).ToList();
            fade = Set(Add<UI_FadeScroll>(), "scrollElement", cards, "scroll", scroll);
            DanceChoicedList list = Set(Add<DanceChoicedList>(), "danceChoicedIcons", Enumerable.Range(0, 10).Select(_ =>
                Set(Add<DanceChoicedIcon>(), "dechoiceButton", new GameObject(), "iconImage", Add<Image>(), "danceName", Add<Text>())).ToArray());
            start = Add<Button>();
            startText = Add<Text>();
            box = Set(Add<DanceChoiceContainer>(), "danceChoicedList", list, "uI_FadeScroll", Enumerable.Repeat(fade, 5).ToArray(), "startButton", start,
                "homeButton", Add<Button>(), "startButtonText", startText, "danceAnimationClips", new AnimationClip[0]);
            decks = Decks();
        });
        // Runs a short time so the built components can finish their startup before the test acts.
        Host.Run(0.1f);
        (_fade, _start, _startText, _decks) = (fade, start, startText, decks);
        return box;
    }
    /// <summary>
    /// The hidden origin button is the template that the container uses to list saved decks in
    /// deckButtons.
    /// </summary>
    DeckContainer Decks()
    {
        DeckButton origin = Add<DeckButton>("DeckButton");
        Set(origin, "deckCountName", Add<Text>(null, origin), "deckIndex", Add<Text>(null, origin));
        origin.gameObject.SetActive(false);
        DeckContainer decks = Set(Add<DeckContainer>(), "deckButtonOrigin", origin, "content", new GameObject("Content").transform);
        return decks;
    }
    static List<DeckButton> Listed(DeckContainer _d) => Host.Get<List<DeckButton>>(_d, "deckButtons");
    /// <summary>
    /// A card counts as chosen when its choicedImage object is active.
    /// </summary>
    static bool Marked(UI_FadeScroll _f, int _i) => Shown(_f.GetScrollElement<DanceChoiceButton>(_i), "choicedImage");

    [Fact]
    public void Deck_SixDancesEnableStart_SavedListedLoaded_FinishGoesToTutorialOnceThenMain_DeckReachesBattle()
    {
        DanceChoiceContainer box = DeckScene(out UI_FadeScroll fade, out Button start, out Text startText, out DeckContainer decks);
        // The scrollbar value i / 6 moves the view onto card i of the seven, so Pick(5) chooses
        // dance 6.
        void Pick(int _i) { fade.Scroll.horizontalScrollbar.value = _i / 6f; box.SetDanceChoice(1); }
        Assert.Equal(Deck(), DanceChoiceContainer.ChoiceDances);
        for (int i = 0; i < 5; i++) Pick(i);
        // Picking card 0 a second time adds no duplicate, so the deck stays at five dances.
        Pick(0);
        Assert.Equal(Deck(1, 2, 3, 4, 5), DanceChoiceContainer.ChoiceDances);
        Assert.False(start.interactable);
        Assert.StartsWith("You must have at least six dances", startText.text);
        Pick(5);
        Assert.True(start.interactable);
        Assert.Equal("Okay", startText.text);
        Assert.True(Marked(fade, 5) && !Marked(fade, 6));
        DanceChoicedIcon[] slots = Host.Get<DanceChoicedIcon[]>(Host.Get<DanceChoicedList>(box, "danceChoicedList"), "danceChoicedIcons");
        Assert.Equal(("Dance 6", ""), (TextOf(slots[5], "danceName"), TextOf(slots[6], "danceName")));

        // Removing slot 1 drops dance 2 and shifts the later dances forward. It also unmarks card
        // 1 and disables the start button again.
        box.DeseclectDanceChoice(1);
        Assert.Equal(Deck(1, 3, 4, 5, 6), DanceChoiceContainer.ChoiceDances);
        Assert.False(start.interactable || Marked(fade, 1));
        Pick(6);
        Assert.True(start.interactable);

        box.SaveDeckContainer();
        DeckButton saved = Assert.Single(Listed(decks));
        Assert.Equal("춤 조합 01", TextOf(saved, "deckCountName"));
        Assert.Equal("춤 1, 춤 3, 춤 4, 춤 5, 춤 6, 춤 7", TextOf(saved, "deckIndex"));
        box.Clear();
        Assert.Equal(Deck(), DanceChoiceContainer.ChoiceDances);
        Assert.False(start.interactable || Marked(fade, 0));
        Pick(1);
        // Committing a saved deck replaces the current choice entirely. Dance 2, picked just
        // before, is dropped and its card unmarked.
        saved.ComitSavedDeck();
        Assert.Equal(Deck(1, 3, 4, 5, 6, 7), DanceChoiceContainer.ChoiceDances);
        Assert.True(start.interactable && Marked(fade, 6) && !Marked(fade, 1));

        int ev = AppsFlyer.Events.Count;
        // The first finish records an interstitial event, saves the sixth slot (dance 7) as
        // DanceDeck_5 and goes to TutorialMain_4. A second finish goes to Main.
        box.FinishChoiceDeck();
        Assert.True(Interstitial(ev));
        Assert.Equal(7, PlayerPrefs.GetInt("DanceDeck_5"));
        Loading("TutorialMain_4");
        box.FinishChoiceDeck();
        Loading("Main");

        Image[] icons = null;
        // The battle scene's control reads the saved deck, and one icon is shown for each of the
        // six dances.
        Host.Scene(() => { icons = Enumerable.Range(0, 10).Select(_ => Add<Image>()).ToArray(); Set(Add<DanceBattle.DanceChoiceControl>(), "danceIcons", icons); });
        Host.Frame();
        Assert.Equal(Deck(1, 3, 4, 5, 6, 7), DanceBattle.DanceChoiceControl.DanceList);
        Assert.Equal(6, icons.Count(i => i.gameObject.activeSelf));
    }

    [Fact]
    public void DeckRules_SortPacksFront_NumbersFillFirstGap_ListStopsAtGap()
    {
        DanceChoiceContainer c = null;
        // An inactive container is enough to call SortChoiceDances.
        Host.Scene(() => { c = Add<DanceChoiceContainer>(); c.gameObject.SetActive(false); });
        // Sorting packs the chosen dances to the front in their original order and fills the rest
        // with -1.
        var sorts = new[] { (Deck(3, -1, 7, -1, 9), Deck(3, 7, 9)), (new[] { -1, -1, -1, 5, -1, -1, -1, -1, -1, 8 }, Deck(5, 8)) };
        foreach (var (from, to) in sorts)
        {
            from.CopyTo(DanceChoiceContainer.ChoiceDances, 0);
            c.SortChoiceDances();
            Assert.Equal(to, DanceChoiceContainer.ChoiceDances);
        }

        // Ten saves fill slots 1 to 10, each holding one dance, k. The list labels them 01 to 10,
        // and the tenth entry holds dance 10.
        for (int k = 1; k <= 10; k++) DeckContainer.SaveDecks(Deck(k));
        DeckContainer decks = null;
        Host.Scene(() => decks = Decks());
        Host.Frame();
        Assert.Equal(new[] { "춤 조합 01", "춤 조합 09", "춤 조합 10" }, Listed(decks).Where((_, i) => i == 0 || i >= 8).Select(b => TextOf(b, "deckCountName")));
        Assert.Equal("춤 10", TextOf(Listed(decks)[9], "deckIndex"));

        DeckContainer.SaveDecks(3, DeckContainer.Clear);
        Assert.False(DeckContainer.LoadDecks(3, out _));
        // Once slot 3 is cleared, the next save fills that first gap, and the refilled deck is the
        // last entry listed.
        DeckContainer.SaveDecks(Deck(20, 21));
        Assert.True(DeckContainer.LoadDecks(3, out int[] third));
        Assert.Equal(Deck(20, 21), third);
        Assert.Equal("춤 조합 03", TextOf(Listed(decks).Last(), "deckCountName"));

        DeckContainer.SaveDecks(3, DeckContainer.Clear);
        // After slot 3 is cleared again, ClearSavedDecks empties the list and removes slots 1 and
        // 2, while slot 4 stays saved.
        decks.ClearSavedDecks();
        Assert.Empty(Listed(decks));
        Assert.False(DeckContainer.IsSavedDeck(1) || DeckContainer.IsSavedDeck(2));
        Assert.True(DeckContainer.IsSavedDeck(4));
        DeckContainer.SaveDecks(Deck(30));
        // The next save lands in slot 1 and is the only entry listed.
        Assert.Equal("춤 조합 01", TextOf(Assert.Single(Listed(decks)), "deckCountName"));
    }
}
