using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 터치 노트: 켜지면 판정 링이 StartSize에서 줄어들고, 링이 외곽선(크기 1)에 가까울 때 터치하면 퍼펙트
/// </summary>
public class NewNote : MonoBehaviour, IPointerDownHandler
{
    /*==========SerializeField==========*/
    [SerializeField] // 노트 외곽선
    protected Image outlineImage;
    [SerializeField] // 줄어드는 판정 링
    protected Image judgementImage;
    [SerializeField] // 퍼펙트, 굿일때 주는 점수 (미스일때 빼는 점수)
    private int score = 100;
    [SerializeField] // 링이 외곽선까지 줄어드는 시간
    private float judgementTime = 1.8f;
    [SerializeField] // 링의 시작 크기
    private float startSize = 2.5f;
    [SerializeField] // 링 크기가 1 ± 이 값 안이면 퍼펙트
    private float perfectRange = 0.2f;
    [SerializeField] // 링이 이 크기까지 줄면 닫힌 것 (미스)
    private float closeSize = 0.6f;

    /*==========Static==========*/
    public static readonly Color PerfectColor = new Color(0f, 0.27058825f, 1f);
    public static readonly Color MissColor = new Color(1f, 0.34509805f, 0.19215687f);

    /*==========Protected==========*/
    protected bool isJudged;
    protected Coroutine noteRoutine;

    /*==========Property==========*/
    public float JudgementTime
    {
        get { return judgementTime; }
        set { judgementTime = value; }
    }

    public int Score
    {
        get { return score; }
        set { score = value; }
    }

    public float StartSize
    {
        get { return startSize; }
        set { startSize = value; }
    }

    public bool IsJudged
    {
        get { return isJudged; }
    }

    public Color SetOutlineColor
    {
        set { outlineImage.color = value; }
    }

    public event Action PerfectEvent;
    public event Action MissEvent;

    private void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// 판정 받지 않은 상태로 돌리고 링을 다시 줄이기 시작한다
    /// </summary>
    public virtual void Init()
    {
        isJudged = false;
        outlineImage.color = Color.white;

        noteRoutine = StartCoroutine("NoteRoutine");
    }

    /// <summary>
    /// 링이 judgementTime에 외곽선에 닿고 같은 속도로 계속 줄어든다. 닫힐 때까지 판정이 없으면 미스
    /// </summary>
    protected IEnumerator NoteRoutine()
    {
        float t = 0;
        judgementImage.transform.localScale = Vector3.one * startSize;

        while (judgementImage.transform.localScale.x > closeSize)
        {
            SetJudColor();
            yield return null;
            t += Time.deltaTime;
            judgementImage.transform.localScale = Vector3.one * Mathf.LerpUnclamped(startSize, 1f, t / judgementTime);
        }

        Miss();
    }

    public virtual void SetJudColor()
    {
        judgementImage.color = IsPerfectRange() ? PerfectColor : Color.white;
    }

    private bool IsPerfectRange()
    {
        return Mathf.Abs(judgementImage.transform.localScale.x - 1f) <= perfectRange;
    }

    /// <summary>
    /// 지금 판정: 링이 외곽선 가까이면 퍼펙트, 아니면 굿. 판정 후 노트는 사라진다
    /// </summary>
    public virtual void Good()
    {
        if (isJudged) return;
        isJudged = true;
        Stop();

        if (IsPerfectRange())
        {
            NewRhythmScore.Instance.AddScore(E_RhythmGameJudgement.Perfect, score);
            if (PerfectEvent != null) PerfectEvent();
        }
        else
        {
            NewRhythmScore.Instance.AddScore(E_RhythmGameJudgement.Good, score);
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 미스 판정: 점수를 빼고 미스 색을 보여준다
    /// </summary>
    public virtual void Miss()
    {
        if (isJudged) return;

        MissNoneJudgement();
        SoundControl.PlaySound(E_SoundType.NoteMiss);
        NewRhythmScore.Instance.MinusScore(E_RhythmGameJudgement.Miss, score);
        if (MissEvent != null) MissEvent();
    }

    /// <summary>
    /// 점수 없이 미스로 보이게만 한다
    /// </summary>
    public void MissNoneJudgement()
    {
        isJudged = true;
        Stop();
        judgementImage.color = MissColor;
    }

    /// <summary>
    /// 링을 멈춘다
    /// </summary>
    public void Stop()
    {
        if (noteRoutine != null)
            StopCoroutine(noteRoutine);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        SoundControl.PlaySound(E_SoundType.NoteTouch);
        Good();
    }
}
