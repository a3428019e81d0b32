/*
 * Runs one solo lesson from start to result. Start shows a banner and calls RhythmGame, which
 * stops running coroutines and plays a countdown before handing three distinct random dance
 * numbers to the rhythm control. When the control stops playing, it hides the banner and activates
 * the clear or fail result panel according to IsClear. The star tiers the draw may use depend on
 * how many dances of each tier the player owns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DanceSoloControl : MonoBehaviour
{
    [Header("UI/Control")]
    [SerializeField]
    UI_Notice ui_notice;
    [SerializeField]
    NewRhythmControl rhythmControl;
    [SerializeField]
    SoloResult_Clear soloResult_Clear;
    [SerializeField]
    SoloResult_Fail soloResult_Fail;
    [SerializeField]
    LepieDanceTest lepieDance;
    [SerializeField]
    Animator[] topAnimator;
    [Header("World Object")]
    [SerializeField]
    Animator cameraAnimator;
    [Header("있어도 되는거 없어도 된느거")]
    [SerializeField]
    UI_Fade fade;

    /// <summary>
    /// The three dance numbers of the current lesson; SetDance replaces them and both result panels
    /// read them.
    /// </summary>
    int[] soloDanceNum = new int[3];
    public int[] SoloDanceNum
    {
        get => soloDanceNum;
    }
    private void Start()
    {
        MoPubAdManager.Instance.ShowBanner();
        RhythmGame();
    }
    public void RhythmGame()
    {
        StopAllCoroutines();
        topAnimator[0].SetTrigger("Appear");
        topAnimator[1].SetTrigger("Appear");
        StartCoroutine(RhythmGameRoutine());
    }
    public int GetRandom()
    {
        int _rangeNum = 0;
        int _returnNum = 0;

        _rangeNum = 1;
        // The tier checks are independent, so the last one that passes wins. For example, owning 5
        // one-star and 15 two-star dances but only 10 three-star ones gives range 3, unless the
        // four-star check passes.
        if (Star_Qualification(1, 5))
        {
            _rangeNum = 2;
        }
        if (Star_Qualification(2, 15))
        {
            _rangeNum = 3;
        }
        if(Star_Qualification(3, 20))
        {
            _rangeNum = 4;
        }
        if(Star_Qualification(4, 15))
        {
            _rangeNum = 5; 
        }
        Debug.Log("MaxRange: " + _rangeNum);
        // The tier is drawn uniformly from 1 to _rangeNum, because the int Random.Range excludes
        // its max. Each case then draws from its own number block; case 3, for example, gives
        // 201–241.
        switch (UnityEngine.Random.Range(1, _rangeNum + 1))
        {
            case 1:
                _returnNum = UnityEngine.Random.Range(7, 31);
                Debug.Log(_returnNum);
                break;
            case 2:
                _returnNum = UnityEngine.Random.Range(101, 131);
                break;
            case 3:
                _returnNum = UnityEngine.Random.Range(201, 242);
                break;
            case 4:
                _returnNum = UnityEngine.Random.Range(301, 336);
                break;
            case 5:
                _returnNum = UnityEngine.Random.Range(401, 423);
                break;
        }
        return _returnNum;
    }
    public int[] SetDance()
    {
        int[] _dances = new int[3];
        bool _isRepeat = false;
        // i advances only when the new draw differs from every earlier one, so drawing continues
        // until three distinct numbers exist.
        for (int i = 0; i < _dances.Length;)
        {
            _isRepeat = false;
            _dances[i] = GetRandom();
            for (int j = 0; j < i; j++)
            {
                if (_dances[j] == _dances[i])
                {
                    _isRepeat = true;
                }
            }
            if (!_isRepeat)
            {
                i++;
            }
        }
        soloDanceNum = _dances;
        Debug.Log(_dances[0] + "+" + _dances[1] + "+" + _dances[2]);
        // The clear panel gets a separate copy to deal as its cards.
        soloResult_Clear.cardsssss = (int[])soloDanceNum.Clone();

        return _dances;
    }
    public IEnumerator RhythmGameRoutine()
    {
        cameraAnimator.SetTrigger("Front");
        ui_notice.SetText("3", 0, 150);
        // The fade value rises through 0.3, 0.5 and 0.7 in step with the 3-2-1 countdown.
        fade.SetFade(0.3f);
        yield return new WaitForSeconds(1f);
        ui_notice.SetText("2", 0, 150);
        fade.SetFade(0.5f);
        yield return new WaitForSeconds(1f);
        ui_notice.SetText("1", 0, 150);
        fade.SetFade(0.7f);
        yield return new WaitForSeconds(1f);
        ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0, -1500)));
        yield return new WaitForSeconds(1f);
        rhythmControl.StartCoroutine(rhythmControl.DanceRoutine(SetDance()));
        // StartCoroutine runs DanceRoutine up to its first yield before this check, so that
        // routine must raise IsPlaying before yielding or the wait ends at once.
        yield return new WaitWhile(() => rhythmControl.IsPlaying);
        yield return new WaitForSeconds(1f);
        MoPubAdManager.Instance.HideBanner();
        if (rhythmControl.IsClear)
        {
            ClearSolo();
        }
        else
        {
            FailSolo();
        }

        cameraAnimator.SetTrigger("Top");
        topAnimator[0].SetTrigger("Disappear");
        topAnimator[1].SetTrigger("Disappear");
    }
    public void ClearSolo()
    {
        QuestDataContainer.AddQuestCount(E_QuestType.Lesson_Success);
        lepieDance.SetRepeat(3001);
        soloResult_Clear.gameObject.SetActive(true);
        soloResult_Fail.gameObject.SetActive(false);
        // The panel's grandparent is activated too, because a UI object shows only when all of its
        // parents are active.
        soloResult_Clear.transform.parent.parent.gameObject.SetActive(true);
    }
    public void FailSolo()
    {
        lepieDance.SetRepeat(3002);
        soloResult_Clear.gameObject.SetActive(false);
        soloResult_Fail.gameObject.SetActive(true);
        soloResult_Fail.transform.parent.parent.gameObject.SetActive(true);
    }
    public bool Star_Qualification(int _star, int _goalCount)
    {
        List<int> _starDances = DanceDataContainer.GetStarDance(_star);
        int _returnCount = 0;
        for (int i = 0; i < _starDances.Count; i++)
        {
            // Dance numbers of 1000 and above don't count toward tier unlocks.
            if(_starDances[i] < 1000 && DanceBoughtData.GetHadDance(_starDances[i]))
            {
                _returnCount++;
            }
        }
        if(_returnCount >= _goalCount)
            return true;
        return false;
    }
}
