/*
 * Base for selectable item buttons and the container that owns the selection. A button takes its
 * value from its GameObject's name in Awake and sets its icon in Start. A click fires ChoiceEvent,
 * then asks the container to select it only while interactive. The container keeps one selected
 * button, dechoosing the old one before choosing the new, and can ease its category scroll views
 * back to the top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Home
{
    public abstract class ChoiceButton : MonoBehaviour, IPointerClickHandler
    {
        #region Mumbers
        [SerializeField] protected ChoiceButtonContainer choiceButtonContainer = default;
        [SerializeField] protected Button choiceButton = default;

        [SerializeField] protected Text buttonName = default;
        protected LanguageTransText buttonNameTransText;
        [SerializeField] protected Image outLine = default;
        [SerializeField] protected Image buttonIcon = default;
        [SerializeField] protected Image choicedImage = default;
        public Text ButtonName { get => buttonName; }

        protected int buttonValue = 0;
        public int ButtonValue { get => buttonValue; }

        public event Action ChoiceEvent;
        #endregion

        public void Awake()
        {
            SetButtonValue();
        }
        public void Start()
        {
            SetButtonIcon();
        }

        public virtual void SetButtonValue()
        {
            // A name that is not an integer gives value 0; a name "215" gives 215.
            if (!int.TryParse(this.gameObject.name, out buttonValue))
            {
                buttonValue = 0;
            }
        }

        public abstract void SetButtonIcon();

        public virtual void Choice()
        {
            outLine.transform.localScale = Vector3.one * 1.1f;
            choicedImage.gameObject.SetActive(true);
        }

        public virtual void Dechoice()
        {
            outLine.color = Color.white;
            outLine.transform.localScale = Vector3.one;
            choicedImage.gameObject.SetActive(false);
        }

        protected bool interactive = true;
        public virtual void InacticeButton()
        {
            // GetComponentInChildren also searches outLine's own GameObject, so its own Image is
            // tinted if it has one.
            outLine.GetComponentInChildren<Image>().color = new Color(0.7f, 0.7f, 0.7f, 1);
            interactive = false;
        }
        public virtual void ActiveButton()
        {
            outLine.GetComponentInChildren<Image>().color = Color.white;
            interactive = true;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // ChoiceEvent fires even on locked buttons, which lets subclasses react to clicks on
            // items not yet owned; selection needs interactive, and the touch sound always plays.
            ChoiceEvent?.Invoke();
            if (interactive)
            {
                choiceButtonContainer.ChoiceButton(this);
            }
            SoundControl.PlaySound(E_SoundType.ButtonTouch);
        }

    }

    public abstract class ChoiceButtonContainer : MonoBehaviour
    {
        #region Mumbers
        [SerializeField] protected ScrollRect[] categoryScrolls = default;
        protected ChoiceButton nowButton;
        #endregion
        #region Methods

        public virtual void ChoiceButton(ChoiceButton _button)
        {
            // Null is allowed for both the previous and the new button, so passing null clears the
            // selection.
            if (nowButton != null)
            {
                nowButton.Dechoice();
            }
            nowButton = _button;
            if (nowButton != null)
            {
                nowButton.Choice();
            }
        }

        public IEnumerator ScrollMove()
        {
            float t = 0f;
            while (t < 0.3f)
            {
                for (int i = 0; i < categoryScrolls.Length; i++)
                {
                    // Each frame moves 60% of the remaining distance toward 1, the top, for
                    // roughly 0.3 seconds.
                    categoryScrolls[i].verticalNormalizedPosition = Mathf.Lerp(categoryScrolls[i].verticalNormalizedPosition, 1f, 0.6f);
                }
                t += Time.deltaTime;
                yield return null;
            }
        }
        #endregion
    }


}
