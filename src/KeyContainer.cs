/*
 * Declares the shared game enums for sounds, note kinds and states, language, level parts, stars,
 * currency, passive skills, quests, roulette, in-app items and character parts. All but two number
 * their members from zero in declaration order.
 */
using UnityEngine;

public enum E_SoundType
{
    ButtonTouch,
    NoteTouch,
    NoteMiss,
    Paper_1,
    Paper_2,
    NodeAdd,
    LevelUp,
    Roulette,
    Win,
    Lose,
    Intro_Logo,
    Walk,
    Card_Open,
    Card_Suffle,
    All_Perfect
}
        public enum E_NoteType
        {
            Touch,
            Touch_Front,
            Drag_1,
            Drag_2,
            DoubleTap,
            Long
        }

/// <summary>
/// Normal takes 0 here, so Perfect is 3, while in E_RhythmGameJudgement Perfect is 0; the two enums
/// do not line up under an int cast.
/// </summary>
public enum E_NoteState
{
    Normal,
    Miss,
    Good,
    Perfect
}


public enum E_Language
{
    Korea,
    English
}

public enum E_LevelPart
{
    /// <summary>
    /// Numbered from 1, so default(E_LevelPart), which is 0, names no part.
    /// </summary>
    Part_1 = 1,
    Part_2 = 2,
    Part_3 = 3,
    Part_4 = 4,
    Part_5 = 5,
}

public enum E_Star
{
    /// <summary>
    /// Each of the first five values equals its star count, so a count of 1 to 5 casts straight
    /// across; InApp follows at 6.
    /// </summary>
    Star_1 = 1,
    Star_2 = 2,
    Star_3 = 3,
    Star_4 = 4,
    Star_5 = 5,
    InApp = 6
}

public enum E_Money
{
    pear,
    diamond,
}

public enum E_SkillPassive
{
    PerfectBonus,
    GoodBonus,
    DragBonus,
    TabBonus,
    MissGuardPercent,
    RespawnPercent,
    StageClearBonus,
    AllPerfectBonus
}


public enum E_QuestType
{
    Ticket_Minus,
    Get_Dance,
    Lesson_Success,
    Contest_Try,
    Contest_Gold,
    Buy_Hat,
    Buy_Cloth,
    Buy_Shoes,
    Buy_Acc,
    Costume_Bonus_Try,
    Dance_Bonus_Try,
    Get_DanceBonus_1,
    Get_DanceBonus_2,
    Get_DanceBonus_3,
    Get_DanceBonus_4,
    Get_DanceBonus_5,
    Show_Ads
}

public enum E_QuestReward
{
    Ticket,
    Pear
}

public enum E_LepieParts
{
    Body,
    Hat,
    Cloth,
    Shoes,
    Acc
}

public enum E_RhythmGameJudgement
{
    Perfect,
    Good,
    Miss
}
public enum E_IconType
{
    DanceIcon,
    DressIcon,
    SkillIcon

}


public enum E_RouletteType
{
    Roulette_Ads,
    Roulette_500,
    Roulette_1500
}

public enum E_RouletteReward
{
    Pear_100,
    Pear_300,
    Pear_500,
    Pear_1000,
    Pear_1500,
    Pear_3000,
    Pear_5000,
    Ticket_1,
    Ticket_2,
    Ticket_3,
    Ticket_5,
    Hat,
    Cloth,
    Shoes,
    Acc
}

public enum E_InAppDance
{
    Running,
    W_W,
    Arm,
    Thrower,
    Master
}

public enum E_InAppDress
{
    Box,
    Summer,
    School,
    Sauna,
    SnowMan
}

public enum E_Dress
{
    hat,
    cloth,
    shoes,
    acc
}
