using System.Collections;
using UnityEngine;

/// <summary>
/// 패턴의 한 박자: 자식으로 둔 노트들(NewNote, 그 위에 만든 드래그, 롱 노트)을 보여주고 모두 판정되면 끝난다
/// </summary>
public class RhytymGameNode : MonoBehaviour
{
    /*==========Private==========*/
    private RectTransform fishBar;
    private bool isPlaying;

    /*==========Property==========*/
    public RectTransform FishBar
    {
        get { return fishBar; }
        set { fishBar = value; }
    }

    public bool IsPlaying
    {
        get { return isPlaying; }
    }

    /// <summary>
    /// 노드 플레이: 피쉬바를 노드로 옮기고 노트를 보여준 뒤, 모든 NewNote가 판정될 때까지 기다린다
    /// </summary>
    public IEnumerator NodePlay()
    {
        isPlaying = true;

        fishBar.position = transform.position;

        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(true);

        NewNote[] notes = GetComponentsInChildren<NewNote>(true);

        // 판정 없이 숨겨진 노트(성공한 드래그의 첫 노트)는 끝난 것으로 본다
        yield return new WaitUntil(() =>
        {
            for (int i = 0; i < notes.Length; i++)
            {
                if (!notes[i].IsJudged && notes[i].gameObject.activeInHierarchy)
                    return false;
            }
            return true;
        });

        isPlaying = false;
    }

    /// <summary>
    /// 노트를 숨겨 다시 플레이할 수 있게 한다
    /// </summary>
    public void ResetNode()
    {
        isPlaying = false;

        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);
    }
}
