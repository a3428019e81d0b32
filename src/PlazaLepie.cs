/*
 * Dresses a display character when the scene starts, then after a random delay of up to 1.5
 * seconds sets its dance to the Inspector value.
 */
using UnityEngine;

public class PlazaLepie : MonoBehaviour
{
    [SerializeField]
    private LepieDanceTest lepieDance;
    [SerializeField]
    private LepieCostumeSpawner[] lepieCostumeSpawners;
    [SerializeField]
    private int danceValue;

    [SerializeField]
    private int[] costumeValue;
    [SerializeField]
    private bool isRandomCostumeValue = true;

    public void Start()
    {
        for (int a = 0; a < lepieCostumeSpawners.Length; a++)
        {
            if (isRandomCostumeValue)
            {
                // The spawner index doubles as the dress slot, and the value is a*250 plus 1 to
                // 30, so slot 2 gets 501 to 530.
                lepieCostumeSpawners[a].CostumeSpawn((E_Dress)a, (a * 250) + Random.Range(1, 31));
            }
            else
            {
                // costumeValue needs at least as many entries as there are spawners.
                lepieCostumeSpawners[a].CostumeSpawn((E_Dress)a, costumeValue[a]);
            }
        }
        Invoke("Dance", Random.Range(0f, 1.5f));
    }

    public void Dance()
    {
        lepieDance.SetRepeat(danceValue);
    }
}
