/*
 * Parses an inspector JSON list of dress items into one of four static slots, chosen by e_Dress,
 * so each category needs its own container to fill its slot on Awake. GetData returns a slot by
 * category. SearchDress picks a slot from the item number's range and scans it for a matching num.
 * Both read the static slots, which stay null until the matching Awake has run.
 */
using UnityEngine;

public class DressDataContainer : MonoBehaviour
{
    [SerializeField] E_Dress e_Dress;
    /// <summary>
    /// Parsed with JsonUtility into a JsonObjectWrap whose Items array holds DressData entries.
    /// </summary>
    [SerializeField, TextArea] public string json;

    /// <summary>
    /// Static and shared by every container, so a later container with the same e_Dress replaces
    /// the slot.
    /// </summary>
    public static JsonObjectWrap<DressData> hatData;
    public static JsonObjectWrap<DressData> clothData;
    public static JsonObjectWrap<DressData> shoesData;
    public static JsonObjectWrap<DressData> accData;

    public static JsonObjectWrap<DressData> GetData(E_Dress _dress)
    {
        switch(_dress)
        {
            case E_Dress.hat:
                return hatData;
            case E_Dress.cloth:
                return clothData;
            case E_Dress.shoes:
                return shoesData;
            case E_Dress.acc:
                return accData;
        }
        // Any E_Dress value outside the four listed cases yields null.
        return null;
    }

    void Awake()
    {
        switch (e_Dress)
        {
            case E_Dress.hat:
                hatData = JsonUtility.FromJson<JsonObjectWrap<DressData>>(json);
                break;
            case E_Dress.cloth:
                clothData = JsonUtility.FromJson<JsonObjectWrap<DressData>>(json);
                break;
            case E_Dress.shoes:
                shoesData = JsonUtility.FromJson<JsonObjectWrap<DressData>>(json);
                break;
            case E_Dress.acc:
                accData = JsonUtility.FromJson<JsonObjectWrap<DressData>>(json);
                break;
        }
    }

    public static DressData SearchDress(int _num)
    {
        // This starting value also stands for numbers at or above 11000, which fall in no band.
        JsonObjectWrap<DressData> dressContainer = hatData;
        // Numbers map to 250-wide bands in the order hat, cloth, shoes, acc, and the bands repeat
        // for 1000 to 1999 and for 10000 to 10999. Numbers from 2000 to 9999 land in the hat
        // branch of the 10250 test. For example, 1620 is not below 1500 but is below 1750, so
        // shoesData is searched.
        if(_num < 250)
        {
            dressContainer = hatData;
        }
        else if (_num < 500)
        {
            dressContainer = clothData;
        }
        else if (_num < 750)
        {
            dressContainer = shoesData;
        }
        else if (_num < 1000)
        {
            dressContainer = accData;
        }
        else if (_num < 1250)
        {
            dressContainer = hatData;
        }
        else if (_num < 1500)
        {
            dressContainer = clothData;
        }
        else if (_num < 1750)
        {
            dressContainer = shoesData;
        }
        else if (_num < 2000)
        {
            dressContainer = accData;
        }
        else if (_num < 10250)
        {
            dressContainer = hatData;
        }
        else if (_num < 10500)
        {
            dressContainer = clothData;
        }
        else if (_num < 10750)
        {
            dressContainer = shoesData;
        }
        else if (_num < 11000)
        {
            dressContainer = accData;
        }
        // A linear scan returns the first entry whose num equals _num, or null if none does.
        for (int i = 0; i < dressContainer.Items.Length; i++)
        {
            if(dressContainer.Items[i].num == _num)
            {
                return dressContainer.Items[i];
            }
        }
        return null;
    }
}
