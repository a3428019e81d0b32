/*
 * Keeps a two-state switch that flips on each Toggle call. It mirrors the state into an optional
 * Animator's IsOn bool and, for sound toggles, into which image the button targets, then raises
 * ToggleEvent. Start pushes the Inspector's initial state into the same visuals before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Toggle : MonoBehaviour
{
    public enum E_ToggleType
    {
        SoundToggle,
        LanguageToggle
    }

    [SerializeField]
    private Animator toggleAnimator;
    [SerializeField]
    private bool isOn;

    [Header("Toggle_Sound_Setting")]
    [SerializeField]
    private bool isSoundToggle;

    [Header("Sound Toggle Setting")]
    [SerializeField]
    private Button toggleButton;
    [SerializeField]
    private Image onImage;
    [SerializeField]
    private Image offImage;

    public bool IsOn
    {
        get { return isOn; }
    }
    public event System.Action<bool> ToggleEvent;

    private void Start()
    {
        if (toggleAnimator != null)
        {
            toggleAnimator.SetBool("IsOn", isOn);
        }
        if (isSoundToggle)
        {
            SetTargetImage();
        }
    }

    public void Toggle()
    {
        // State flips before the visuals update, so the animator and image read the new value.
        isOn = !isOn;
        if (toggleAnimator != null)
        {
            toggleAnimator.SetBool("IsOn", isOn);
        }
        if (isSoundToggle)
        {
            SetTargetImage();
        }

        if (ToggleEvent != null)
        {
            ToggleEvent(!isOn);
        }
    }

    public void SetTargetImage()
    {
        // Only the target graphic changes, so the button's color transitions move to the image
        // matching isOn.
        if (isOn)
        {
            toggleButton.targetGraphic = onImage;
        }
        else
        {
            toggleButton.targetGraphic = offImage;
        }
    }
}
