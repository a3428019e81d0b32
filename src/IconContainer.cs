/*
 * Keeps one sprite atlas per icon kind in static slots, so any code can fetch icons without
 * holding a reference to a container. Each container picks its kind in the Inspector; its Awake
 * fills the matching slot if that slot is empty, and its OnDestroy empties it. The static getters
 * build sprite names from a number, pad it with zeros and look the name up in that slot's atlas.
 * While a slot is empty they log an error and return null, so a container's Awake must run before
 * any getter is called.
 */
using UnityEngine;
using UnityEngine.U2D;

public class IconContainer : MonoBehaviour
{
    private static SpriteAtlas staticDanceIconAtlas;
    private static SpriteAtlas staticDressIconAtlas;
    private static SpriteAtlas staticSkillIconAtlas;

    [SerializeField]
    private SpriteAtlas iconAtlas;
    [SerializeField]
    private E_IconType e_IconType;

    private void Awake()
    {
        switch (e_IconType)
        {
            case E_IconType.DanceIcon:
                // The first container of a kind to wake keeps the slot, and later ones of the same
                // kind leave it alone.
                if (staticDanceIconAtlas == null)
                {
                    staticDanceIconAtlas = iconAtlas;
                }
                break;
            case E_IconType.DressIcon:
                if (staticDressIconAtlas == null)
                {
                    staticDressIconAtlas = iconAtlas;
                }
                break;
            case E_IconType.SkillIcon:
                if (staticSkillIconAtlas == null)
                {
                    staticSkillIconAtlas = iconAtlas;
                }
                break;
            default:
                break;
        }
    }

    private void OnDestroy()
    {
        switch (e_IconType)
        {
            case E_IconType.DanceIcon:
                // Clears the slot for this kind whichever instance filled it, so the getters log
                // errors until another container of this kind wakes.
                staticDanceIconAtlas = null;
                break;
            case E_IconType.DressIcon:
                staticDressIconAtlas = null;
                break;
            case E_IconType.SkillIcon:
                staticSkillIconAtlas = null;
                break;
            default:
                break;
        }
    }

    public static Sprite GetDanceIcon(int _num)
    {
        if (staticDanceIconAtlas == null)
        {
            Debug.LogError("Static Icon Atlas is Null");
            return null;
        }
        else
        {
            // Pads to three digits: 7 gives "icon_ani_007", 42 gives "icon_ani_042" and 123 gives
            // "icon_ani_123".
            if (_num < 10)
            {
                return staticDanceIconAtlas.GetSprite("icon_ani_00" + _num);
            }
            else if (_num < 100)
            {
                return staticDanceIconAtlas.GetSprite("icon_ani_0" + _num);
            }
            return staticDanceIconAtlas.GetSprite("icon_ani_" + _num);
        }
    }

    public static Sprite GetDressIcon(E_Dress e_Dress, int _num)
    {
        if (staticDressIconAtlas == null)
        {
            Debug.LogError("Static Icon Atlas is Null");
            return null;
        }
        else
        {
            // Uses the same three-digit padding, with the dress enum's member name between "icon_"
            // and the number, so 5 gives "icon_<name>_005".
            if (_num < 10)
            {
                return staticDressIconAtlas.GetSprite("icon_" + e_Dress.ToString() + "_00" + _num);
            }
            else if (_num < 100)
            {
                return staticDressIconAtlas.GetSprite("icon_" + e_Dress.ToString() + "_0" + _num);
            }
            return staticDressIconAtlas.GetSprite("icon_" + e_Dress.ToString() + "_" + _num);
        }
    }

    public static Sprite GetSkillIcon(int _num)
    {
        if (staticSkillIconAtlas == null)
        {
            Debug.LogError("Static Icon Atlas is Null");
            return null;
        }
        else
        {
            // Skill icons use only two digits: 7 gives "icon_buff_07" and 12 gives "icon_buff_12".
            if (_num < 10)
            {
                return staticSkillIconAtlas.GetSprite("icon_buff_0" + _num);
            }
            else
            {
                return staticSkillIconAtlas.GetSprite("icon_buff_" + _num);
            }
        }
    }

    public static Sprite GetIcon(E_IconType _e_IconType, string _name)
    {
        // Looks up an exact sprite name with no padding; skill icons are not handled here and fall
        // to the default, which returns null without logging.
        switch (_e_IconType)
        {
            case E_IconType.DanceIcon:
                if (staticDanceIconAtlas == null)
                {
                    Debug.LogError("Static [Dance] Icon Atlas is Null");
                    return null;
                }
                else
                {
                    return staticDanceIconAtlas.GetSprite(_name);
                }
            case E_IconType.DressIcon:
                if (staticDressIconAtlas == null)
                {
                    Debug.LogError("Static [Dress] Icon Atlas is Null");
                    return null;
                }
                else
                {
                    return staticDressIconAtlas.GetSprite(_name);
                }
            default:
                return null;
        }
    }
}
