/*
 * Escape opens the end-game popup when it is closed and closes it when it is open, and ExitGame
 * quits the application.
 */
using UnityEngine;

public class UI_EndGamePopup : MonoBehaviour
{
    [SerializeField] AnimationPopup endPopup;
    /// <summary>
    /// Set only through the popup's OpenEvent and CloseEvent, so it follows the popup's own state
    /// rather than key presses.
    /// </summary>
    bool isOpen;

    private void Start()
    {
        endPopup.OpenEvent += Open;
        endPopup.CloseEvent += Close;
    }

    private void OnDestroy()
    {
        endPopup.OpenEvent -= Open;
        endPopup.CloseEvent -= Close;

    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isOpen)
            {
                endPopup.OpenPopup();
            }
            else
            {
                endPopup.ClosePopup();

            }
        }
    }

    public void Open()
    {
        isOpen = true;
    }
    public void Close()
    {
        isOpen = false;
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
