using UnityEngine.UI;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 판에 붙어있는 키 노트
/// </summary>
public class TutorialLongTouchNote : NewNote, IPointerDownHandler, IPointerUpHandler
{
    /*==========SerializeField==========*/
    [SerializeField]
    private Image stateImage;

    [SerializeField]
    private Sprite touchSprite;

    [SerializeField]
    private Sprite starSprite;


    /*==========Private==========*/
    private bool isDown;
    private bool wasTouched;

    /// <summary>
    /// 판정 받을 수 있는 최대 크기
    /// </summary>
    [SerializeField]
    private float outRange = 1.55f;

    public event Action LongPerfectEvent;
    public event Action LongMissEvent;

    public override void Init()
    {
        isJudged = false;
        outlineImage.color = Color.white;
        transform.localScale = Vector3.one;
        isDown = false;
        stateImage.sprite = touchSprite;
        stateImage.SetNativeSize();
        stateImage.transform.localScale = Vector3.one;

        noteRoutine = StartCoroutine(NoteRoutine());
    }

    /// <summary>
    /// 노트 판정
    /// </summary>
    private void Update()
    {
        if (!isDown)
        {
            // While not held, once the ring shrinks below outRange - 0.3 (1.25 by default) Miss
            // pauses time; the ring stands still until a touch starts time again.
            if (judgementImage.transform.localScale.x < outRange - 0.3f)
            {
                Miss();
            }
        }
        else
        {
            // While held, this is checked every frame, and a scale of 1.05 or less counts as Good.
            if (judgementImage.transform.localScale.x <= 1.05)
            {
                if (LongPerfectEvent != null) LongPerfectEvent();
                Good();
            }
        }
    }

    /// <summary>
    /// 노트 터치하고 있을때
    /// </summary>
    /// <param name="eventData">포인터 이벤트 데이터</param>
    public void OnPointerDown(PointerEventData eventData)
    {
        wasTouched = true;
        Debug.Log (">>");

        // A touch resumes time that Miss paused.
        Time.timeScale = 1f;

        SoundControl.PlaySound(E_SoundType.NoteTouch);

        // 터치한 느낌을 주기 위해 백그라운드를 키운다
        gameObject.transform.localScale = Vector3.one * 1.2f;
        outlineImage.color = new Color(0.105882354f, 0.28627452f, 0.9607843f);
        stateImage.sprite = starSprite;
        stateImage.SetNativeSize();
        stateImage.transform.localScale = Vector3.one * 1.4f;

        // LongPerfectEvent fires on press and again when the ring reaches range.
        if (LongPerfectEvent != null) LongPerfectEvent();

        isDown = true;
    }

    /// <summary>
    /// 눌려져있던 노트 놨을 때
    /// </summary>
    /// <param name="eventData">포인터 이벤트 데이터</param>
    public void OnPointerUp(PointerEventData eventData)
    {
        // Releasing does not judge; it only pauses time through Miss.
        Miss();
    }

    public override void Miss()
    {
        // Here a miss freezes the game until the next touch instead of scoring.
        Time.timeScale = 0f;
    }

    public override void Good()
    {
        base.Good();
        Time.timeScale = 1f;
    }

    public override void SetJudColor()
    {
        // t = (outRange / scale)^2, e.g. scale 3.1 with outRange 1.55 gives 0.25, and at scale
        // 1.55 it is 1, full PerfectColor; Lerp clamps above 1.
        judgementImage.color =
        Color.Lerp(Color.black, PerfectColor, Mathf.Pow(outRange / judgementImage.transform.localScale.x, 2));
    }
}
