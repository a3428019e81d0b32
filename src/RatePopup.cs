/*
 * Shows a rating prompt when the static clearedStage equals 2 and no "Rated" flag is saved. Either
 * button saves the flag, so the prompt never appears again. Rate also opens the store page and
 * adds 300 through MoneyData.Addpear.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RatePopup : MonoBehaviour
{
    [SerializeField] private GameObject popupObject;

    public static int clearedStage = 0;

    public void Start()
    {
        // Once rated, Start leaves popupObject in whatever state the scene gave it.
        if (ObscuredPrefs.GetBool("Rated", false) == false)
        {
            if (clearedStage == 2)
            {
                popupObject.SetActive(true);
            }
            else
            {
                popupObject.SetActive(false);
            }
        }
    }

    public void Rate()
    {
        ToReview();
        ObscuredPrefs.SetBool("Rated", true);
        ObscuredPrefs.Save();

        MoneyData.Addpear(300);
        popupObject.SetActive(false);
    }

    public void Nope()
    {
        ObscuredPrefs.SetBool("Rated", true);
        ObscuredPrefs.Save();

        popupObject.SetActive(false);
    }

    public void ToReview()
    {
        Application.OpenURL("market://details?id=com.example.evnedor");
    }
}
