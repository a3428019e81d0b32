/*
 * Turns the character model around the up axis with horizontal drags, and treats a press that
 * moves 2 pixels or less as a tap that clicks closeButton on release. isClose is set on press or
 * drag start, cleared once the drag strays more than 2 pixels from its first point, and checked in
 * Update when the mouse is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LepieRotate : MonoBehaviour ,IBeginDragHandler, IDragHandler , IPointerDownHandler
{
    [SerializeField]
    private Transform lepie;
    [SerializeField]
    private Button closeButton;

    private Vector2 startVector;
    private Vector2 endVector;

    private Vector2 realStartVector;
    private Vector2 realEndVector;

    private PointerEventData lastPointerEvent;
    private bool isClose;

    private void OnDisable()
    {
        // Resets the rotation when the view is hidden, so it opens facing forward again.
        lepie.transform.rotation = Quaternion.identity;
    }

    public void Update()
    {
        if(Input.GetMouseButtonUp(0))
        {
            if (isClose)
            {
                closeButton.OnPointerClick(lastPointerEvent);
                isClose = false;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isClose = true;
        startVector = eventData.position;
        realStartVector = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        endVector = eventData.position;
        // Rotates by the change since the last drag event: a 100 pixel move to the right gives an
        // angle argument of -0.5.
        lepie.RotateAround(Vector3.up, (endVector.x - startVector.x) * -0.005f);
        // Compares with the drag's first point, not the last event, so a slow drag still cancels
        // the tap once the total passes 2 pixels.
        if (Mathf.Abs(endVector.x - realStartVector.x) > 2)
        {
            isClose = false;
        }
        lastPointerEvent = eventData;
        // Makes the next event's rotation use only its own movement.
        startVector = endVector;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        lastPointerEvent = eventData;
        isClose = true;
    }
}
