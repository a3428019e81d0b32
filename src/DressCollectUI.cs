/*
 * Shows collection progress for one dress kind: SetUI stores the kind, fills the progress text and
 * bar, and sets a Korean or English kind label. Init, run from Awake, subscribes Restore to
 * DressBoughtData.DressBuyEvent, so each dress purchase redraws the last shown kind, and OnDestroy
 * removes that handler. Kinds 0 to 3 are cast to E_Dress for the item lookup, while any kind of 4
 * or more shows 0/0 with an empty bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DressCollectUI : CollectUI
{
    /// <summary>
    /// Kind last passed to SetUI, redrawn by Restore after a purchase; it is 0 until SetUI first
    /// runs.
    /// </summary>
    private int now;

    public void Awake()
    {
        Init();
    }

    /// <summary>
    /// Removes the purchase handler added in Init so the static event no longer calls into this
    /// destroyed UI.
    /// </summary>
    public new void OnDestroy()
    {
        DressBoughtData.DressBuyEvent -= Restore;
    }

    public override void Init()
    {
        base.Init();
        DressBoughtData.DressBuyEvent += Restore;
    }

    /// <summary>
    /// Languages other than Korea and English leave the label unchanged, and kinds outside 0 to 3
    /// get a placeholder message.
    /// </summary>
    public override void SetKindText(int _kind)
    {
        switch (LanguageContainer.NowLanguage)
        {
            case E_Language.Korea:
                if (_kind == 0)
                {
                    kindText.text = "모자 수집량";
                }
                else if (_kind == 1)
                {
                    kindText.text = "옷 수집량";
                }
                else if (_kind == 2)
                {
                    kindText.text = "신발 수집량";
                }
                else if (_kind == 3)
                {
                    kindText.text = "악세서리 수집량";
                }
                else
                {
                    kindText.text = "나중을 기대해 주세요!";
                }
                break;
            case E_Language.English:
                if (_kind == 0)
                {
                    kindText.text = "Collection of hats";
                }
                else if (_kind == 1)
                {
                    kindText.text = "Collection of cloths";
                }
                else if (_kind == 2)
                {
                    kindText.text = "Collection of shoes";
                }
                else if (_kind == 3)
                {
                    kindText.text = "Collection of accessory";
                }
                else
                {
                    kindText.text = ":)";
                }
                break;
        }
        
    }

    public override void SetUI(int _kind)
    {
        now = _kind;
        // SetProgressText writes the count text and returns the filled fraction, which
        // SetProgressImage then uses for the bar.
        SetProgressImage(SetProgressText(_kind), true);
        SetKindText(_kind);
    }

    public void Restore()
    {
        SetUI(now);
    }

    public override float SetProgressText(int _kind)
    {
        // Kinds 4 and up skip the data lookup and report 0/0 with a zero fraction.
        if (_kind >= 4)
        {
            progressText.text = "0/0";
            return 0;
        }

        int hadDress = DressBoughtData.GetHadDressCount(_kind);
        // The total is a float so the division below is fractional: 3 owned out of 12 items gives
        // 0.25 and the text 3/12.
        float dressTotal = DressDataContainer.GetData((E_Dress)_kind).Items.Length;

        // If Items is empty the float division by zero yields NaN or infinity rather than
        // throwing.
        float progress = hadDress / dressTotal;

        progressText.text = hadDress + "/" + dressTotal;

        return progress;
    }

    /// <summary>
    /// Moves the bar width 60% of the remaining gap toward progressImageDefaultWidth times the
    /// fraction each frame, for about one second, keeping the height. With a default width of 200
    /// and 0.5, the target is 100, and a bar starting at 0 goes to 60, then 84, then about 94.
    /// </summary>
    public IEnumerator ImageFillRoutine(float _percent)
    {
        float t = 0;
        RectTransform tempRect = progressImage.rectTransform;
        while (t < 1)
        {
            tempRect.sizeDelta = new Vector2(Mathf.Lerp(tempRect.rect.width, progressImageDefaultWidth * _percent, 0.6f), tempRect.rect.height);
            t += Time.deltaTime;
            yield return null;
        }
    }
}
