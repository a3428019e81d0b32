/*
 * Drives the stage-select screen. Start subscribes to the scroll's events, builds one element per
 * stage and scrolls to the current stage. Each index change calls SetStageDescript, which
 * refreshes the labels, locked overlay, icon, bonus, rewards and ranking. It also pushes the stage
 * data to DanceContestControl. Scrolling disables the start button until the scroll ends, and
 * StartGame hands the chosen stage to the battle scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageChoiceControl : MonoBehaviour
{
    [SerializeField] [Header("Scroll")] private UI_FadeScroll fadeScroll;
    [SerializeField] private Transform content;
    [SerializeField] private GameObject enemyElementOrigin;
    [SerializeField] private Button gameStartButton;
    [SerializeField] private Text stageText;

    [SerializeField] [Header("Stage Index")] private Text[] pearText;
    [SerializeField] private Text[] ticketText;
    [SerializeField] private Text nameText;
    private LanguageTransText nameTransText;
    [SerializeField] private Image noneStartImage;

    [SerializeField] private StageChoiceIndex stageChoiceIndex;
    [SerializeField] private GameObject bonusRewardUI;

    [SerializeField] [Header("Stage Icon")] private Image stageIcon;
    [SerializeField] private Sprite[] stageIconSprites;


    [SerializeField] [Header("Stage Ranking")] private StageRankUI[] stageRankUIs;

    private int choiceStage = 1;

    void Start()
    {
        // Subscribed before positioning and removed in OnDestroy, so the handlers never outlive
        // this object.
        fadeScroll.ResizeEvent += SetStageDescript;
        fadeScroll.StartScrollResizeEvent += SetCanNotStartGame;
        fadeScroll.EndScrollResizeEvent += SetCanStartGame;

        SpawnScrollElement();

        // Fills the description for the first element before any scrolling happens.
        SetStageDescript(0);
        // Nudges the scrollbar until NowIndex (0-based) reaches the current stage minus one, e.g.
        // current stage 4 stops at index 3. It relies on NowIndex updating as soon as the value
        // changes.
        while (fadeScroll.NowIndex < StageDataContainer.GetNowStage() - 1)
        {
            fadeScroll.Scroll.horizontalScrollbar.value += 0.0005f;
        }

        fadeScroll.SetPermernentValue();
    }

    public void SpawnScrollElement()
    {
        int max = StageDataContainer.GetMaxStage();

        for (int i = 0; i < max; ++i)
        {
            // Elements are appended in stage order, so scroll index i always holds stage i+1.
            fadeScroll.ScrollElement.Add(Instantiate(enemyElementOrigin, content));
            fadeScroll.ScrollElement[fadeScroll.ScrollElement.Count - 1].GetComponent<EnemyChoiceData>().Data = StageDataContainer.GetStageData(i + 1);
            // i selects the background prefab, so backgroundPrefebs needs at least GetMaxStage
            // entries.
            fadeScroll.ScrollElement[fadeScroll.ScrollElement.Count - 1].GetComponent<StageChoiceElement>().SetBackground(i, i % 5);
        }
    }

    public void SetCanStartGame()
    {
        gameStartButton.interactable = true;
    }

    public void SetCanNotStartGame()
    {
        gameStartButton.interactable = false;
    }

    public void SetStageDescript(int _stage)
    {
        // choiceStage is 1-based, matching stage numbers.
        choiceStage = _stage + 1;

        // Stages past the current one get the locked overlay. With current stage 3, index 3 (stage
        // 4) is locked. Only the overlay changes; the start button follows the scroll events.
        if (choiceStage > StageDataContainer.GetNowStage())
        {
            noneStartImage.gameObject.SetActive(true);
        }
        else
        {
            noneStartImage.gameObject.SetActive(false);
        }

        stageText.text = "STAGE " + (_stage + 1);

        // The data comes from the scroll's current element, not from _stage.
        EnemyData stageData = fadeScroll.GetScrollElement<EnemyChoiceData>().Data;
        // The battle receives the selection as soon as it is shown, before StartGame.
        DanceBattle.DanceContestControl.StageData = stageData;

        nameTransText = new LanguageTransText(nameText, stageData.stageName, stageData.stageName_e);

        // Indexed by NowIndex, so stageIconSprites needs one sprite per stage.
        stageIcon.sprite = stageIconSprites[fadeScroll.NowIndex];
        stageChoiceIndex.SetIndex(stageData);

        SetRewardUIs(stageData);
        SetStageRank(stageData);
    }

    public void SetRewardUIs(EnemyData _enemyData)
    {
        // A gold reward shows "1" and the bonus UI; otherwise "2" is shown and the bonus UI is
        // hidden.
        if (_enemyData.reward_gold > 0)
        {
            ticketText[0].text = "1";
            bonusRewardUI.SetActive(true);
        }
        else
        {
            ticketText[0].text = "2";
            bonusRewardUI.SetActive(false);
        }

        for (int i = 0; i < pearText.Length; ++i)
        {
            pearText[i].text = _enemyData.reward_bronze.ToString();
        }
    }

    public void SetStageRank(EnemyData _enemyData)
    {
        // A rival keeps its place only when its score is strictly greater than the player's best.
        // The player takes the first free slot, and the rivals below shift down. With gold 900,
        // silver 700, bronze 500 and a score of 800, the order is gold, player, silver. At 1000,
        // the player leads and bronze drops out. At 400, all three slots are taken and the player
        // is not shown.
        int myScore = StageDataContainer.GetMyMaxScore(_enemyData.stageNum);
        bool[] isTaken = new bool[3];
        int myIndex = -1;

        //Score, Lepie, Top3.
        if (_enemyData.score_gold > myScore)
        {
            isTaken[0] = true;

            // NowLanguage 0 selects the Korean names; any other value selects the _e names.
            if (LanguageContainer.NowLanguage == 0)
                stageRankUIs[0].Init(_enemyData.name_gold, _enemyData.score_gold.ToString(), _enemyData, false);
            else
                stageRankUIs[0].Init(_enemyData.name_gold_e, _enemyData.score_gold.ToString(), _enemyData, false);
        }

        if (_enemyData.score_silver > myScore)
        {
            isTaken[1] = true;

            if (LanguageContainer.NowLanguage == 0)
                stageRankUIs[1].Init(_enemyData.name_silver, _enemyData.score_silver.ToString(), _enemyData, false);
            else
                stageRankUIs[1].Init(_enemyData.name_silver_e, _enemyData.score_silver.ToString(), _enemyData, false);
        }

        if (_enemyData.score_bronze > myScore)
        {
            isTaken[2] = true;

            if (LanguageContainer.NowLanguage == 0)
                stageRankUIs[2].Init(_enemyData.name_bronze, _enemyData.score_bronze.ToString(), _enemyData, false);
            else
                stageRankUIs[2].Init(_enemyData.name_bronze_e, _enemyData.score_bronze.ToString(), _enemyData, false);
        }

        // Finds the first slot no rival kept; ties count in the player's favour, since equal
        // scores don't take a slot.
        for (int i = 0; i < isTaken.Length; ++i)
        {
            if (!isTaken[i])
            {
                myIndex = i;
                isTaken[i] = true;

                if (LanguageContainer.NowLanguage == 0)
                {
                    stageRankUIs[i].Init("레피", myScore.ToString(), _enemyData, true);
                }
                else
                {
                    stageRankUIs[i].Init("Lepie", myScore.ToString(), _enemyData, true);
                }

                break;
            }
        }

        // The player leads, so gold and silver move down one place and bronze is not shown.
        if (myIndex == 0)
        {
            if (LanguageContainer.NowLanguage == 0)
            {
                stageRankUIs[1].Init(_enemyData.name_gold, _enemyData.score_gold.ToString(), _enemyData, false);
                stageRankUIs[2].Init(_enemyData.name_silver, _enemyData.score_silver.ToString(), _enemyData, false);
            }
            else
            {
                stageRankUIs[1].Init(_enemyData.name_gold_e, _enemyData.score_gold.ToString(), _enemyData, false);
                stageRankUIs[2].Init(_enemyData.name_silver_e, _enemyData.score_silver.ToString(), _enemyData, false);
            }
        }

        // The player sits second, so silver moves to third.
        if (myIndex == 1)
        {
            if (LanguageContainer.NowLanguage == 0)
            {
                stageRankUIs[2].Init(_enemyData.name_silver, _enemyData.score_silver.ToString(), _enemyData, false);
            }
            else
            {
                stageRankUIs[2].Init(_enemyData.name_silver_e, _enemyData.score_silver.ToString(), _enemyData, false);
            }
        }

    }

    public void StartGame()
    {
        // choiceStage is already 1-based, as DanceContestControl expects it here.
        DanceBattle.DanceContestControl.Stage = choiceStage;
        SceneMove.SceneChange_s("DanceBattle");
    }

    private void OnDestroy()
    {
        fadeScroll.ResizeEvent -= SetStageDescript;
        fadeScroll.StartScrollResizeEvent -= SetCanNotStartGame;
        fadeScroll.EndScrollResizeEvent -= SetCanStartGame;
    }
}
