/*
 * Each frame, moves the note along x by a sine arch of the slider value, from 0 up to maxHeigh
 * near the middle. Mathf.Lerp clamps the negative sine at the end to 0.
 */
using UnityEngine;

public class NewCurveDrageNote : TutorialDrag
{
    [SerializeField] private RectTransform dragNoteRecttransform;
    [SerializeField] private float mutiple = 1.03f;
    [SerializeField] private float maxHeigh = -180f;
    void Update()
    {
        dragNoteRecttransform.localPosition = Vector3.right * Mathf.Lerp(0, maxHeigh, Mathf.Sin(mutiple * Mathf.Lerp(0, Mathf.PI, slider.value)));
    }
}
