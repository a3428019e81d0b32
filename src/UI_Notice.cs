using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 화면 가운데 알림 (카운트다운, 라운드 안내)
/// </summary>
public class UI_Notice : MonoBehaviour
{
    [SerializeField] private Text noticeText;
    [SerializeField] private float moveTime = 0.5f;

    /// <summary>
    /// _moveY 만큼 글자를 위로 옮긴다 (0이면 그대로)
    /// </summary>
    public void SetText(string _text, int _moveY, int _fontSize)
    {
        noticeText.text = _text;
        noticeText.fontSize = _fontSize;
        noticeText.transform.localPosition += Vector3.up * _moveY;
    }

    /// <summary>
    /// moveTime 동안 _from에서 _to로 옮기고 _to에 맞춘다
    /// </summary>
    public IEnumerator Move(Vector2 _from, Vector2 _to)
    {
        float t = 0;
        while (t < moveTime)
        {
            transform.localPosition = Vector2.Lerp(_from, _to, t / moveTime);
            t += Time.deltaTime;
            yield return null;
        }
        transform.localPosition = _to;
    }
}
