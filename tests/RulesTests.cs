/*
 * Tests for the data rules behind stage rankings, skill costs and descriptions, XP levels, dance
 * draws, lesson rewards and dress lookup. Each test calls the static containers or singletons
 * directly, after the constructor has reset the host and loaded the data tables.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneHelpers;

public class RulesTests
{
    public RulesTests() { Host.Reset(); DataLoader.Load(); }

    [Fact]
    public void StageThresholdsTakeInTheBestScoreAndRankAgainstThem()
    {
        // At saves a best score for stage 1 and returns its three thresholds, top first.
        int[] At(int _best) { StageDataContainer.SetMyMaxScore(1, _best); return StageDataContainer.GetStageScore(1); }
        Assert.Equal(new[] { 300, 200, 100 }, At(0));
        // With thresholds 300/200/100, a score of 300 ranks 1, 299 ranks 2, 100 ranks 3, and 99
        // ranks 4.
        Assert.Equal(new[] { 4, 3, 2, 1 }, new[] { 99, 100, 299, 300 }.Select(s => StageDataContainer.CheckMyRanking(1, s)));
        // A best of 150 raises the lowest threshold to 150; a best of 250 shifts the list to
        // 300/250/200; a best of 400 moves it to 400/300/200.
        Assert.Equal(new[] { 300, 200, 150 }, At(150));
        Assert.Equal(new[] { 300, 250, 200 }, At(250));
        Assert.Equal(new[] { 400, 300, 200 }, At(400));
        // A lower best saved later does not pull the thresholds back down.
        Assert.Equal(new[] { 400, 300, 200 }, At(100));
        Assert.Equal(2, StageDataContainer.CheckMyRanking(1, 350));
    }

    [Fact]
    public void SkillCostGrowsByItsFactorPerLevelAndMissGuardReadsWholePercent()
    {
        var s = SkillData.Instance;
        // Base costs at level 0: 300 for DragBonus and 1100 for RespawnPercent.
        Assert.Equal((300, 1100), (s.GetCost(E_SkillPassive.DragBonus), s.GetCost(E_SkillPassive.RespawnPercent)));
        PlayerPrefs.SetInt("SkillLevel_2", 2);
        PlayerPrefs.SetInt("SkillLevel_4", 3);
        s = SkillData.Instance;
        // With the saved levels, costs read 349 and 1464.
        Assert.Equal((349, 1464), (s.GetCost(E_SkillPassive.DragBonus), s.GetCost(E_SkillPassive.MissGuardPercent)));
        Assert.Equal(624, s.GetCost(E_SkillPassive.TabBonus, 1));
        // At level 3, the miss-guard description reads a whole 3%.
        Assert.Equal("Turn a blind eye to 'miss' to 3%", s.GetSkillDescription(E_SkillPassive.MissGuardPercent, E_Language.English));
    }

    [Fact]
    public void XpThresholdsFollowLevelBands()
    {
        var xp = LepieXP.Instance;
        Assert.Same(xp, LepieXP.Instance);
        // Levels 1, 10, 20, 35 and 45 fall in bands 1 to 5.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { 1, 10, 20, 35, 45 }.Select(l => (int)xp.GetLevelPart(l)));
        // Max XP per level; for example, level 5 needs 16 and level 45 needs 2190.
        Assert.Equal(new[] { 16, 38, 115, 562, 2190 }, new[] { 5, 10, 20, 35, 45 }.Select(xp.GetMaxXp));
    }

    [Fact]
    public void OwnedDancesCountByStarAndOpenLessonTiers()
    {
        var c = Add<DanceSoloControl>();
        int[] Draws() { return N(400, _ => c.GetRandom()); }
        // With nothing owned, the 400 draws all land in 7..30.
        Assert.All(Draws(), n => Assert.InRange(n, 7, 30));
        for (int d = 0; d < 5; d++) DanceBoughtData.SetHadDance(d, true);
        DanceBoughtData.SetHadDance(1001, true);
        // Dances 0..4 count as five for star 1, and 1001 counts as one for star 5.
        Assert.Equal((5, 1), (DanceBoughtData.GetHadDanceCount(1), DanceBoughtData.GetHadDanceCount(5)));
        var two = Draws();
        Assert.Contains(two, n => n >= 101);
        // Owning those makes draws from 101..130 possible, and no draw falls between 31 and 100.
        Assert.All(two, n => Assert.True(n <= 30 || n >= 101 && n <= 130));
        // Owning 301..315 opens draws of 401 and up, still capped at 422.
        for (int d = 301; d < 316; d++) DanceBoughtData.SetHadDance(d, true);
        var all = Draws();
        Assert.Contains(all, n => n >= 401);
        Assert.All(all, n => Assert.True(n <= 422));
    }

    [Fact]
    public void LessonPearsFollowTheIntegerAverageStar()
    {
        var ctl = Add<DanceSoloControl>();
        var t = Tx();
        var clear = Set(Add<SoloResult_Clear>("Clear", null, false), "danceSoloControl", ctl, "pearText", t);
        // Pears sets the private dance list, runs SetReward and returns the pear text it wrote.
        string Pears(params int[] _d) { Host.Set(ctl, "soloDanceNum", _d); clear.SetReward(); return t.text; }
        // The five sets of dances, each with a higher integer-average tier, pay 150, 310, 650,
        // 1400 and 2950.
        Assert.Equal(new[] { "150", "310", "650", "1400", "2950" },
            new[] { Pears(7, 101, 102), Pears(101, 201, 202), Pears(201, 202, 301), Pears(301, 302, 401), Pears(401, 402, 1001) });
    }

    [Fact]
    public void DressNumbersSearchTheirKindsTableByBand()
    {
        int[] nums = { 39, 250, 539, 750, 1001, 1255, 1501, 1755, 10001, 10251, 10501, 10751 };
        // One number from each band is found under its own number, while 2250 finds no dress.
        Assert.Equal(nums, nums.Select(n => DressDataContainer.SearchDress(n).num));
        Assert.Null(DressDataContainer.SearchDress(2250));
    }
}
