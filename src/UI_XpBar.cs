/*
 * On Start, eases the bar's fill to the current share of XP, moving and updating the percentage
 * label with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_XpBar : MonoBehaviour {

    [SerializeField]
    Image xpBarImage;

    [SerializeField]
    Text percentageText;

    [SerializeField]
    Vector2[] textActiceRect;

    void Start()
    {
        StartCoroutine(InitXpBar());

    }

    /// <summary>
    /// Eases the fill toward NowXp/MaxXp at 40% of the gap per frame, then sets it there.
    /// </summary>
    public IEnumerator InitXpBar()
    {
        LepieXP xpInstance = LepieXP.Instance;
        float goalPercentage = (float)xpInstance.NowXp /xpInstance.MaxXp;

        // Stops once within 0.05 of the goal; the fill is then set exactly.
        while(Mathf.Abs(goalPercentage - xpBarImage.fillAmount) > 0.05f)
        {
            xpBarImage.fillAmount = Mathf.Lerp(xpBarImage.fillAmount, goalPercentage, 0.4f);
            SetPercentageText();
            yield return null;
        }
        xpBarImage.fillAmount = goalPercentage;
        SetPercentageText();
    }

    public void SetPercentageText()
    {
        // The label sits at the first point when full and at the second when empty; at fill 0.25
        // it is three quarters of the way to the second, and the text reads 25%.
        percentageText.transform.localPosition = Vector2.Lerp(textActiceRect[0], textActiceRect[1], 1 - xpBarImage.fillAmount);
        percentageText.text = ((int)(xpBarImage.fillAmount*100)).ToString() + "%";
    }
}
