using UnityEngine.UI;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 드랙 노트의 요소들을 조정하는 스크립트
/// </summary>
public class TutorialDrag : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{
	[SerializeField]
	protected Slider slider;
	[SerializeField]
	private RectTransform sliderRecttrasform;
	[SerializeField]
	private RectTransform guardRect;
	[SerializeField]
	private Image backgroundFillImage;

	[Header("↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑")]
	[SerializeField]
	private NewNote[] dragNote;

	/// <summary>
	/// Returns the serialized array itself, so changes made by callers affect it.
	/// </summary>
	public int[] Score
	{
		get { return score; }
	}

	public event Action PerfectEvent;
	public event Action MissEvent;


	private bool isPop;
	private bool isDragging;

    [Header("↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓")]
    [Header ("☆ ★퍼펙트 시 스코어☆ ★")]
    [Header ("☆ ★배열 길이를 2로 만들고 Element0엔 처음 노트의 스코어 Element1엔 두번째 노트의 스코어를 넣는다☆ ★")]
    [SerializeField]
    private int[] score = new int[2];

    [Header ("☆ ★judgementTime 값이 클수록 판정이 천천히 줄어든다☆ ★")]
    [Header ("☆ ★배열 길이를 2로 만들고 Element0엔 처음 노트의 시간 Element1엔 두번째 노트의 시간을 넣는다☆ ★")]
    [SerializeField]
    private float[] judgementTime = new float[2];

    [Header ("☆ ★시작 사이즈 값☆ ★")]
    [SerializeField]
    private float[] startSize = new float[2] { 2.5f, 2.5f };


    /// <summary>
    /// 드래그 하고 있는지 체크하는 프로퍼티
    /// </summary>
    public bool IsDragging
    {
        get { return isDragging; }
    }

    /// <summary>
    /// 원상태로 만든다.
    /// </summary>
    private void OnEnable()
	{
		// Skill modes are applied again on every enable.
		CheckSkill();
		isDragging = false;
		isPop = false;
		slider.value = 0;
		backgroundFillImage.color = NewNote.PerfectColor;

		for (int i = 0; i < dragNote.Length; i++)
		{

			// score, judgementTime and startSize are indexed per note, so each needs at least as
			// many entries as dragNote.
			dragNote[i].JudgementTime = judgementTime[i];
			dragNote[i].Score = score[i];
			dragNote[i].StartSize = startSize[i];

			dragNote[i].gameObject.SetActive(true);
		}

		SetGuardRect();
	}

	public void CheckSkill()
	{
		EraserMode(SkillControl.SkillNum == 1);
		SmallMode(SkillControl.SkillNum == 3);
		Rotate_180Mode(SkillControl.SkillNum == 15);
	}

    /// <summary>
    /// 비활성상태로 갈때 실행하는 것들
    /// </summary>
    private void OnDisable()
	{
		for (int i = 0; i < dragNote.Length; i++)
		{
            dragNote[i].StopAllCoroutines();
        }

	}

	/// <summary>
	/// 포인터가 닿을 수 잇는 슬라이더 영역 설정하는 함수
	/// </summary>
	public void SetGuardRect()
	{
		// Subtracting -50 widens the guard by 50 on x, e.g. a 400x80 slider gives 450x80.
		guardRect.sizeDelta = sliderRecttrasform.sizeDelta - Vector2.right * -50f;
	}


	/// <summary>
	/// 슬라이더가 움직일때 실행 되는것들
	/// </summary>
	public void Slide()
	{
		// After a completed drag, further slider changes are ignored.
		if (isPop) return;

		isDragging = true;

		backgroundFillImage.fillAmount = 1f - slider.value;
		// A value of 0.9 counts as complete; only dragNote[1] is judged Good, so at least two
		// notes are needed.
		if (slider.value >= 0.9f)
		{
            Debug.Log ("어 그 이벤트 ㅏ와야 하는데???");
			if (PerfectEvent != null) PerfectEvent();

            dragNote[1].Good();

            transform.parent.gameObject.SetActive(false);
            isPop = true;
		}

		SetGuardRect();

	}

    /// <summary>
    /// 슬라이더를 놨을때 실패하면 실행
    /// </summary>
    public void Fail()
	{
		if (MissEvent != null) MissEvent();
		slider.value = 0;

        for (int i = 0; i < dragNote.Length; i++)
        {
            dragNote[i].StopCoroutine("NoteRoutine");
        }

        backgroundFillImage.color = NewNote.MissColor;

		// Only the first note is judged as Miss; the second is marked without a judgement.
		dragNote[0].Miss();
		dragNote[1].MissNoneJudgement();

		dragNote[0].SetOutlineColor = NewNote.MissColor;
	}

	/// <summary>
	/// 드래그 끝나는 순간 호출
	/// </summary>
	/// <param name="eventData"></param>
	public void OnEndDrag(PointerEventData eventData)
	{
		isDragging = false;
	}


	/// <summary>
	/// 드래그 할 때 호출
	/// </summary>
	/// <param name="eventData"></param>
	public void OnBeginDrag(PointerEventData eventData)
	{
		isDragging = true;
		SoundControl.PlaySound(E_SoundType.NoteTouch);
        dragNote[1].Stop();
        dragNote[0].Stop();
	}

	public void EraserMode(bool _isActive)
	{
		if (_isActive)
		{
            // Skill 1 hides the Mask child's object; any other skill shows it again.
            GetComponentInChildren<Mask>().gameObject.SetActive(false);
        }
		else
		{
            GetComponentInChildren<Mask>().gameObject.SetActive(true);
        }
	}


	public void SmallMode(bool _isActive)
	{
		if (_isActive)
		{
			transform.localScale = Vector3.one * 0.8f;
		}
		else
		{
			transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// The rotation is set, not added, so each enable with skill 15 leaves the parent upside down.
	/// </summary>
	public void Rotate_180Mode(bool _isActive)
	{
		if (_isActive)
		{
            transform.parent.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        }
	}
}
