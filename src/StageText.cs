/*
 * Shows "STAGE n CLEAR" with n as the current stage minus one, e.g. current stage 5 shows "STAGE 4
 * CLEAR". It refreshes on enable and on StageUpEvent, subscribing in Awake and unsubscribing in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageText : MonoBehaviour
{
    [SerializeField] private Text stageText;

    public void Awake()
    {
        StageDataContainer.StageUpEvent += SetText;
    }

    public void OnDestroy()
    {
        StageDataContainer.StageUpEvent -= SetText;
    }

    public void OnEnable()
    {
        SetText();
    }

    public void SetText()
    {
        stageText.text = "STAGE " + (StageDataContainer.GetNowStage() - 1) + " CLEAR";
    }
}
