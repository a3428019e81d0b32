/*
 * One place in the stage ranking. Init writes the name and score, starts the dance once per
 * instance and dresses the character. Rivals wear the stage's daily outfit at index rank, and the
 * player wears LepieCostumeSpawner.CostumeValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageRankUI : MonoBehaviour
{
    [SerializeField] private Text lepieName;
    [SerializeField] private Text score;
    [SerializeField] private LepieDanceTest lepieDance;
    [SerializeField] private LepieCostumeSpawner[] lepieCostumeSpawner;
    /// <summary>
    /// Indexes the three-entry outfit arrays, so it must be 0–2. It picks the outfit by this value,
    /// not by which rival tier is shown.
    /// </summary>
    [SerializeField] private int rank;

    private bool isDancing = false;

    public void Init(string _name, string _score, EnemyData _data, bool _isMe)
    {
        lepieName.text = _name;
        score.text = _score;

        // Init runs again on every stage selection; the flag keeps the dance from being restarted
        // each time.
        if(!isDancing)
        {
            lepieDance.SetRepeat(0);

            isDancing = true;
        }

        if (!_isMe)
        {
            // Reading Hat first triggers EnemyData's daily roll or load.
            lepieCostumeSpawner[0].CostumeSpawn(E_Dress.hat, _data.Hat[rank]);
            lepieCostumeSpawner[1].CostumeSpawn(E_Dress.cloth, _data.Cloth[rank]);
            lepieCostumeSpawner[2].CostumeSpawn(E_Dress.shoes, _data.Shoes[rank]);
            lepieCostumeSpawner[3].CostumeSpawn(E_Dress.acc, _data.Acc[rank]);
        }
        else
        {
            lepieCostumeSpawner[0].CostumeSpawn(E_Dress.hat, LepieCostumeSpawner.CostumeValue[0]);
            lepieCostumeSpawner[1].CostumeSpawn(E_Dress.cloth, LepieCostumeSpawner.CostumeValue[1]);
            lepieCostumeSpawner[2].CostumeSpawn(E_Dress.shoes, LepieCostumeSpawner.CostumeValue[2]);
            lepieCostumeSpawner[3].CostumeSpawn(E_Dress.acc, LepieCostumeSpawner.CostumeValue[3]);
        }
    }
}
