/*
 * Each time the object is enabled, fades every listed Image and Text in over appearTime, holds
 * them for waitTime seconds, fades them out over disappearTime and then deactivates the object.
 * Appear and Disappear raise isFading while they run, and the main routine waits on it after
 * starting Appear. A zero appear time sets full alpha at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Appear_Disappear : MonoBehaviour
{
    [SerializeField] Image []images;
    [SerializeField] Text []texts;

    [SerializeField] float appearTime;
    [SerializeField] float waitTime;
    [SerializeField] float disappearTime;

    bool isFading;

    private void OnEnable()
    {
        StartCoroutine(Appear_Disappear_Routine());
    }

    public IEnumerator Appear_Disappear_Routine()
    {
        if (appearTime != 0)
        {
            StartCoroutine(Appear());
            // Appear sets isFading before its first yield, so this wait cannot pass before the
            // fade has begun.
            yield return new WaitWhile(() => { return isFading; });
        }
        else
        {
            SetAlpha(1);
        }
        yield return new WaitForSeconds(waitTime);

        if(disappearTime != 0)
        {
            StartCoroutine(Disappear());
        }
        else
        {
            // A zero disappear time zeroes alpha at once and deactivates the object, like
            // Disappear.
            SetAlpha(0);
            gameObject.SetActive(false);

        }
    }
    public IEnumerator Appear()
    {
        isFading = true;
        float t = 0;
        while (t < appearTime)
        {
            // With appearTime 0.5, at t 0.25 alpha is 0.5; the loop stops before t reaches
            // appearTime, hence the final set to 1.
            SetAlpha(t/appearTime);
            t += Time.deltaTime;
            yield return null;
        }
        SetAlpha(1);
        isFading = false;
    }
    public IEnumerator Disappear()
    {
        isFading = true;
        float t = 0;
        while (t < disappearTime)
        {
            SetAlpha(1-(t / disappearTime));
            t += Time.deltaTime;
            yield return null;
        }
        SetAlpha(0);
        isFading = false;
        gameObject.SetActive(false);
    }
    public void SetAlpha(float _alpha)
    {
        for(int i = 0; i < images.Length;i++)
        {
            images[i].color = new Color(images[i].color.r, images[i].color.g, images[i].color.b, _alpha);
        }
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].color = new Color(texts[i].color.r, texts[i].color.g, texts[i].color.b, _alpha);
        }
    }


}
