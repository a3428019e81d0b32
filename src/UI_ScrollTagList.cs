using System;
using UnityEngine;

/// <summary>
/// A row of tabs: TagOn switches its UI_Tag to the tab and tells listeners which tab is on.
/// </summary>
public class UI_ScrollTagList : MonoBehaviour
{
    [SerializeField]
    private UI_Tag uI_Tag;

    public event Action<int> TagOnEvent;

    public void TagOn(int _index)
    {
        uI_Tag.Tagging(_index);
        if (TagOnEvent != null)
            TagOnEvent(_index);
    }
}
