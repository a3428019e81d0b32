/*
 * Counts the shown score toward a new value. A call made during a count only moves goalScore,
 * which the running loop chases. SetText shows a value at once and makes it the start of the next
 * count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UI_ScoreText : MonoBehaviour

{
    int beforeScore = 0;
    int goalScore = 0;
    int shownScore = 0;
    [SerializeField] Text scoreText;

    bool isRoutine;
    [SerializeField] float routineTime = 1;
    public void SetScoreText(int _score)
    {
        goalScore = _score;
        if (!isRoutine)
        {
            StartCoroutine(SetScoreTextRoutine(_score));
        }
    }
    public void SetText(int _score)
    {
        beforeScore = _score;
        scoreText.text = _score.ToString();
    }
    IEnumerator SetScoreTextRoutine(int _score)
    {
        isRoutine = true;
        float t = 0;
        shownScore = beforeScore;
        while (t < routineTime)
        {
            // From 0 to 100 it shows 60, 84, 93, 97, 98, 99; int truncation can hold it at 99, so
            // the exact goal is set after routineTime.
            shownScore = (int)Mathf.Lerp(shownScore, goalScore, 0.6f);
            scoreText.text = shownScore.ToString();
            if(shownScore == goalScore)
            {
                break;
            }
            t += Time.deltaTime;
            yield return null;
        }
        scoreText.text = goalScore.ToString();
        beforeScore = goalScore;
        isRoutine = false;
    }
    
}
