/*
 * Spawns the costume prefab for one body part under this transform and keeps each part's chosen
 * value in a static array persisted to PlayerPrefs. Awake loads the saved values once per run.
 * Start then either spawns a random item from the part's band or calls Init to respawn the saved
 * one. CostumeSpawn matches the value's digits against the end of each prefab name, and Spawn
 * replaces the children after telling lepieDance to drop that part's Animation. SetHomeCostume
 * spawns, records and saves in a single call.
 */
using System;
using System.Text;
using UnityEngine;

public class LepieCostumeSpawner : MonoBehaviour
{
    [SerializeField] private E_LepieParts e_lepieParts;
    [SerializeField] private GameObject[] prefabs;
    [SerializeField] private LepieDanceTest lepieDance;
    [SerializeField] private bool isRandom;
    [SerializeField] private bool isMe = true;

    /// <summary>
    /// Static, so only the first spawner's Awake reads PlayerPrefs, and later instances reuse the
    /// loaded array.
    /// </summary>
    private static bool isLoaded = false;

    /// <summary>
    /// Indexed by (int)e_lepieParts - 1. Each default, 250 * index, is the start of that part's
    /// band, and Init treats a value equal to it as nothing worn.
    /// </summary>
    private static int[] costumeValue = new[] { 0, 250, 500, 750 };
    public static int[] CostumeValue => costumeValue;


    public void Awake()
    {
        if (isLoaded)
            return;
        LoadCostume();
    }

    public void Start()
    {
        if (isRandom)
        {
            // With e_lepieParts at 2, this passes E_Dress value 1 and a number from 250 to 289,
            // because integer Random.Range never returns its upper bound 40.
            CostumeSpawn((E_Dress)((int)e_lepieParts - 1), (250 * ((int)e_lepieParts - 1)) + UnityEngine.Random.Range(0, 40));
        }
        else
        {
            Init();
        }
    }
    public void Init()
    {
        if (!isMe)
            return;
        // A stored value equal to the band start (0, 250, 500 or 750) means nothing is saved for
        // this part, so nothing spawns.
        if (costumeValue[(int)e_lepieParts - 1] - (250 * ((int)e_lepieParts - 1)) == 0)
            return;
        if (isRandom)
            return;

        CostumeSpawn((E_Dress)((int)e_lepieParts - 1), costumeValue[(int)e_lepieParts - 1]);
    }

    public void SaveCostume()
    {
        for (int i = 0; i < costumeValue.Length; i++)
        {
            // Keys are the names of E_LepieParts values 1 to 4, which matches the index shift used
            // for costumeValue.
            PlayerPrefs.SetInt(((E_LepieParts)(i + 1)).ToString(), costumeValue[i]);
        }
        PlayerPrefs.Save();
    }

    public void LoadCostume()
    {
        for (int i = 0; i < costumeValue.Length; i++)
        {
            // A missing key defaults to the band start 250 * i, which Init reads as empty.
            costumeValue[i] = PlayerPrefs.GetInt(((E_LepieParts)(i + 1)).ToString(), 250 * (i));
        }
        isLoaded = true;
    }

    public void SetHomeCostume(E_Dress _e_dress, int _value)
    {
        CostumeSpawn(_e_dress, _value);
        // The slot comes from this spawner's e_lepieParts, not from _e_dress.
        costumeValue[(int)e_lepieParts - 1] = _value;
        SaveCostume();
    }

    private void Spawn(int _value)
    {
        // Destroy is deferred, so the children keep their indexes while the loop runs.
        int childCount = transform.GetChildCount();
        // The part's Animation reference is cleared before the old model is destroyed.
        lepieDance.RemoveAnimator(e_lepieParts);
        for (int i = 0; i < childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        // _value here is an index into prefabs, not an item number.
        Instantiate(prefabs[_value], transform);
    }

    public void CostumeSpawn(E_Dress _e_dress, int _value)
    {
        // When _value equals what GetDressValueToType returns for the category, the part is
        // emptied: its children are destroyed and its Animation is removed, and nothing spawns.
        if (_value - Home.DressChoiceButton.GetDressValueToType(_e_dress) == 0)
        {
            int childCount = transform.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
            lepieDance.RemoveAnimator(e_lepieParts);
            return;
        }

        // Pads the value to at least three digits, so 7 becomes "007" and 42 becomes "042".
        StringBuilder num = new StringBuilder(_value.ToString());


        if (_value < 10)
        {
            num.Insert(0, "00");
        }
        else if (_value < 100)
        {
            num.Insert(0, "0");
        }

        // Values below 1000 are compared with the last three characters of each prefab name,
        // scanning forward. Values from 1000 to 9999 use the last four characters and larger
        // values the last five, both scanning backward, so the last match in the array wins there.
        // If nothing matches, the current children stay.
        if (_value < 1000)
        {
            for (int i = 0; i < prefabs.Length; i++)
            {
                if (prefabs[i].name.Substring(prefabs[i].name.Length - 3, 3).Contains(num.ToString()))
                {
                    Spawn(i);
                    return;
                }
            }
        }
        else if (_value < 10000)
        {
            for (int i = prefabs.Length - 1; i >= 0; i--)
            {
                if (prefabs[i].name.Substring(prefabs[i].name.Length - 4, 4).Contains(num.ToString()))
                {
                    Spawn(i);
                    return;
                }
            }
        }
        else
        {
            for (int i = prefabs.Length - 1; i >= 0; i--)
            {
                if (prefabs[i].name.Substring(prefabs[i].name.Length - 5, 5).Contains(num.ToString()))
                {
                    Spawn(i);
                    return;
                }
            }
        }
    }
}
