/*
 * Shows how many dances of the selected star rank the player owns. The tag list's event hands
 * SetUI a zero-based tag index, which becomes a star rank. SetProgressText writes "owned/total"
 * and returns the ratio, and the progress bar's width eases toward that ratio of the width
 * recorded in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DanceCollectUI : MonoBehaviour
{
    #region Members
    [SerializeField] private Text starText = default;
    private LanguageTransText starTransText;
    [SerializeField] private Text progressText = default;
    [SerializeField] private Image progressImage = default;

    [SerializeField] private UI_ScrollTagList uI_ScrollTagList = default;
    private float progressImageDefaultWidth = default;
    #endregion

    public void Awake()
    {
        progressImageDefaultWidth = progressImage.rectTransform.rect.width;
        uI_ScrollTagList.TagOnEvent += SetUI;
    }

    public void SetStarText(int _star)
    {
        // The Korean and English labels both carry the star rank; which one shows is left to
        // LanguageTransText.
        starTransText = new LanguageTransText(starText,
            _star + "성 춤 수집량",
            "Collection of " + _star + " star dances");
    }
    public void SetUI(int _star)
    {
        _star++;
        SetProgressImage(SetProgressText(_star), true);
        SetStarText(_star);
    }
    public void SetProgressImage(float _percent, bool _isRoutine)
    {
        if (_isRoutine)
        {
            // Stopping running fills first keeps two routines from pulling the width toward
            // different targets.
            StopAllCoroutines();
            StartCoroutine(ImageFillRoutine(_percent));
            return;
        }
        RectTransform rect = progressImage.rectTransform;
        rect.sizeDelta = new Vector2(progressImageDefaultWidth * _percent, rect.rect.height);
    }


    public float SetProgressText(int _star)
    {
        int danceCount = DanceDataContainer.GetStarDance(_star).Count;
        int hadCount = DanceBoughtData.GetHadDanceCount(_star);
        progressText.text = hadCount + "/" + danceCount;

        // Example: 3 owned of 12 three-star dances gives "3/12" and 0.25, so the bar aims at a
        // quarter of its full width.
        return ((float)hadCount / (float)danceCount);
    }
    public IEnumerator ImageFillRoutine(float _percent)
    {
        float t = 0.0f;
        RectTransform tempRect = progressImage.rectTransform;
        while (t < 1f)
        {
            tempRect.sizeDelta = new Vector2(Mathf.Lerp(tempRect.rect.width, progressImageDefaultWidth * _percent, 0.6f), tempRect.rect.height);
            t += Time.deltaTime;
            yield return null;
        }
    }
}
