/*
 * Shows and hides a popup through the animator bool "IsOpen". Opening activates the object, plays
 * a sound and raises OpenEvent. Closing clears the bool, raises CloseEvent and deactivates the
 * object one second later through ActiveFalse.
 */
using UnityEngine;

public class AnimationPopup : MonoBehaviour
{
    [SerializeField]
    protected Animator popupAnimator;

    bool isClosing;

    public event System.Action OpenEvent;
    public event System.Action CloseEvent;

    public virtual void OpenPopup()
    {
        // While a close is pending, which lasts until ActiveFalse runs one second later, any open
        // request is ignored.
        if (isClosing)
            return;

        gameObject.SetActive(true);
        popupAnimator.SetBool("IsOpen", true);

        SoundControl.PlaySound(E_SoundType.NodeAdd);

        CancelInvoke("ActiveFalse");

        if (OpenEvent != null)
            OpenEvent();
    }

    public virtual void ClosePopup()
    {
        isClosing = true;
        popupAnimator.SetBool("IsOpen", false);
        Invoke("ActiveFalse", 1);

        if (CloseEvent != null)
            CloseEvent();
    }

    public void ActiveFalse()
    {
        isClosing = false;
        gameObject.SetActive(false);
    }
}
