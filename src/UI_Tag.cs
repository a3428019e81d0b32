/*
 * Switches the shown tab, ignoring repeats of the current index. Without an animator, only the
 * matching element stays active. With one, the old and new indexes go to its BeforeIndex and
 * NowIndex parameters.
 */
using UnityEngine;

public class UI_Tag : MonoBehaviour
{
    [SerializeField] GameObject[] tagElements;
    [SerializeField] Animator tagChangeAnimator;

    int beforeIndex;
    /// <summary>
    /// Starting at -1 lets the first call through, with -1 sent as BeforeIndex.
    /// </summary>
    int nowIndex = -1;
    public void Tagging(int _index)
    {
        if(_index == nowIndex)
        {
            return;
        }
        if( _index >= tagElements.Length)
        {
            for(int i = 0; i < tagElements.Length;i++)
            {
                tagElements[i].SetActive(false);
            }
        }

        beforeIndex = nowIndex;
        nowIndex = _index;
        if (tagChangeAnimator == null)
        {
            NormalTagging(_index);
        }
        else
        {
            AnimatingTagging(beforeIndex,nowIndex);
        }
    }

    public void AnimatingTagging(int _beforeIndex,int _nowIndex)
    {
        tagChangeAnimator.SetInteger("BeforeIndex", _beforeIndex);
        tagChangeAnimator.SetInteger("NowIndex", _nowIndex);
    }
    public void NormalTagging(int _nowIndex)
    {
        for(int i = 0; i < tagElements.Length; i++)
        {
            tagElements[i].SetActive(i == _nowIndex);
        }
    }
}
