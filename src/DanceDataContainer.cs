/*
 * Merges dance definitions from one or more scene instances into one static table and answers
 * lookups on it. Each instance's Awake parses its json text and unions it into danceData, skipping
 * instances whose num was already loaded, so Awake must run before any SearchDance or GetStarDance
 * call. GetStarDance builds each tier's list of dance numbers lazily on first request and keeps it
 * for the rest of the process.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DanceDataContainer : MonoBehaviour
{
    /// <summary>
    /// Expected in the form {"Items":[...]} so it parses into JsonObjectWrap&lt;DanceData&gt;.
    /// </summary>
    [SerializeField]
    [TextArea]
    string json;
    /// <summary>
    /// Identifies this data chunk; a later instance with the same value is ignored in Awake.
    /// </summary>
    [SerializeField]
    int num;
    public static JsonObjectWrap<DanceData> danceData = new JsonObjectWrap<DanceData>();
    static List<int> star_1_Dances = new List<int>();
    static List<int> star_2_Dances = new List<int>();
    static List<int> star_3_Dances = new List<int>();
    static List<int> star_4_Dances = new List<int>();
    static List<int> star_5_Dances = new List<int>();

    /// <summary>
    /// The num values already merged; being static, it outlives scene loads and stops the same
    /// chunk from loading twice.
    /// </summary>
    static List<int> hadData = new List<int>();
    public static List<int> GetStarDance(int _star)
    {
        switch (_star)
        {
            case 1:
                // A tier list is filled only while it is empty, so a tier with no matching dances
                // is rescanned on every call, and dances merged after the first fill are not
                // added.
                if (star_1_Dances.Count == 0)
                {
                    for (int i = 0; i < danceData.Items.Length; i++)
                    {
                        if (danceData.Items[i].star == _star)
                        {
                            star_1_Dances.Add(danceData.Items[i].num);
                        }
                    }
                }
                return star_1_Dances;
            case 2:
                if (star_2_Dances.Count == 0)
                {
                    for (int i = 0; i < danceData.Items.Length; i++)
                    {
                        if (danceData.Items[i].star == _star)
                        {
                            star_2_Dances.Add(danceData.Items[i].num);
                        }
                    }
                }
                return star_2_Dances;
            case 3:
                if (star_3_Dances.Count == 0)
                {
                    for (int i = 0; i < danceData.Items.Length; i++)
                    {
                        if (danceData.Items[i].star == _star)
                        {
                            star_3_Dances.Add(danceData.Items[i].num);
                        }
                    }
                }
                return star_3_Dances;
            case 4:
                if (star_4_Dances.Count == 0)
                {
                    for (int i = 0; i < danceData.Items.Length; i++)
                    {
                        if (danceData.Items[i].star == _star)
                        {
                            star_4_Dances.Add(danceData.Items[i].num);
                        }
                    }
                }
                return star_4_Dances;
            case 5:
                if (star_5_Dances.Count == 0)
                {
                    for (int i = 0; i < danceData.Items.Length; i++)
                    {
                        if (danceData.Items[i].star == _star)
                        {
                            star_5_Dances.Add(danceData.Items[i].num);
                        }
                    }
                }
                return star_5_Dances;
            default:
                break;
        }
        // Star values outside 1–5 return null, and callers that read Count would throw on it.
        return null;
    }
    private void Awake()
    {
        for (int i = 0; i < hadData.Count; i++)
        {
            if(hadData[i] == num)
            {
                return;
            }
        }
        hadData.Add(num);

        JsonObjectWrap<DanceData> _addData = JsonUtility.FromJson<JsonObjectWrap<DanceData>>(json);
        // DanceData doesn't override Equals, so Union compares by reference and keeps every parsed
        // entry, including ones from different chunks that repeat a num.
        danceData.Items = danceData.Items.Select(o => o).Union(_addData.Items.Select(t => t)).ToArray();
    }

    public static DanceData SearchDance(int _num)
    {
        // Numbers under 200 are searched from the front and all others from the back; each search
        // returns its first match, so when num is repeated the direction decides which entry wins.
        if (_num < 200)
        {
            for (int i = 0; i < danceData.Items.Length; i++)
            {
                if (danceData.Items[i].num == _num)
                {
                    return danceData.Items[i];
                }
            }
        }
        else if (_num >= 200)
        {
            for (int i = danceData.Items.Length - 1; i >= 0; i--)
            {
                if (danceData.Items[i].num == _num)
                {
                    return danceData.Items[i];
                }
            }
        }
        return null;
    }
}
