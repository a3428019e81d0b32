/*
 * Abstract base for a collection progress panel. When the scroll tag list raises its tag event,
 * SetUI turns the tag index into a one-based kind and lets the subclass write the count text and
 * return a fraction. The bar then eases toward that fraction of its starting width. Init runs in
 * Awake so the full width is captured before any resize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class CollectUI : MonoBehaviour
{
    #region Members
    [SerializeField] protected Text kindText = default;
    [SerializeField] protected Text progressText = default;
    [SerializeField] protected Image progressImage = default;

    [SerializeField] protected UI_ScrollTagList uI_ScrollTagList = default;
    protected float progressImageDefaultWidth = default;
    #endregion

    public abstract void SetKindText(int _kind);

    public abstract float SetProgressText(int _kind);

    public void Awake()
    {
        Init();
        Debug.Log("!!!!");
    }

    public virtual void Init()
    {
        progressImageDefaultWidth = progressImage.rectTransform.rect.width;
        uI_ScrollTagList.TagOnEvent += SetUI;
    }

    public virtual void SetUI(int _kind)
    {
        // Tag indices start at zero; the kind passed to subclasses starts at one.
        _kind++;
        SetProgressImage(SetProgressText(_kind), true);
        SetKindText(_kind);
    }
    public void SetProgressImage(float _percent, bool _isRoutine)
    {
        if (_isRoutine)
        {
            StopAllCoroutines();
            ImageFill(_percent);
            return;
        }
        RectTransform rect = progressImage.rectTransform;
        rect.sizeDelta = new Vector2(progressImageDefaultWidth * _percent, rect.rect.height);
    }
    public void ImageFill(float _percent)
    {
        StartCoroutine(ImageFillRoutine(_percent));
    }
    public IEnumerator ImageFillRoutine(float _percent)
    {
        float t = 0.0f;
        RectTransform tempRect = progressImage.rectTransform;
        while (t < 1f)
        {
            // Each frame closes 60% of the remaining gap to the target, for about one second of
            // game time.
            tempRect.sizeDelta = new Vector2(Mathf.Lerp(tempRect.rect.width, progressImageDefaultWidth * _percent, 0.6f), tempRect.rect.height);
            t += Time.deltaTime;
            yield return null;
        }
    }
}
