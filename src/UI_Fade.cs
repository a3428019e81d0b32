/*
 * Fade sets the image's alpha at once and makes it catch clicks. Close clears it and lets clicks
 * through, and SetFade eases the alpha toward a target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Fade : MonoBehaviour
{
    [SerializeField] Image fadeImage;
    [SerializeField] float time = 1;
    [SerializeField] float speed = 0.6f;

    public void Fade(float _opacity)
    {
        fadeImage.raycastTarget = true;
        fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, _opacity);
    }
    public void Close()
    {
        fadeImage.raycastTarget = false;
        fadeImage.color = Color.clear;
    }
    
    public void SetFade(float _alpha)
    {
        StartCoroutine(SetFadeRoutine(_alpha));
    }

    public IEnumerator SetFadeRoutine(float _alpha)
    {
        float t = 0;
        while(t < time)
        {
            // Each frame closes 60% of the remaining gap regardless of frame time, so going from 0
            // to 1 the alpha runs 0.6, 0.84, 0.936, before being set exactly once time seconds
            // pass.
            fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b,
                Mathf.Lerp(fadeImage.color.a, _alpha, speed));
            t += Time.deltaTime;
            yield return null;
        }
        fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, _alpha);
    }
}
