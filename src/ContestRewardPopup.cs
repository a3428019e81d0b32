/*
 * Shows a stage-clear costume reward at most once per stage. Other code sets the static Reward and
 * Stage before this popup starts. Start hides the popup when that stage's saved flag exists or
 * when no reward is pending. Otherwise Init grants the costume or set, dresses the preview
 * character and writes localized texts, then saves the per-stage flag.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ContestRewardPopup : AnimationPopup
{
    [SerializeField] private LepieDanceTest lepieDance;
    [SerializeField] private LepieCostumeSpawner[] lepieCostumes;
    [SerializeField] private Text tittleText;
    [SerializeField] private Text discriptText;

    /// <summary>
    /// These statics outlive any one popup, so values set before a scene loads are still there when
    /// Start runs.
    /// </summary>
    private static int reward = 0;
    private static int stage;
    public static int Reward { set { reward = value; } }
    public static int Stage { set { stage = value; } }

    private void Start()
    {
        // The flag key embeds the stage, e.g. stage 3 gives "HadReward_Stage3".
        if (ObscuredPrefs.GetBool(string.Format("HadReward_Stage{0}", stage), false))
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            if (reward > 0)
            {
                Init(reward);
                // The statics are cleared only after Init, which still reads stage for its texts
                // and its flag key. Clearing them first would label and flag stage 0 instead.
                reward = 0;
                stage = 0;
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    public void Init(int _costumeValue)
    {
        // Values below 10000 are a single costume. Any value of 10000 or more grants the same
        // fixed four-piece set.
        if (_costumeValue < 10000)
        {
            lepieDance.SetRepeat(0);
            DressBoughtData.SetBoughtDress(_costumeValue, true);
            
            // The range picks the slot: 0–249 hat, 250–499 cloth, 500–749 shoes, 750–999 acc. For
            // example, 512 spawns shoes on lepieCostumes[2]. Values 1000–9999 are marked bought
            // but spawn nothing.
            if (_costumeValue < 250)
                lepieCostumes[0].CostumeSpawn(E_Dress.hat, _costumeValue);
            else if (_costumeValue < 500)
                lepieCostumes[1].CostumeSpawn(E_Dress.cloth, _costumeValue);
            else if (_costumeValue < 750)
                lepieCostumes[2].CostumeSpawn(E_Dress.shoes, _costumeValue);
            else if (_costumeValue < 1000)
                lepieCostumes[3].CostumeSpawn(E_Dress.acc, _costumeValue);

            // The Korean branch uses stageName and name_k, and the other branch uses stageName_e
            // and name_e. Both look up the stage through the static stage.
            if (LanguageContainer.IsNowKorea() == true)
            {
                DressData data = DressDataContainer.SearchDress(_costumeValue);
                tittleText.text = data.name_k;
                discriptText.text = string.Format("<color=#0045FF>{0}</color> 클리어 보상으로 <color=#0045FF>{1}</color>을(를) 얻었습니다!", StageDataContainer.GetStageData(stage).stageName, data.name_k);
            }
            else
            {
                DressData data = DressDataContainer.SearchDress(_costumeValue);
                tittleText.text = data.name_e;
                discriptText.text = string.Format("{0} Stage Clear! get {1}!", StageDataContainer.GetStageData(stage).stageName_e, data.name_e);
            }
        }
        else
        {
            // All four pieces are marked bought, then spawned into the four slots in the same hat,
            // cloth, shoes, acc order as the single-costume branch.
            DressBoughtData.SetBoughtDress(10001, true);
            DressBoughtData.SetBoughtDress(10251, true);
            DressBoughtData.SetBoughtDress(10501, true);
            DressBoughtData.SetBoughtDress(10751, true);

            lepieCostumes[0].CostumeSpawn(E_Dress.hat, 10001);
            lepieCostumes[1].CostumeSpawn(E_Dress.cloth, 10251);
            lepieCostumes[2].CostumeSpawn(E_Dress.shoes, 10501);
            lepieCostumes[3].CostumeSpawn(E_Dress.acc, 10751);

            if (LanguageContainer.IsNowKorea() == true)
            {
                tittleText.text = "왕의 세트";
                discriptText.text = string.Format("<color=#0045FF>{0}</color> 클리어 보상으로 <color=#0045FF>{1}</color>을(를) 얻었습니다!", StageDataContainer.GetStageData(stage).stageName, "왕의 세트");
            }
            else
            {
                tittleText.text = "King's Set";
                discriptText.text = string.Format("{0} Stage Clear! get {1}!", StageDataContainer.GetStageData(stage).stageName_e, "King's Set");
            }
        }


        // Saving the flag and flushing it here makes Start hide the popup on any later visit for
        // this stage.
        ObscuredPrefs.SetBool(string.Format("HadReward_Stage{0}", stage), true);
        ObscuredPrefs.Save();
    }
}
