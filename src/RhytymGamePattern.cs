/*
 * Plays a list of nodes one after another and passes their judgement scores on to the shared
 * rhythm score. InitPattern must run first: it stores the score object and gives every node the
 * fish bar. PatternPlay moves the bar under this pattern, starts each node's NodePlay on that node
 * and waits until it stops playing, then moves the bar back to this pattern's parent. nowNode
 * serves as both the loop index and the progress count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 노드들을 적절히 분배하고 판정하는 스크립트
/// </summary>
public class RhytymGamePattern : MonoBehaviour
{
    /*==========SerializeField==========*/
    [SerializeField] // 이 패턴의 모든 노드
    private RhytymGameNode[] rhytymGameNodes;
    [SerializeField]
    private int maxScore;

    /*==========Private==========*/
    private NewRhythmScore rhythmGameScore;
    private GameObject fishBar;
    private bool isPlaying;
    private int nowNode;


    /// <summary>
    /// 리듬 게임에 표시할 점수를 받아오는 프로퍼티
    /// </summary>
    public NewRhythmScore RhythmGameScore
    {
        get { return rhythmGameScore; }
    }

    public bool IsPlaying
    {
        get { return isPlaying; }
    }

    public float Progress
    {
        // Completed nodes over node count: 2 of 4 gives 0.5, and only a full run gives 1.
        get { return (float)nowNode / rhytymGameNodes.Length; }
    }

    /// <summary>
    /// 패턴 초기화
    /// </summary>
    public void InitPattern(NewRhythmScore _rhythmGameScore, RectTransform _fishBar)
    {
        rhythmGameScore = _rhythmGameScore;

        for (int i = 0; i < rhytymGameNodes.Length; i++)
            rhytymGameNodes[i].FishBar = _fishBar;

        fishBar = _fishBar.gameObject;
    }

    /// <summary>
    /// 패턴 플레이
    /// </summary>
    public IEnumerator PatternPlay()
    {
        isPlaying = true;
        fishBar.transform.parent = gameObject.transform;

        nowNode = 0;

        while (nowNode < rhytymGameNodes.Length)
        {
            // The coroutine is started on the node, so the per-node StopAllCoroutines in
            // StopPattern ends it.
            rhytymGameNodes[nowNode].StartCoroutine(rhytymGameNodes[nowNode].NodePlay());
            yield return new WaitWhile(() => rhytymGameNodes[nowNode].IsPlaying);
            nowNode++;
        }



        fishBar.transform.parent = gameObject.transform.parent;

        isPlaying = false;

    }

    /// <summary>
    /// 패턴 멈춤
    /// </summary>
    public void StopPattern()
    {
        for (int i = 0; i < rhytymGameNodes.Length; i++)
            rhytymGameNodes[i].StopAllCoroutines();

        StopAllCoroutines();
    }

    public void AddScore(E_RhythmGameJudgement e_RhythmGameJudgement, int _score)
    {
        // Zero counts as a gain; a negative value goes to MinusScore as a positive amount, so -30
        // subtracts 30.
        if (_score >= 0)
        {
            rhythmGameScore.AddScore(e_RhythmGameJudgement, _score);
        }
        else
        {
            rhythmGameScore.MinusScore(e_RhythmGameJudgement, -_score);

        }
    }

    /// <summary>
    /// 패턴 리셋
    /// </summary>
    public void ResetPattern()
    {
        // nowNode is left at the node count, so Progress reads 1 after a reset until PatternPlay
        // sets it back to 0.
        nowNode = 0;

        while (nowNode < rhytymGameNodes.Length)
        {
            rhytymGameNodes[nowNode].ResetNode();
            nowNode++;
        }
    }
}
