using UnityEngine.UI;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 노트의 기능을 구현하는 스크립트
/// </summary>
public class RhytymGameNote : MonoBehaviour
{
    /*==========SerialzeFIeld==========*/
    [SerializeField] // 노트의 판정이 퍼펙트일때 주는 값
    private int score;
    [SerializeField] // 노트의 판정에 따라 바꾸기 위해 참조한 이미지의 컴포넌트
    private Image noteColorImage;
    [SerializeField] // 노트를 조정하는 패턴
    private RhytymGamePattern rhytymGamePattern;
    [SerializeField]
    private RhytymGameNote linkNote;

    [SerializeField]
    private bool isDownNote = true;

    /*==========Private==========*/
    private E_NoteState e_NoteState;
    private bool isMiss;

    /*==========Property==========*/
    public bool IsDownNote
    {
        get { return isDownNote; }
    }
    public event Action PerfectEvent;
    public event Action GoodEvent;
    public event Action MissEvent;

    public E_NoteState GetNoteState
    {
        get { return e_NoteState; }
    }

    /// <summary>
    /// 노트의 판정을 받아 색을 바꾸고 점수를 준다
    /// </summary>
    /// <param name="_e_NoteState">노트의 속성</param>
    public void Judgement(E_NoteState _e_NoteState, bool _isFromLink = false)
    {
        // Only a note still in Normal can be judged, so repeated touches and linked echoes are
        // ignored until ResetNote.
        if (e_NoteState != E_NoteState.Normal)
            return;

        e_NoteState = _e_NoteState;

        switch (_e_NoteState)
        {
            case E_NoteState.Perfect:
                noteColorImage.color = NewNote.PerfectColor;
                if (PerfectEvent != null) PerfectEvent();
                break;

            case E_NoteState.Good:
                noteColorImage.color = new Color(0.16078432f, 0.7294118f, 1f);
                if (GoodEvent != null) GoodEvent();
                break;
            case E_NoteState.Miss:
                Debug.Log ("NOTE JUDGEMENT REPERENCE MISS");
                break;

            default:
                break;
        }

        // A linked pair forwards the judgement once with _isFromLink set, and only the receiving
        // call adds score, so a pair scores once.
        if (linkNote != null && !_isFromLink)
            linkNote.Judgement(_e_NoteState, true);
        else
        {
            // Each E_NoteState passed here needs an E_RhythmGameJudgement member of the same name,
            // or Enum.Parse throws.
            rhytymGamePattern.AddScore((E_RhythmGameJudgement) Enum.Parse (typeof(E_RhythmGameJudgement), _e_NoteState.ToString()), score);
        }
    }

    /// <summary>
    /// 노트 미스 처리
    /// </summary>
    public void Miss(bool _isFromLink = false)
    {
        // A note already judged Good or Perfect is never turned into a miss.
        if (e_NoteState == E_NoteState.Good || e_NoteState == E_NoteState.Perfect)
        {
            return;
        }
        else
        {
            e_NoteState = E_NoteState.Miss;
        }


        if (linkNote != null)
        {
            // 둘 다 미스 이면서 처음들어온것
            if (e_NoteState == E_NoteState.Miss && linkNote.e_NoteState == E_NoteState.Miss && !isMiss)
            {
                noteColorImage.color = NewNote.MissColor;
                isMiss = true;

                if (linkNote.isMiss && isMiss)
                {
                    rhytymGamePattern.AddScore(E_RhythmGameJudgement.Miss, -score);
                    if (MissEvent != null) MissEvent();
                }

            }
            else
            {
                return;
            }

            // The partner gets the same check, and its own isMiss guard ends the back-and-forth
            // once both are marked.
            linkNote.Miss(true);
        }
        else
        {
            // Passing a negative score routes the penalty to MinusScore in the pattern.
            rhytymGamePattern.AddScore(E_RhythmGameJudgement.Miss, -score);
            noteColorImage.color = NewNote.MissColor;
            if (MissEvent != null) MissEvent();

        }
        
    }

    /// <summary>
    /// 판정 받지않은 원래 상태로
    /// </summary>
    public void ResetNote()
    {
        // Must run before a note is reused, because Judgement and Miss ignore any note not in
        // Normal.
        noteColorImage.color = Color.white;
        e_NoteState = E_NoteState.Normal;
        isMiss = false;
    }
}
