/*
 * Runs one dance contest stage: two rounds, each a dance-choice phase followed by two rhythm-game
 * sets, then a stage result. Stage and stage data are static and must be set before this object
 * starts. Start resets the shared score record, wires it to the rhythm scorer and gives the score
 * bar the stage's three targets. An outside call to StartRhythmGame runs Rhythmgame, which plays
 * both sets and keeps the better one. It then either loops back to DanceChoice or applies bonuses,
 * ranks the total and saves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DanceBattle {
    public class DanceContestControl : MonoBehaviour {
        /// <summary>
        /// Static, so values set before this scene runs are still in place when Start reads them.
        /// </summary>
        private static EnemyData stageData;
        public static EnemyData StageData { get { return stageData; } set { stageData = value; } }

        private static int stage;
        public static int Stage { set { stage = value; } }

        /// <summary>
        /// Current round, 1 or 2. It is raised to 3 after the last round.
        /// </summary>
        private int round = 1;
        /// <summary>
        /// Static and shared, so Start resets it before hooking it to the scorer's events.
        /// </summary>
        public static DanceContestScore danceContestScore = new DanceContestScore();
        /// <summary>
        /// Running stage total. The better set of each round is added after that round, and bonuses
        /// are added at the end.
        /// </summary>
        private int nowScore = 0;

        #region Fields
        [Header("UI/Control")]
        [SerializeField] private DanceChoiceControl danceChoiceControl = null;
        [SerializeField] private NewRhythmControl rhytymGameControl = null;
        [SerializeField] private ContestScoreBar contestScoreBar = null;

        [Header("Notice")]
        [SerializeField] private Text noticeText = null;
        [SerializeField] private UI_Notice ui_notice = null;

        [Header("UIAnimator")]
        [SerializeField] private DanceBattleUI danceBattleUI = null;

        [Header("UI/Result")]
        [SerializeField] private DanceBattleResult winResult = null;
        [SerializeField] private DanceBattleResult loseResult = null;

        [Header("World Object")]
        [SerializeField] private ContestBackground background = null;
        [SerializeField] private ContestRanker contestRanker = null;

        [SerializeField] private Animator cameraAnimator = null;

        [Header("있어도 되는거 없어도 된느거")]
        [SerializeField] private UI_Fade fade = null;
        #endregion

        #region Event
        public event System.Action<int> TutorialEvent;

        /// <summary>
        /// DanceChoice runs up to its first yield immediately, so round 1's notice appears before
        /// the score bookkeeping below. GetStageScore must return at least three values, which Init
        /// reads as the gold, silver and bronze targets.
        /// </summary>
        private void Start() {
            StartCoroutine(DanceChoice());
            danceContestScore.Reset();
            NewRhythmScore.Instance.AddNormalScoreEvent += danceContestScore.AddNormalScore;
            NewRhythmScore.Instance.AddSkillScoreEvent += danceContestScore.AddSkillScore;
            contestRanker.SetName(stageData);
            contestRanker.LepieDance(0);
            int[] stageScores = StageDataContainer.GetStageScore(stage);

            for(int i = 0; i<stageScores.Length; i++) {
                Debug.Log(stageScores[i]);
            }

            contestScoreBar.Init(stageScores[0],stageScores[1],stageScores[2]);
        }

        /// <summary>
        /// Round 1 starts already in the choice layout; later rounds switch back through SetChoice
        /// first. The prompt text depends on the current language. The notice slides in, stays for
        /// 1.5 s, then slides out.
        /// </summary>
        public IEnumerator DanceChoice() {
            if (round != 1) SetChoice();
            danceChoiceControl.ResetChoice();
            
            if (round == 1)
                contestRanker.Me.SetRepeat(0);

            noticeText.text = "round " + round;
            if(LanguageContainer.NowLanguage == E_Language.Korea) {
                ui_notice.SetText("춤을 3개 선택하세요!", 0, 60);
            }else {
                ui_notice.SetText("Pick Three dances!", 0, 60);
            }

            ui_notice.StartCoroutine(ui_notice.Move(new Vector2(0, -1500), Vector2.zero + Vector2.up * 200));

            yield return new WaitForSeconds(1.5f);

            ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero + Vector2.up * 200, new Vector2(0, -1500)));
        }

        /// <summary>
        /// StopAllCoroutines stops only coroutines on this object, such as a pending DanceChoice
        /// slide-out. The notice's Move coroutines run on ui_notice and keep going.
        /// </summary>
        public void StartRhythmGame() {
            StopAllCoroutines();
            StartCoroutine(Rhythmgame());
        }
        #endregion

        #region functions
        /// <summary>
        /// Choice layout: background, score bar, UI animators and camera mode 3 switch together,
        /// and the ad banner is hidden.
        /// </summary>
        public void SetChoice() {
            background.SetBackground(true);
            contestScoreBar.ToChoice();
            danceBattleUI.SetDanceChoiceAnimator(true);
            danceBattleUI.SetRhythmGameAniamtor(false);
            CameraSet(3);
            MoPubAdManager.Instance.HideBanner();
        }

        /// <summary>
        /// Rhythm-game layout, using camera mode 1 with the ad banner shown.
        /// </summary>
        public void SetRhythmgame() {
            contestScoreBar.ToRhythmGame();
            danceBattleUI.SetDanceChoiceAnimator(false);
            danceBattleUI.SetRhythmGameAniamtor(true);
            CameraSet(1);
            MoPubAdManager.Instance.ShowBanner();
        }

        public void SetResult() {
            danceBattleUI.SetDanceChoiceAnimator(false);
            danceBattleUI.SetRhythmGameAniamtor(false);
            danceBattleUI.SetRhythmGameScoreBarAniamtor(false);
            MoPubAdManager.Instance.HideBanner();
        }

        /// <summary>
        /// Locks the chosen dances and switches layout. The same choice is then played for two
        /// sets.
        /// </summary>
        public IEnumerator Rhythmgame() {
            danceChoiceControl.Lock(danceChoiceControl.ChoiceDanceNums);
            SetRhythmgame();
            yield return new WaitForSeconds(1.5f);

            contestRanker.Me.StopRepeat();

            // Best of the two sets, which is the same rule the score bar applies when it restores
            // firstScore.
            int turnScore = 0;

            //온스테이지일때 해야하는것//
            for (int i = 0; i < 2; i++) {
                // The notice slides in only before the first set. Before the second set it is
                // still on screen from the first set's finish notice.
                if (i == 0)
                    ui_notice.StartCoroutine(ui_notice.Move(new Vector2(0, -1500), Vector2.zero));

                ui_notice.SetText("3", 0, 120);
                fade.SetFade(0.3f);
                yield return new WaitForSeconds(1f);
                ui_notice.SetText("2", 0, 120);
                fade.SetFade(0.5f);
                yield return new WaitForSeconds(1f);
                ui_notice.SetText("1", 0, 120);
                fade.SetFade(0.7f);
                yield return new WaitForSeconds(1f);

                ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0, -1500)));



                NewRhythmScore.Instance.Resetting();

                rhytymGameControl.StartCoroutine(rhytymGameControl.DanceRoutine(danceChoiceControl.ChoiceDanceNums));

                // The routine runs on rhytymGameControl, and this coroutine waits until its
                // IsPlaying turns false.
                yield return new WaitWhile(() => rhytymGameControl.IsPlaying);

                if (turnScore < NewRhythmScore.Instance.Score)
                    turnScore = NewRhythmScore.Instance.Score;

                ui_notice.StartCoroutine(ui_notice.Move(new Vector2(0, -1500), Vector2.zero));
                // The last set of round 2 gets the stage-finish notice. Every other set gets a
                // set-finish notice and raises TutorialEvent with 1 when something is subscribed.
                if (round == 2 && i == 1) {
                    if (LanguageContainer.NowLanguage == E_Language.Korea) {
                        ui_notice.SetText(string.Format("스테이지 {0} 종료!", stage), 0, 60);
                    }
                    else ui_notice.SetText(string.Format("STAGE {0} Finish!", stage), 0, 60);
                }
                else {
                    if (LanguageContainer.NowLanguage == E_Language.Korea) {
                        ui_notice.SetText((i + 1) + "세트 종료!", 0, 60);
                    }
                    else {
                        ui_notice.SetText((i + 1) + " Set Finish!", 0, 60);
                    }

                    if (TutorialEvent != null) TutorialEvent(1);
                }
                yield return new WaitForSeconds(1f);
                
                // After the first set only, the bar holds that set on its ghost fill. AddSet then
                // moves the score record to the next set slot.
                if (i == 0) contestScoreBar.SetFirstSetScoreFill();
                danceContestScore.AddSet();
            }
            ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0, -1500)));
            // Both sets are done, so the bar keeps the better one before the round's best is added
            // to the total.
            contestScoreBar.DisableFirstSetScorllFill();
            nowScore += turnScore;
            //온스테이지일때 해야하는것//

            Debug.Log(nowScore);

            // Replays each pattern whose progress is exactly 1, waiting for each animation to end
            // before the next.
            float[] progress = rhytymGameControl.GetPatternProgress();
            for (int i = 0; i < progress.Length; i++) {
                if (progress[i] == 1)
                    contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i],1);
                
                yield return new WaitWhile(() => contestRanker.Me.IsAnimating);
            }
            //춤 추고 결과추기
            
            yield return new WaitForSeconds(2f);

            // After round 1, this advances the bar, the score record and round, then returns to
            // choice. After round 2, the final pose plays and both phase UIs go off. Bonuses apply
            // before CheckClear and SetMyMaxScore read nowScore, so ranking and saving use the
            // total after bonuses.
            if (round < 2) {

                contestScoreBar.AddRound();
                danceContestScore.AddRound();
                round++;
                danceBattleUI.SetDanceChoiceAnimator(true);
                StartCoroutine(DanceChoice());
            }
            else {
                round++;
                noticeText.text = string.Empty;
                LastDance();
                SetChoice();
                SetResult();

                AddBonusEffect();
                CheckClear(nowScore);

                StageDataContainer.SetMyMaxScore(stage, nowScore);
            }
        }

        /// <summary>
        /// The bonus depends on bonus_kind. For Costume, if the bonus number is among the worn
        /// costume values, the total grows by the bonus percentage, truncated (2000 at 15 adds
        /// 300). For Dance, if the bonus dance is in DanceList, the bonus value is added as flat
        /// points. checkBonus limits either kind to one award; other kinds add nothing. The total
        /// before bonuses is recorded first.
        /// </summary>
        public void AddBonusEffect() {
            danceContestScore.SetBeforeCostumeBonusScore(nowScore);
            EnemyData tempEnemyData = StageDataContainer.GetStageData(stage);
            bool checkBonus = false;
            int addScore = 0;
            switch (tempEnemyData.bonus_kind) {
                case "Costume":
                    for(int i = 0; i < LepieCostumeSpawner.CostumeValue.Length; i++) {
                        if(tempEnemyData.bonus_num == LepieCostumeSpawner.CostumeValue[i] && !checkBonus) {
                            Debug.Log("Bonus: " + nowScore + "->");
                            addScore = (int)(nowScore * tempEnemyData.GetBonusPercentage()/100f);
                            nowScore += addScore;
                            danceContestScore.AddCostumeBonusScore(addScore);

                            checkBonus = true;
                            Debug.Log(nowScore);
                            contestScoreBar.SetNowScore(nowScore);
                            QuestDataContainer.AddQuestCount(E_QuestType.Costume_Bonus_Try);
                        }
                    }
                    break;
                case "Dance":
                    for (int i = 0; i < DanceChoiceControl.DanceList.Length; i++) {
                        if (DanceChoiceControl.DanceList[i] == tempEnemyData.bonus_num && !checkBonus) {
                            Debug.Log("Bonus: " + nowScore + "->");
                            addScore = (int)tempEnemyData.GetBonusPercentage();
                            nowScore += addScore;
                            danceContestScore.AddCostumeBonusScore(addScore);

                            checkBonus = true;
                            Debug.Log(nowScore);
                            contestScoreBar.SetNowScore(nowScore);
                            QuestDataContainer.AddQuestCount(E_QuestType.Dance_Bonus_Try);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Ranks 1 to 3 count as a win, which raises the saved stage to stage + 1 and opens the win
        /// panel. Rank 1 also counts a gold quest, and every call counts a contest try. Both panels
        /// show the nowScore field rather than _score; Rhythmgame passes that same value.
        /// </summary>
        public void CheckClear(int _score) {

            EnemyData tempEnemyData = StageDataContainer.GetStageData(stage);
            int tempRank = StageDataContainer.CheckMyRanking(stage,_score);

            if (tempRank == 1)
                QuestDataContainer.AddQuestCount(E_QuestType.Contest_Gold);
            QuestDataContainer.AddQuestCount(E_QuestType.Contest_Try);

            if (tempRank<4) {
                contestRanker.MeWin(tempRank);
                winResult.gameObject.SetActive(true);
                winResult.Init(nowScore, stage, tempRank, false);
                StageDataContainer.SetNowStage(stage + 1);//다음스테이지완료로세이브하
                SoundControl.PlaySound(E_SoundType.Win);
            }
            else {
                contestRanker.MeLose();
                loseResult.gameObject.SetActive(true);
                loseResult.Init(nowScore, stage, tempRank, false);

                SoundControl.PlaySound(E_SoundType.Lose);
            }
            

            CameraSet(2);
        }

        /// <summary>
        /// CameraMode values used in this class: 1 for the rhythm game, 2 for the result, 3 for
        /// choice.
        /// </summary>
        public void CameraSet(int _type) {
            cameraAnimator.SetInteger("CameraMode", _type);
        }

        /// <summary>
        /// Picks the last pattern before the first incomplete one. It walks forward and stops at
        /// index i when pattern i + 1 is not at progress 1, or when i is the last index. Examples:
        /// {1, 1, 0.4} picks 1, {1, 1, 1} picks 2, and {0.4, 0, 0} picks 0 even though that pattern
        /// is unfinished. An empty array sets nothing.
        /// </summary>
        public void RepeatLastDance() {
            float[] progress = rhytymGameControl.GetPatternProgress();
            for (int i = 0; i < progress.Length; i++) {
                if (i + 1 == progress.Length) {
                    contestRanker.Me.SetRepeat(danceChoiceControl.ChoiceDanceNums[i]);
                    break;
                }else if (progress[i + 1] != 1) {
                    contestRanker.Me.SetRepeat(danceChoiceControl.ChoiceDanceNums[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// Same selection as RepeatLastDance, but plays the dance once through Dance instead of
        /// setting it to repeat.
        /// </summary>
        public void LastDance() {
            float[] progress = rhytymGameControl.GetPatternProgress();
            for (int i = 0; i < progress.Length; i++) {
                if (i + 1 == progress.Length) {
                    contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
                    break;
                }
                else if (progress[i + 1] != 1) {
                    contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
                    break;
                }
            }
        }

        public void StopRepeatLastDance() {
            contestRanker.Me.StopRepeat();
        }
        #endregion
    }
}

/// <summary>
/// Score record per round and set, fed by the rhythm scorer's events into the current round and
/// set. Reading a round returns its better set.
/// </summary>
public class DanceContestScore {
    /// <summary>
    /// Normal and skill points for one set. GetScore returns their sum.
    /// </summary>
    public class SetScore {
        private int normalScore =0;
        private int skillBonusScore = 0;

        public void AddNormalScore(int _score) {
            normalScore += _score;
        }

        public void AddSkillScore(int _score) {
            skillBonusScore += _score;
        }

        public int GetScore() {
            return (normalScore + skillBonusScore);
        }

        public void ResetScore() {
            normalScore = 0;
            skillBonusScore = 0;
        }

    }

    /// <summary>
    /// AddNormalScore and AddSkillScore index GetRoundScore(round)[set - 1], so they need round at
    /// 1 or 2 and set at 1 or 2.
    /// </summary>
    private int round = 1;
    private int set = 1;
    /// <summary>
    /// Also collects dance bonuses, because the controller records both bonus kinds through
    /// AddCostumeBonusScore.
    /// </summary>
    private int costumeBonusScore = 0;
    private int beforeCostumeBonusScore = 0;
    SetScore[] firstRoundScore = new SetScore[] { new SetScore(), new SetScore() };
    SetScore[] secondRoundScore = new SetScore[] { new SetScore(), new SetScore() };

    public void AddRound() {
        round++;
        set = 1;
    }

    public void AddSet() {
        set++;
    }

    /// <summary>
    /// Clears the counters and all four set records in place, keeping the same SetScore objects.
    /// </summary>
    public void Reset() {
        round = 1;
        set = 1;
        costumeBonusScore = 0;
        beforeCostumeBonusScore = 0;
        for (int i = 0; i < 2; i++) {
            for (int j = 0; j < 2; j++)
                GetRoundScore(i + 1)[j].ResetScore();
        }
    }

    /// <summary>
    /// Better of the current round's two sets. A tie returns the first set's score, which is the
    /// same value.
    /// </summary>
    public int GetScore_NowRound() {
        SetScore[] tempRoundScore = GetRoundScore(round);
        if (tempRoundScore[0].GetScore() < tempRoundScore[1].GetScore())
            return tempRoundScore[1].GetScore();
        else
            return tempRoundScore[0].GetScore();
    }

    public int GetScore_Round(int _round) {
        SetScore[] tempRoundScore = GetRoundScore(_round);
        if (tempRoundScore[0].GetScore() < tempRoundScore[1].GetScore())
            return tempRoundScore[1].GetScore();
        else
            return tempRoundScore[0].GetScore();
    }

    /// <summary>
    /// Any round other than 1 or 2 gives null, and callers that index the result then throw a
    /// NullReferenceException.
    /// </summary>
    public SetScore[] GetRoundScore(int _round) {
        switch (_round) {
            case 1:
                return firstRoundScore;
            case 2:
                return secondRoundScore;
        }
        return null;
    }

    public void AddNormalScore(int _score) {
        GetRoundScore(round)[set - 1].AddNormalScore(_score);
    }

    public void AddSkillScore(int _score) {
        GetRoundScore(round)[set - 1].AddSkillScore(_score);
    }

    public void AddCostumeBonusScore(int _score) {
        costumeBonusScore += _score;
    }

    public int GetCostumeBonusScore() {
        return costumeBonusScore;
    }

    public void SetBeforeCostumeBonusScore(int _score) {
        beforeCostumeBonusScore = _score;
    }

    public int GetBeforeCostumeBonusScore() {
        return beforeCostumeBonusScore;
    }
}
