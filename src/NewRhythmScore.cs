using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 리듬 게임의 점수와 판정 횟수를 모으는 스크립트 (씬마다 하나)
/// </summary>
public class NewRhythmScore : MonoBehaviour
{
    /*==========Static==========*/
    private static NewRhythmScore instance;

    /*==========Private==========*/
    private int score;
    private int[] rhythmgameJud = new int[3];
    private List<int> perfectScoreList = new List<int>();
    private List<int> goodScoreList = new List<int>();

    /*==========Property==========*/
    public static NewRhythmScore Instance
    {
        get { return instance; }
    }

    public int Score
    {
        get { return score; }
    }

    /// <summary>
    /// 판정 횟수, E_RhythmGameJudgement 순서 (Perfect, Good, Miss)
    /// </summary>
    public int[] RhythmgameJud
    {
        get { return rhythmgameJud; }
    }

    /// <summary>
    /// 퍼펙트마다 얻은 점수 (스킬 보너스 포함), 순서대로
    /// </summary>
    public List<int> PerfectScoreList
    {
        get { return perfectScoreList; }
    }

    public List<int> GoodScoreList
    {
        get { return goodScoreList; }
    }

    /*==========Event==========*/
    public event Action<int> AddNormalScoreEvent;
    public event Action<int> AddSkillScoreEvent;
    public event Action<int> AddScoreEvent;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 퍼펙트나 굿 판정의 점수를 더한다. 스킬 보너스는 점수 × 보너스 비율
    /// </summary>
    public void AddScore(E_RhythmGameJudgement e_RhythmGameJudgement, int _score)
    {
        int skillScore = 0;

        switch (e_RhythmGameJudgement)
        {
            case E_RhythmGameJudgement.Perfect:
                skillScore = (int)(_score * SkillData.Instance.GetPerfectBonus());
                perfectScoreList.Add(_score + skillScore);
                break;
            case E_RhythmGameJudgement.Good:
                skillScore = (int)(_score * SkillData.Instance.GetGoodBonus());
                goodScoreList.Add(_score + skillScore);
                break;
        }

        rhythmgameJud[(int)e_RhythmGameJudgement]++;
        score += _score + skillScore;

        if (AddNormalScoreEvent != null) AddNormalScoreEvent(_score);
        if (AddSkillScoreEvent != null) AddSkillScoreEvent(skillScore);
        if (AddScoreEvent != null) AddScoreEvent(score);
    }

    /// <summary>
    /// 미스 판정: 점수를 빼되 0 아래로는 내려가지 않는다
    /// </summary>
    public void MinusScore(E_RhythmGameJudgement e_RhythmGameJudgement, int _score)
    {
        int minus = Mathf.Min(_score, score);

        rhythmgameJud[(int)e_RhythmGameJudgement]++;
        score -= minus;

        if (AddNormalScoreEvent != null) AddNormalScoreEvent(-minus);
        if (AddScoreEvent != null) AddScoreEvent(score);
    }

    /// <summary>
    /// 점수와 판정 기록을 모두 지운다
    /// </summary>
    public void Resetting()
    {
        score = 0;
        Array.Clear(rhythmgameJud, 0, rhythmgameJud.Length);
        perfectScoreList.Clear();
        goodScoreList.Clear();
    }
}
