/*
 * Fills the lesson-fail screen each time it is enabled. It shows the three lesson dances' icons,
 * names and stars, an overall progress percentage, and a clear or fail marker for each pattern.
 * ProgressFill first marks every slot as failed. Only if the first pattern was finished does it
 * mark that slot clear and animate each following bar, turning a slot clear when its pattern
 * reached 1.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class SoloResult_Fail : MonoBehaviour
{
    [SerializeField]
    DanceSoloControl danceSoloControl;
    [SerializeField]
    NewRhythmControl rhytymGameControl;
    [SerializeField]
    Image[] progressBar;
    [SerializeField]
    Image[] iconFill;
    [SerializeField]
    Text[] clearText;

    [Header("DanceData")]
    [SerializeField]
    Image[] danceIcon;
    [SerializeField]
    Text[] danceName;
    LanguageTransText[] danceTransText;
    [SerializeField]
    UI_Stars[] uI_Stars;

    [Header("AWA")]
    [SerializeField]
    Text percentageText;

    [Header("IPAD")]
    [SerializeField]
    Animator ipadResultBackground;
    private void OnEnable()
    {
        Init();
        StartCoroutine(ProgressFill());
    }
    public void Init()
    {
        danceTransText = new LanguageTransText[3];
        DanceData _data;
        for (int i = 0; i < 3; i++)
        {
            _data = DanceDataContainer.SearchDance(danceSoloControl.SoloDanceNum[i]);
            danceIcon[i].sprite = IconContainer.GetDanceIcon(_data.num);
            danceTransText[i] = new LanguageTransText(danceName[i], _data.name_k, _data.name_e);
            uI_Stars[i].SetStarCount(_data.star);
        }
    }
    public IEnumerator ProgressFill()
    {
        float[] progress = rhytymGameControl.GetPatternProgress();
        float percentage = 0;
        for (int i = 0; i < progress.Length; i++)
        {
            // Each pattern adds 30% of its progress: progress 1, 1 and 0 gives 0.6, shown as 60%.
            percentage += progress[i] * 0.3f;
        }
        percentageText.text = ((int)(percentage * 100)).ToString() + "%";
        float _per = 0;
        for (int i = 0; i < iconFill.Length; i++)
        {
            Fail(i);
        }
        yield return new WaitForSeconds(0.5f);

        if (progress[0] == 1)
        {
            Clear(0);
            yield return new WaitForSeconds(0.5f);
            // progress needs one more entry than progressBar, because bar i-1 shows pattern i and
            // pattern 0 has only its icon.
            for (int i = 1; i < progressBar.Length + 1; i++)
            {
                _per = 0;
                // _per grows by frame time, so filling to a progress of 1 takes about one second;
                // Lerp from 0 to 1 makes fillAmount equal _per.
                while (_per < progress[i])
                {
                    progressBar[i - 1].fillAmount = Mathf.Lerp(0, 1f, _per);
                    yield return null;
                    _per += Time.deltaTime;
                    // For a finished pattern, Clear(i) repeats on each frame once _per passes
                    // 0.98, so iconFill and clearText need an entry for every pattern.
                    if (_per >= 0.98f && progress[i] == 1)
                    {
                        Clear(i);
                    }
                }
            }
        }
    }

    public void Clear(int _index)
    {
        iconFill[_index].color = new Color32(41, 186, 255, 255);
        clearText[_index].color = new Color32(41, 186, 255, 255);
        clearText[_index].text = "CLEAR";
    }
    public void Fail(int _index)
    {
        iconFill[_index].color = new Color32(116, 116, 116, 255);
        clearText[_index].color = new Color32(116, 116, 116, 255);
        clearText[_index].text = "FAIL";
    }
}
