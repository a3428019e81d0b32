using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Win or lose screen of a contest. A win outside the tutorial pays the stage reward shown on the
/// stage select screen.
/// </summary>
public class DanceBattleResult : MonoBehaviour
{
    [SerializeField]
    private Text stageNameText;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text rankText;
    [SerializeField]
    private Text[] roundScoreTexts;
    [SerializeField]
    private Text bonusScoreText;

    [Header("Reward")]
    [SerializeField]
    private Text pearText;
    [SerializeField]
    private Text ticketText;

    private LanguageTransText stageNameTransText;
    private LanguageTransText rankTransText;

    public void Init(int _score, int _stage, int _rank, bool _isTutorial)
    {
        EnemyData _data = StageDataContainer.GetStageData(_stage);
        DanceContestScore _contestScore = _isTutorial ? TutorialDanceBattle.danceContestScore : DanceBattle.DanceContestControl.danceContestScore;

        stageNameTransText = new LanguageTransText(stageNameText, _data.stageName, _data.stageName_e);
        rankTransText = new LanguageTransText(rankText, _rank + "위", "RANK " + _rank);
        scoreText.text = _score.ToString();
        roundScoreTexts[0].text = _contestScore.GetScore_Round(1).ToString();
        roundScoreTexts[1].text = _contestScore.GetScore_Round(2).ToString();
        bonusScoreText.text = "+" + _contestScore.GetCostumeBonusScore();

        // Ranks 1 to 3 win. The ticket count matches StageChoiceControl: 1 with a costume reward,
        // else 2.
        if (_rank > 3 || _isTutorial)
            return;

        int _ticket = _data.reward_gold > 0 ? 1 : 2;
        pearText.text = _data.reward_bronze.ToString();
        ticketText.text = _ticket.ToString();
        MoneyData.Addpear(_data.reward_bronze);
        TicketData.Instance.AddTicket(_ticket, true);

        // The costume is granted by ContestRewardPopup in "Main", once per stage.
        if (_rank == 1 && _data.reward_gold > 0)
        {
            ContestRewardPopup.Reward = _data.reward_gold;
            ContestRewardPopup.Stage = _stage;
        }

        RatePopup.clearedStage = _stage;
    }

    public void ToHome()
    {
        SceneMove.SceneChange_s("Main");
    }
}
