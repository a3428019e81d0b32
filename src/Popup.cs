/*
 * Base for popups that close by destroying their own object, either at once or after closeTime
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup : MonoBehaviour
{
    [SerializeField]
    private float closeTime;

    private void OnEnable()
    {

    }

    public virtual void OpenPopup()
    {

    }

    public virtual void ClosePopup()
    {
        // Game speed is restored first because WaitForSeconds uses scaled time; with timeScale at
        // 0 the delayed close would never finish.
        Time.timeScale = 1;
        if (closeTime == 0)
        {
            Destroy(gameObject);
        }
        else
        {
            StartCoroutine(ClosePopupRoutine());
        }
    }

    public IEnumerator ClosePopupRoutine()
    {
        yield return new WaitForSeconds(closeTime);
        Destroy(gameObject);
    }
}
