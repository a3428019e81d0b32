using System.Collections;
using UnityEngine;

/// <summary>
/// 춤마다 패턴 하나씩 차례로 플레이한다. 미스마다 하트가 하나 줄고, 하트가 다 떨어지면 루틴이 끝난다
/// </summary>
public class NewRhythmControl : MonoBehaviour
{
    /*==========SerializeField==========*/
    [SerializeField] // i번째 춤에 쓰는 패턴
    private RhytymGamePattern[] rhytymGamePatterns;
    [SerializeField]
    private RectTransform fishBar;
    [SerializeField]
    private int heart = 3;

    /*==========Private==========*/
    private bool isPlaying;
    private bool isClear;
    private int danceCount;
    private int reachedPattern;

    /*==========Property==========*/
    public bool IsPlaying
    {
        get { return isPlaying; }
    }

    /// <summary>
    /// 마지막 루틴에서 모든 패턴을 끝까지 플레이했는지
    /// </summary>
    public bool IsClear
    {
        get { return isClear; }
    }

    /// <summary>
    /// 춤 순서대로 패턴 진행도, 도달하지 못한 패턴은 0
    /// </summary>
    public float[] GetPatternProgress()
    {
        float[] progress = new float[danceCount];

        for (int i = 0; i < reachedPattern; i++)
            progress[i] = rhytymGamePatterns[i].Progress;

        return progress;
    }

    public IEnumerator DanceRoutine(int[] _dances)
    {
        isPlaying = true;
        isClear = false;
        danceCount = _dances.Length;
        reachedPattern = 0;

        int missCount = NewRhythmScore.Instance.RhythmgameJud[(int)E_RhythmGameJudgement.Miss];

        for (int i = 0; i < _dances.Length; i++)
        {
            RhytymGamePattern pattern = rhytymGamePatterns[i];

            pattern.gameObject.SetActive(true);
            pattern.InitPattern(NewRhythmScore.Instance, fishBar);
            pattern.ResetPattern();
            pattern.StartCoroutine(pattern.PatternPlay());
            reachedPattern = i + 1;

            while (pattern.IsPlaying)
            {
                // 하트가 다 떨어지면 패턴을 멈추고 루틴을 끝낸다
                if (NewRhythmScore.Instance.RhythmgameJud[(int)E_RhythmGameJudgement.Miss] - missCount >= heart)
                {
                    pattern.StopPattern();
                    pattern.gameObject.SetActive(false);
                    isPlaying = false;
                    yield break;
                }
                yield return null;
            }

            pattern.gameObject.SetActive(false);
        }

        isClear = true;
        isPlaying = false;
    }
}
