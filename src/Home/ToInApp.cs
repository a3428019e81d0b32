using UnityEngine;

namespace Home
{
    /// <summary>
    /// Opens the shop at one of its tabs: 0 pears (and tickets), 1 dance packs, 2 costume packs.
    /// </summary>
    public class ToInApp : MonoBehaviour
    {
        [SerializeField] private GameObject inAppShop = default;
        [SerializeField] private UI_ScrollTagList inAppTagList = default;

        public void ToPear()
        {
            OpenShop(0);
        }

        public void ToDance()
        {
            OpenShop(1);
        }

        public void ToDress()
        {
            OpenShop(2);
        }

        private void OpenShop(int _tab)
        {
            inAppShop.SetActive(true);
            inAppTagList.TagOn(_tab);
        }
    }
}
