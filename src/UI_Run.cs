/*
 * While enabled, this panel stops scaled game time and restores it on disable; ToHome also hides
 * the ad banner before loading Main.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Run : MonoBehaviour {

    [SerializeField]
    Text pearText;
    [SerializeField]
    Text ticketText;

	public void OnEnable()
    {
        Time.timeScale = 0;
    }
    public void OnDisable()
    {
        Time.timeScale = 1;
    }
    public void ToHome()
    {
        MoPubAdManager.Instance.HideBanner();
        SceneMove.SceneChange_s("Main");
    }       
}
