/*
 * Animates the practice result screen each time it is enabled. The counters reset to zero, then a
 * coroutine steps the animator through its stages and counts up the perfect, good and miss totals
 * from the score object. Each hit adds its points to the displayed score and spawns a floating
 * "+points" label. Two button handlers return to Main and one restarts practice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class DancePracticeResult : MonoBehaviour {
    [SerializeField]
    NewRhythmScore rhythmGameScore;
    [SerializeField]
    Text scoreText;
    [SerializeField]
    Text perfectText;
    [SerializeField]
    Text goodText;
    [SerializeField]
    Text missText;
    [SerializeField]
    NewRhythmJudementText newRhythmJudementText;
    [SerializeField]
    Animator practiceResultAnimator;
    private void OnEnable()
    {
        Init();
        StartCoroutine(PracticeResult());
    }
    public void Init()
    {
        // The score text also serves as the running total, since each step parses it back, so it
        // must hold a valid integer before the loop starts.
        scoreText.text = "0";
        perfectText.text = "0";
        goodText.text = "0";
        missText.text = "0";
    }
    public IEnumerator PracticeResult()
    {
        yield return new WaitForSeconds(1.5f);
        practiceResultAnimator.SetTrigger("Next");
        yield return new WaitForSeconds(0.4f);
        // RhythmgameJud holds the counts in the order perfect, good, miss, and PerfectScoreList
        // needs at least RhythmgameJud[0] entries.
        for (int i = 0; i < rhythmGameScore.RhythmgameJud[0]; i++)
        {
            scoreText.text = (int.Parse(scoreText.text) + rhythmGameScore.PerfectScoreList[i]).ToString();
            perfectText.text = (i + 1).ToString();
            NewRhythmJudementText textTemp = Instantiate(newRhythmJudementText, transform);
            // The label floats over one second from 50 below to 200 above a point 300 to the right
            // of the score text.
            textTemp.StartCoroutine(textTemp.MoveAndFade(scoreText.transform.localPosition + (Vector3)(Vector2.right * 300f) + (Vector3)(Vector2.up * -50), scoreText.transform.localPosition + (Vector3)(Vector2.right * 300f) + (Vector3)(Vector2.up * 200), 1f));
            textTemp.JudText.text = "+" + rhythmGameScore.PerfectScoreList[i].ToString();
            textTemp.JudText.fontSize = 100;
            // The delay shrinks by 0.01 s per hit (0.2, 0.19, …), reaches zero at i = 20 and is
            // negative after that, so long runs speed up sharply from there.
            yield return new WaitForSeconds(0.2f - i * 0.01f);
        }
        practiceResultAnimator.SetTrigger("Next");
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < rhythmGameScore.RhythmgameJud[1]; i++)
        {
            scoreText.text = (int.Parse(scoreText.text) + rhythmGameScore.GoodScoreList[i]).ToString();
            goodText.text = (i + 1).ToString();
            NewRhythmJudementText textTemp = Instantiate(newRhythmJudementText, transform);
            // Good labels are set to black, while perfect labels keep the prefab's colour.
            textTemp.JudText.color = Color.black;
            textTemp.StartCoroutine(textTemp.MoveAndFade(scoreText.transform.localPosition + (Vector3)(Vector2.right * 300f) + (Vector3)(Vector2.up * -50), scoreText.transform.localPosition + (Vector3)(Vector2.right * 300f) + (Vector3)(Vector2.up * 200), 1f));
            textTemp.JudText.text = "+" + rhythmGameScore.GoodScoreList[i].ToString();
            textTemp.JudText.fontSize = 100;
            yield return new WaitForSeconds(0.2f - i * 0.01f);
        }
        practiceResultAnimator.SetTrigger("Next");
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < rhythmGameScore.RhythmgameJud[2]; i++)
        {
            // Misses only advance their own counter; they add no score and spawn no label.
            missText.text = (i+1).ToString();
            // This delay reaches zero at the eleventh miss (i = 10).
            yield return new WaitForSeconds(0.1f - i * 0.01f);
        }
        practiceResultAnimator.SetTrigger("Next");
    }
    public void ToHome()
    {
        // The interstitial shows only while the HadTutorial flag is false.
        if(!ObscuredPrefs.GetBool("HadTutorial"))
        {
            MoPubAdManager.Instance.ShowInterstitialAd();
        }
        SceneMove.SceneChange_s("Main");
    }
    public void Retry()
    {
        SceneMove.SceneChange_s("DancePractice");
    }

    public void DiffrentDanceChoice()
    {
        MoPubAdManager.Instance.ShowInterstitialAd();
        HomeBeforeSceneControl.openDance = true;
        SceneMove.SceneChange_s("Main");
    }
}
