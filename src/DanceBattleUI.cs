using UnityEngine;

/// <summary>
/// Shows or hides the contest's choice panel, rhythm game panel and rhythm game score bar.
/// </summary>
public class DanceBattleUI : MonoBehaviour
{
    [SerializeField]
    private Animator danceChoiceAnimator;
    [SerializeField]
    private Animator rhythmGameAnimator;
    [SerializeField]
    private Animator rhythmGameScoreBarAnimator;

    public void SetDanceChoiceAnimator(bool _isAppear)
    {
        danceChoiceAnimator.SetBool("IsAppear", _isAppear);
    }

    public void SetRhythmGameAniamtor(bool _isAppear)
    {
        rhythmGameAnimator.SetBool("IsAppear", _isAppear);
    }

    public void SetRhythmGameScoreBarAniamtor(bool _isAppear)
    {
        rhythmGameScoreBarAnimator.SetBool("IsAppear", _isAppear);
    }
}
