/*
 * A serializable record for one dance, as parsed from JSON by JsonUtility, plus a generic wrapper
 * whose Items array gives the parser an object at the top level.
 */
using UnityEngine;

[System.Serializable]
public class DanceData
{
    public int num;
    public string name_e;
    public string name_k;
    public int score;
    public int star;
    public int score_Normal;
    public int score_Curve;
    public int score_Drag;
    public int score_Long;

    /// <summary>
    /// Any language other than English falls back to the Korean name.
    /// </summary>
    public string GetName()
    {
        switch (LanguageContainer.NowLanguage)
        {
            case E_Language.Korea:
                return name_k;
            case E_Language.English:
                return name_e;
        }
        return name_k;
    }
}
public class JsonObjectWrap<T>
{
    public T[] Items = new T[0];
}
