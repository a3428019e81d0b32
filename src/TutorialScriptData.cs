/*
 * Pairs a tutorial bubble object with a hadNext flag, serializable for Inspector editing.
 */
using UnityEngine;

[System.Serializable]
public struct TutorialScriptData
{
    public GameObject tutorialBubble;
    public bool hadNext;
}
