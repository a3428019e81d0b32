/*
 * Activates the first count star images and hides the rest, so a count of 3 with five images shows
 * the first three; SetStarColor tints them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Stars : MonoBehaviour
{
    [SerializeField] Image[] starts;
    int starCount;

    public int StarCount
    {
        get
        {
            return starCount;
        }
    }
    public void SetStarCount(int _count)
    {
        starCount = _count;
        for(int i = 0; i < starts.Length;i++)
        {
            starts[i].gameObject.SetActive(i < _count);
        }
    }

    public void SetStarColor(Color _color)
    {
        for (int i = 0; i < starts.Length; i++)
        {
            starts[i].color = _color;
        }
    }
}
