/*
 * Copies each selection slot to its icon by index; the dance array must be at least as long as the
 * icon list.
 */
using UnityEngine;

namespace DanceChoice
{
    public class DanceChoicedList : MonoBehaviour
    {
        [SerializeField]
        DanceChoicedIcon[] danceChoicedIcons;
        
        public void SetImage(int[] _dances)
        {
            for (int i = 0; i < danceChoicedIcons.Length; i++)
                danceChoicedIcons[i].SetImage(_dances[i]);
        }
    }
}
