/*
 * Scales a horizontal row of scroll elements by their distance from the scrollbar position and
 * snaps the scrollbar to the nearest element. ReSizeScrollElement rescales as the view moves.
 * SetPermernentValue eases to the nearest element, raising StartScrollResizeEvent, then
 * ResizeEvent with the new index, then EndScrollResizeEvent. NowIndex and GetScrollElement map the
 * scrollbar value back to an element.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_FadeScroll : MonoBehaviour
{
    [SerializeField] List<GameObject> scrollElement;
    [SerializeField] ScrollRect_SetSpeed scroll;

    public List<GameObject> ScrollElement
    {
        get
        {
            return scrollElement;
        }
        set
        {
            scrollElement = value;
        }
    }
    public ScrollRect_SetSpeed Scroll
    {
        get
        {
            return scroll;
        }
    }

    [SerializeField] float maxSize = 1;
    [SerializeField] float sizeInterval = 1;

    public event System.Action StartScrollResizeEvent;
    public event System.Action EndScrollResizeEvent;
    public event System.Action<int> ResizeEvent; 
    
    public int NowIndex
    {
        get
        {
            // With 5 elements, a value of 0.6 gives 0.6 × 4 = 2.4, so index 2.
            return (int)Mathf.Round((scroll.horizontalScrollbar.value * (scrollElement.Count-1)));
        }
    }

    public void Awake()
    {
        scroll.horizontalScrollbar.value = 0;
    }

    public void Start()
    {
        // Invoke finds Init by its name string, so renaming Init stops this call.
        Invoke("Init", 0.01f);
    }

    public void Init()
    {
        ReSizeScrollElement(Vector2.zero);
    }

    public void ReSizeScrollElement(Vector2 _inputVector)
    {
        float x = _inputVector.x;

        // Only x is range-checked; the scales themselves come from the scrollbar value.
        if(x > 1 || x < 0)
        {
            return;
        }

        for (int i = 0; i < scrollElement.Count; i++)
        {
            if (scrollElement.Count != 1)
            {
                // With 3 elements, maxSize 1 and sizeInterval 1 at value 0.5, element 1 gets 1 and
                // elements 0 and 2 get 0.5, which is raised to the 0.6 floor below.
                scrollElement[i].transform.localScale = Vector3.one * Mathf.Lerp(maxSize, 0, Mathf.Abs(scroll.horizontalScrollbar.value - ((float)i / (scrollElement.Count - 1))) * sizeInterval);
            }
            if(scrollElement[i].transform.localScale.x < 0.6f)
                scrollElement[i].transform.localScale = Vector3.one * 0.6f;

        }
    }
    public void SetPermernentValue()
    {
        StartCoroutine(SetPermernentValueRoutine());
    }
    public void StartScroll()
    {
    
    }
    public IEnumerator SetPermernentValueRoutine()
    {
        if (scrollElement.Count > 1)
        {
            // Rounds to the nearest element's position: with 3 elements, 0.7 × 2 = 1.4 rounds to
            // 1, so the goal is 0.5.
            float goalValue = Mathf.Round(scroll.horizontalScrollbar.value * (scrollElement.Count - 1)) / (scrollElement.Count - 1);
            float t = 0;
            if(StartScrollResizeEvent != null)
            {
                StartScrollResizeEvent();
            }

            while(t <= 1)
            {
                // The lerp factor grows by 0.2 per frame, not by time, so the snap takes about
                // five frames whatever the frame rate.
                scroll.horizontalScrollbar.value = Mathf.Lerp(scroll.horizontalScrollbar.value, goalValue, t);

                yield return null;
                t += 0.2f;
            }
            if (ResizeEvent != null)
                ResizeEvent(NowIndex);
            if (scrollElement.Count != 1)
            {
                for (int i = 0; i < scrollElement.Count; i++)
                {
                    scrollElement[i].transform.localScale = Vector3.one * Mathf.Lerp(maxSize, 0, Mathf.Abs(scroll.horizontalScrollbar.value - ((float)i / (scrollElement.Count - 1))) * sizeInterval);
                    if (scrollElement[i].transform.localScale.x < 0.6f)
                        scrollElement[i].transform.localScale = Vector3.one * 0.6f;

                }
            }
        }
        // Fires even with one or no elements, when the start event was not raised.
        if(EndScrollResizeEvent != null)
        {
            EndScrollResizeEvent();
        }
    }
    public T GetScrollElement<T>()
    {
        if (scrollElement.Count == 1)
        {
            return scrollElement[0].GetComponent<T>();
        }
        // Falls back to the first element when the current one lacks T, and logs an error if that
        // one lacks it too.
        T component = scrollElement[NowIndex].GetComponent<T>();
        if(component == null)
        {
            component = scrollElement[0].GetComponent<T>();
        }
        if(component == null)
        {
            Debug.LogError("안돼!!!! 홍길동의 등장입니다!!!!!");
        }

        return component;
    }

    public T GetScrollElement<T>(int _index)
    {
        if (scrollElement.Count == 1)
        {
            return scrollElement[0].GetComponent<T>();
        }
        return scrollElement[_index].GetComponent<T>();
    }
}
