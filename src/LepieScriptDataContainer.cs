/*
 * Loads a JSON list of paired script strings once per run into a static wrapper and hands out a
 * random entry.
 */
using UnityEngine;

[System.Serializable]
public class LepieScriptData
{
    public string script_e;
    public string script_k;
}

public class LepieScriptDataContainer : MonoBehaviour
{
    [SerializeField, TextArea] private string json;

    static public JsonObjectWrap<LepieScriptData> scriptData = new JsonObjectWrap<LepieScriptData>();

    /// <summary>
    /// Static, so only the first container's Start parses, and later ones keep the existing
    /// entries.
    /// </summary>
    private static bool hadData = false;

    public void Start()
    {
        if (hadData)
            return;

        JsonObjectWrap<LepieScriptData> loadScripts = JsonUtility.FromJson<JsonObjectWrap<LepieScriptData>>(json);
        scriptData.Items = loadScripts.Items;
        hadData = true;
    }

    public static LepieScriptData GetRandomScript()
    {
        // Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1 can
        // come up. Items must be non-empty and set by Start first.
        return scriptData.Items[Random.Range(0, scriptData.Items.Length)];
    }
}
