/// <summary>
/// The skill in use; TutorialDrag checks it. Nothing chooses one yet, so it stays 0 until set.
/// </summary>
public static class SkillControl
{
    public static int SkillNum = 0;
}
