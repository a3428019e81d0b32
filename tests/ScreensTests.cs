/*
 * Tests for screen components that read saved values from PlayerPrefs and ObscuredPrefs, show them
 * in labels, and update as those values change. They also cover skill bonuses added to the rhythm
 * score, the rate prompt and its one-time reward, the quit, run and option popups and the pause
 * they cause, data reset, popup spawning and object pooling, and the stage reward costume. Many
 * tests rebuild the scene through a local helper so that Start-time logic runs again against the
 * current saved state.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneHelpers;

public class ScreensTests
{
    public ScreensTests() { Host.Reset(); DataLoader.Load(); }

    [Fact]
    public void LevelXpAndStageLabelsReadSavedValuesAndXpLevelsUp()
    {
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("NowXp", 5);
        ObscuredPrefs.SetInt("NowStage", 4);
        Text lv = null, pct = null, st = null; Image bar = null; StageText stage = null;
        void Labels()
        {
            Set(Add<UI_Level>(), "level", lv = Tx());
            Set(Add<UI_XpBar>(), "xpBarImage", bar = Im(0), "percentageText", pct = Tx(), "textActiceRect", new[] { Vector2.zero, new Vector2(100, 0) });
        }
        Host.Scene(() => { Labels(); stage = Set(Add<StageText>(), "stageText", st = Tx()); });
        Host.Run(1);
        Assert.Equal("1", lv.text);
        // 5 of 11 XP fills 0.4545 of the bar, and the text truncates it to 45%.
        Assert.Equal(5f / 11, bar.fillAmount, 4);
        Assert.Equal("45%", pct.text);
        // Saved stage 4 shows as "STAGE 3 CLEAR", one below the saved value, and the label follows
        // later SetNowStage calls.
        Assert.Equal("STAGE 3 CLEAR", st.text);
        StageDataContainer.SetNowStage(5);
        Assert.Equal("STAGE 4 CLEAR", st.text);
        // After the label is destroyed, stage changes no longer reach its text.
        Object.Destroy(stage.gameObject);
        Host.Frame();
        StageDataContainer.SetNowStage(6);
        Assert.Equal("STAGE 4 CLEAR", st.text);
        LepieXP.Instance.AddXP(5);
        // 5 + 5 = 10 stays under the 11 needed at level 1.
        Assert.Equal((1, 10), (LepieXP.Instance.LepieLevel, LepieXP.Instance.NowXp));
        LepieXP.Instance.AddXP(4);
        // 10 + 4 = 14 reaches level 2 with 3 of 12 XP; the labels are rebuilt so they read this,
        // giving 25%.
        Host.Scene(Labels);
        Host.Run(1);
        Assert.Equal(("2", "25%"), (lv.text, pct.text));
        // One gain past two thresholds levels up twice.
        LepieXP.Instance.AddXP(30);
        var xp = LepieXP.Instance;
        // 3 + 30 = 33 at level 2: minus 12 leaves 21 at level 3, minus 13 leaves 8 at level 4,
        // which needs 14.
        Assert.Equal((4, 8, 14), (xp.LepieLevel, xp.NowXp, xp.MaxXp));
    }

    [Fact]
    public void SkillLevelsSaveAndSetTextsAndScoreBonuses()
    {
        for (int i = 0; i < 5; i++) SkillData.Instance.LevelUp(E_SkillPassive.PerfectBonus);
        SkillData.Instance.LevelUp(E_SkillPassive.GoodBonus);
        SkillData.Instance.LevelUp(E_SkillPassive.GoodBonus);
        var s = SkillData.Instance;
        // GoodBonus's level is saved under "SkillLevel_1".
        Assert.Equal((5, 2), (s.GetLevel(E_SkillPassive.PerfectBonus), PlayerPrefs.GetInt("SkillLevel_1")));
        Assert.Equal("Increase perfect score 5% with star power", s.GetSkillDescription(E_SkillPassive.PerfectBonus, E_Language.English));
        Assert.Equal("달빛의 버프로 굿 판정 시 좋아요 점수가 2% 상승", s.GetSkillDescription(E_SkillPassive.GoodBonus, E_Language.Korea));
        var score = Add<NewRhythmScore>();
        var skill = new List<int>();
        score.AddSkillScoreEvent += skill.Add;
        score.AddScore(E_RhythmGameJudgement.Perfect, 200);
        score.AddScore(E_RhythmGameJudgement.Good, 200);
        // The 5% perfect bonus on 200 adds 10, and the 2% good bonus on 200 adds 4; both are
        // reported through AddSkillScoreEvent.
        Assert.Equal(new[] { 10, 4 }, skill);
        // 200 + 200 + 10 + 4 = 414.
        Assert.Equal(414, score.Score);
        for (int i = 5; i < 15; i++) s.LevelUp(E_SkillPassive.PerfectBonus);
        Assert.Equal("Increase perfect score 15% with star power", s.GetSkillDescription(E_SkillPassive.PerfectBonus, E_Language.English));
    }

    [Fact]
    public void RatePromptAfterStageTwoPaysOnceRated()
    {
        RatePopup r = null;
        // Shown sets the cleared stage, rebuilds the scene, and reports whether the popup opened
        // in the first frame.
        bool Shown(int _stage)
        {
            RatePopup.clearedStage = _stage;
            GameObject pop = null;
            Host.Scene(() => r = Set(Add<RatePopup>(), "popupObject", pop = Off("Rate")));
            Host.Frame();
            return pop.activeSelf;
        }
        Assert.False(Shown(3));
        Assert.True(Shown(2));
        int pear = MoneyData.Pear;
        r.Rate();
        // Rating pays 300 pears once and opens the store page.
        Assert.Equal(pear + 300, MoneyData.Pear);
        Assert.Equal("market://details?id=com.example.evnedor", Host.OpenedURLs[0]);
        // After rating, the prompt stays hidden even at stage 2.
        Assert.False(Shown(2));
        ResetPrefs();
        Shown(2);
        // After a reset, declining pays nothing but also hides the prompt from then on.
        r.Nope();
        Assert.Equal(pear + 300, MoneyData.Pear);
        Assert.False(Shown(2));
    }

    static void ResetPrefs() { Add<ResetData>().DataResetting(); }

    [Fact]
    public void EscapeOpensAndClosesTheQuitPopup()
    {
        AnimationPopup pop = null; UI_EndGamePopup end = null;
        Host.Scene(() => end = Set(Add<UI_EndGamePopup>(), "endPopup", pop = Set(Add<AnimationPopup>("Quit", null, false), "popupAnimator", A())));
        Host.Frame();
        var anim = Host.Get<Animator>(pop, "popupAnimator");
        Host.KeyDown(KeyCode.Escape);
        Host.Frame();
        // The first Escape shows the popup with IsOpen set, and the second clears IsOpen.
        Assert.True(pop.gameObject.activeSelf && anim.GetBool("IsOpen"));
        Host.KeyDown(KeyCode.Escape);
        Host.Frame();
        Assert.False(anim.GetBool("IsOpen"));
        Host.Run(1.1f);
        // The popup deactivates itself after its close time, within 1.1 s.
        Assert.False(pop.gameObject.activeSelf);
        end.ExitGame();
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void RunAndInGameOptionsPauseWhileOpenAndALinkOpens()
    {
        UI_Run run = null; UI_Option opt = null;
        Host.Scene(() =>
        {
            run = Add<UI_Run>("Run", null, false);
            opt = Set(Add<UI_Option>("Option", null, false), "onGame", true, "musicToggle", Add<UI_Toggle>(), "soundEffectToggle", Add<UI_Toggle>(), "languageToggle", Add<UI_Toggle>());
        });
        foreach (MonoBehaviour m in new MonoBehaviour[] { run, opt })
        {
            // Each panel sets timeScale to 0 while active and back to 1 when disabled.
            m.gameObject.SetActive(true);
            Assert.Equal(0f, Time.timeScale);
            m.gameObject.SetActive(false);
            Assert.Equal(1f, Time.timeScale);
        }
        opt.OpenMoreGame();
        Assert.Equal(new[] { "https://android-store.example/dev/sample-studio" }, Host.OpenedURLs.ToArray());
        run.ToHome();
        // Going home loads the Loading scene, with Main queued as the next scene.
        Assert.Equal(("Loading", "Main"), (ActiveScene, Next));
    }

    [Fact]
    public void ResetDataWipesSavesAndTheLanguageFollowsTheDeviceAgain()
    {
        SkillData.Instance.LevelUp(E_SkillPassive.TabBonus);
        ObscuredPrefs.SetBool("HadTutorial", true);
        LanguageContainer.SetLanguage(E_Language.Korea);
        ResetPrefs();
        Assert.Equal(0, SkillData.Instance.GetLevel(E_SkillPassive.TabBonus));
        Assert.False(ObscuredPrefs.GetBool("HadTutorial"));
        // After a reset, skill levels and the tutorial flag are cleared, and the language no
        // longer stays on Korean.
        Assert.Equal(E_Language.English, LanguageContainer.NowLanguage);
    }

    [Fact]
    public void SpawnerCentresPopupsByTypeAndPoolReusesIdleObjects()
    {
        var sp = Set(Add<UI_PopupSpawner>(), "popupPrefabs", N(7, i => new GameObject("Popup" + i)));
        // The prefab's offset of (5, 5, 0) is given so the test can show that the spawned clone is
        // still centred at zero.
        Host.Get<GameObject[]>(sp, "popupPrefabs")[2].transform.localPosition = new Vector3(5, 5, 0);
        sp.SpawnPopup(UI_PopupSpawner.E_PopupType.Quest);
        sp.SpawnPopup(6);
        var c = sp.transform.GetChild(0);
        // The Quest type spawns prefab 2, and the number 6 spawns prefab 6, in the order called.
        Assert.Equal(("Popup2(Clone)", "Popup6(Clone)"), (c.name, sp.transform.GetChild(1).name));
        Assert.True(c.localPosition == Vector3.zero);
        var items = N(2, i => Off("Item" + i));
        var pool = Set(Add<ObjectPool>(), "gameObjects", items);
        items[0].AddComponent<Text>();
        // The pool hands out the inactive items in order, activating each one, and returns null
        // once none are idle.
        Assert.Same(items[0].GetComponent<Text>(), pool.GetPooling<Text>());
        Assert.Same(items[1], pool.GetPooling());
        Assert.Null(pool.GetPooling());
        items[0].SetActive(false);
        // Pooling brings the item deactivated again back to active.
        pool.Pooling();
        Assert.True(items[0].activeSelf);
    }

    [Fact]
    public void StageRewardCostumeIsWornAndGrantedOnce()
    {
        LepieCostumeSpawner[] sp = null; Text title = null, text = null;
        // Show sets the static reward and stage, builds the lepie with four costume slots, and
        // reports whether the popup opened.
        bool Show(int _reward, int _stage)
        {
            ContestRewardPopup.Reward = _reward;
            ContestRewardPopup.Stage = _stage;
            ContestRewardPopup pop = null;
            Host.Scene(() =>
            {
                var l = Lepie();
                sp = N(4, a => Set(Add<LepieCostumeSpawner>("Slot" + a, l), "e_lepieParts", (E_LepieParts)(a + 1), "lepieDance", l, "isMe", false,
                    "prefabs", new[] { "c_280", "c_10001", "c_10251", "c_10501", "c_10751" }.Select(n => new GameObject(n)).ToArray()));
                pop = Set(Add<ContestRewardPopup>(), "popupAnimator", A(), "lepieDance", l, "lepieCostumes", sp, "tittleText", title = Tx(), "discriptText", text = Tx());
            });
            Host.Frame();
            return pop.gameObject.activeSelf;
        }
        Assert.True(Show(280, 3));
        Assert.Equal(("Cloth 280", "Stage 3 Stage Clear! get Cloth 280!"), (title.text, text.text));
        // Cloth 280 is worn on slot 1 and recorded as bought.
        Assert.Equal("c_280(Clone)", sp[1].transform.GetChild(0).name);
        Assert.True(DressBoughtData.GetBoughtDress(280));
        // The same reward a second time, or a reward of 0, does not open the popup.
        Assert.False(Show(280, 3));
        Assert.False(Show(0, 4));
        // Reward 10001 is a set: title "King's Set", all four pieces bought, and slot 3 wears
        // piece 10751.
        Assert.True(Show(10001, 10));
        Assert.Equal("King's Set", title.text);
        Assert.All(new[] { 10001, 10251, 10501, 10751 }, n => Assert.True(DressBoughtData.GetBoughtDress(n)));
        Assert.Equal("c_10751(Clone)", sp[3].transform.GetChild(0).name);
    }
}
