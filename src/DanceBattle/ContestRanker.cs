/*
 * Lays out a three-place podium of rival dancers around the player's character and sets their
 * looping dances. Set compares the stage's gold, silver and bronze scores against the player's
 * best score for that stage. It dresses and names each medal slot a rival still holds, gives the
 * first unheld slot to the player and shifts the remaining rivals down one place. MeWin and MeLose
 * then start the player's and the rivals' result dances.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DanceBattle
{
    public class ContestRanker : MonoBehaviour
    {
        /// <summary>
        /// One dancer per podium place, index 0 for gold through 2 for bronze; Set hides the one
        /// whose place the player takes.
        /// </summary>
        [SerializeField]
        LepieDanceTest[] lepies;
        /// <summary>
        /// Each medal array holds four spawners in hat, cloth, shoes, accessory order, matching the
        /// CostumeSpawn calls in Set.
        /// </summary>
        [SerializeField]
        LepieCostumeSpawner[] gold;
        [SerializeField]
        LepieCostumeSpawner[] silver;
        [SerializeField]
        LepieCostumeSpawner[] bronze;
        [SerializeField]
        Text[] names;
        [SerializeField]
        LepieDanceTest me;

        public LepieDanceTest Me { get { return me; } }

        /// <summary>
        /// _rank is 1-based: rivals placed above the player (i + 1 &lt; _rank) loop dance 3003 and
        /// the rest loop 3002. For _rank 3, lepies[0] and lepies[1] get 3003 and lepies[2] gets
        /// 3002.
        /// </summary>
        public void MeWin(int _rank)
        {
            me.ChangeDance(3001, 3);
            me.SetRepeat(3001);

            for (int i = 0; i < lepies.Length; i++)
            {
                if (_rank > i + 1)
                    lepies[i].SetRepeat(3003);
                else
                    lepies[i].SetRepeat(3002);
            }
        }
        
        public void MeLose()
        {
            me.ChangeDance(3002, 3);
            me.SetRepeat(3002);
            LepieDance(3003);

        }

        public void LepieDance(int _danceValue)
        {
            for (int i = 0; i < lepies.Length; i++)
            {
                lepies[i].SetRepeat(_danceValue);
            }
        }

        public void SetName(EnemyData _enemyData)
        {
            Set(_enemyData);
        }

        public void Set(EnemyData _enemyData)
        {
            //변경여부 확인
            int _myScore = StageDataContainer.GetMyMaxScore(_enemyData.stageNum);
            // One flag per medal slot, set when a rival keeps that slot; the first unset flag
            // becomes the player's place.
            bool[] _isChanged = {false,false,false}; 
            int _meRank = -1;

            // Strictly greater, so a rival who only ties the player's best score gives up the
            // slot.
            if (_enemyData.score_gold > _myScore)
            {
                _isChanged[0] = true;
                gold[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[0]);
                gold[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[0]);
                gold[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[0]);
                gold[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[0]);
                if(LanguageContainer.NowLanguage == E_Language.Korea)
                    names[0].text = _enemyData.name_gold;
                else
                    names[0].text = _enemyData.name_gold_e;
            }
            if (_enemyData.score_silver > _myScore)
            {
                _isChanged[1] = true;
                silver[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[1]);
                silver[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[1]);
                silver[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[1]);
                silver[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[1]);
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                    names[1].text = _enemyData.name_silver;
                else
                    names[1].text = _enemyData.name_silver_e;
            }
            if (_enemyData.score_bronze > _myScore)
            {
                _isChanged[2] = true;
                bronze[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[2]);
                bronze[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[2]);
                bronze[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[2]);
                bronze[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[2]);
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                    names[2].text = _enemyData.name_bronze;
                else
                    names[2].text = _enemyData.name_bronze_e;
            }

            // _meRank is 0-based here. When every rival beats the player, no flag is free, _meRank
            // stays -1, and no dancer is hidden or shifted.
            for (int i = 0; i < _isChanged.Length; i++)
            {
                if (!_isChanged[i])
                {
                    _meRank = i;
                    _isChanged[i] = true;
                    lepies[i].gameObject.SetActive(false);
                    if (LanguageContainer.NowLanguage == E_Language.Korea)
                        names[i].text = "레피";
                    else
                        names[i].text = "Lepie";
                    break;
                }
            }

            // Player took gold: the gold rival's costume and name move to silver and the silver
            // rival's to bronze, and the bronze rival drops off. Example: a best score of 1000
            // against 900, 800, 700 leaves every flag false, so _meRank is 0.
            if (_meRank == 0)
            {
                silver[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[0]);
                silver[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[0]);
                silver[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[0]);
                silver[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[0]);
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                    names[1].text = _enemyData.name_gold;
                else
                    names[1].text = _enemyData.name_gold_e;

                bronze[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[1]);
                bronze[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[1]);
                bronze[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[1]);
                bronze[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[1]);
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                    names[2].text = _enemyData.name_silver;
                else
                    names[2].text = _enemyData.name_silver_e;
            }
            // Player took silver: gold stays and the silver rival moves to bronze. Example: a best
            // score of 500 against 900, 400, 300 changes only gold, so _meRank is 1 and bronze
            // shows silver's outfit and name.
            if (_meRank == 1)
            {
                bronze[0].CostumeSpawn(E_Dress.hat, _enemyData.Hat[1]);
                bronze[1].CostumeSpawn(E_Dress.cloth, _enemyData.Cloth[1]);
                bronze[2].CostumeSpawn(E_Dress.shoes, _enemyData.Shoes[1]);
                bronze[3].CostumeSpawn(E_Dress.acc, _enemyData.Acc[1]);
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                    names[2].text = _enemyData.name_silver;
                else
                    names[2].text = _enemyData.name_silver_e;
            }

        }
    }
}
