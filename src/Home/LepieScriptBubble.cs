/*
 * Shows a random line in a speech bubble with a bounce and a sound, then blocks further calls for
 * two seconds. isShowing is set here and cleared by SetNotShowing, which Invoke runs after 2
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Home;

namespace Home
{
    public class LepieScriptBubble : MonoBehaviour
    {
        [SerializeField]
        private UI_BBoing uI_BBoing;
        [SerializeField]
        private Text scriptText;
        private bool isShowing;

        public void ShowScript()
        {
            if (isShowing)
            {
                return;
            }

            isShowing = true;
            uI_BBoing.Bboing();

            // Draws random scripts until one has non-empty text in the current language, so
            // entries blank in that language are skipped; the loop ends only when such an entry is
            // drawn.
            while (true)
            {
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                {
                    scriptText.text = LepieScriptDataContainer.GetRandomScript().script_k;
                }
                else
                {
                    scriptText.text = LepieScriptDataContainer.GetRandomScript().script_e;
                }

                if (scriptText.text != string.Empty)
                {
                    break;
                }
            }

            SoundControl.PlaySound(E_SoundType.NodeAdd);

            // Invoke finds the method by name, so renaming SetNotShowing would leave isShowing
            // true and the bubble locked.
            Invoke("SetNotShowing", 2);
        }

        public void SetNotShowing()
        {
            isShowing = false;
        }
    }
}
