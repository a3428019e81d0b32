/*
 * Pulses the object's scale from its current scale up to maxSize on every axis over half of
 * bboingTime, optionally holds for waitTime, then eases back over the other half. isActing makes
 * Bboing ignore calls while a pulse runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_BBoing : MonoBehaviour
{
    [SerializeField] float bboingTime = 1;
    [SerializeField] float maxSize = 1.5f;
    [SerializeField] float waitTime;

    Vector3 defaultSize;

    bool isActing;
    public void Bboing()
    {
        // Without this guard a second pulse would capture the enlarged scale as its default and
        // never shrink back fully.
        if(!isActing)
            StartCoroutine(BBoing());
    }

    public IEnumerator BBoing()
    {
        isActing = true;
        defaultSize = transform.localScale;
        float t = 0;

        while(t < bboingTime /2)
        {
            // With bboingTime 1, t 0.25 is halfway to maxSize.
            transform.localScale = Vector3.Lerp(defaultSize, Vector3.one * maxSize, t / (bboingTime / 2));
            t += Time.deltaTime;
            yield return null;
        }

        if(waitTime != 0)
        {
            yield return new WaitForSeconds(waitTime);
        }

        t = 0;

        while(t < bboingTime/2)
        {
            transform.localScale = Vector3.Lerp(Vector3.one * maxSize, defaultSize, t / (bboingTime / 2));
            t += Time.deltaTime;
            yield return null;
        }

        transform.localScale = defaultSize;
        isActing = false;
    }

    /// <summary>
    /// Deactivation stops the pulse, so it puts the scale back and lets the next Bboing run.
    /// </summary>
    private void OnDisable()
    {
        if (isActing)
        {
            transform.localScale = defaultSize;
            isActing = false;
        }
    }
}
