using UnityEngine;

namespace DanceChoice
{
    /// <summary>
    /// A dance card on the deck screen; its object's name is the dance number it shows.
    /// </summary>
    public class DanceChoiceButton : MonoBehaviour
    {
        [SerializeField]
        private GameObject choicedImage;

        private int danceNum;
        public int DanceNum { get { return danceNum; } }

        private void Awake()
        {
            if (!int.TryParse(gameObject.name, out danceNum))
                danceNum = 0;
        }

        public void Select()
        {
            choicedImage.SetActive(true);
        }

        public void DeSelect()
        {
            choicedImage.SetActive(false);
        }
    }
}
