/// <summary>
/// A serializable dress item record holding a number, English and Korean names and a cost; GetName
/// returns the name for the current language and defaults to Korean.
/// </summary>
[System.Serializable]
public class DressData
{
    public int num;
    public string name_e;
    public string name_k;
    public int cost;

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
