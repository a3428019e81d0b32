using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 판정 점수 글자: 올라가며 흐려지고 사라진다
/// </summary>
public class NewRhythmJudementText : MonoBehaviour
{
    [SerializeField] private Text judText;

    public Text JudText
    {
        get { return judText; }
    }

    /// <summary>
    /// _time 동안 _from에서 _to로 옮기며 투명해지고, 끝나면 스스로 지운다
    /// </summary>
    public IEnumerator MoveAndFade(Vector3 _from, Vector3 _to, float _time)
    {
        float t = 0;
        while (t < _time)
        {
            transform.localPosition = Vector3.Lerp(_from, _to, t / _time);
            judText.color = new Color(judText.color.r, judText.color.g, judText.color.b, 1f - t / _time);
            t += Time.deltaTime;
            yield return null;
        }
        Destroy(gameObject);
    }
}
