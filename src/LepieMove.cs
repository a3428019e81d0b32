/*
 * Drives the player character by mouse or touch drag. Pressing starts the walk sound and switches
 * the repeat value to 3004. Holding moves the character at a fixed speed in the drag direction,
 * and releasing stops it and restores the home dance.
 */
using UnityEngine;

public class LepieMove : MonoBehaviour
{
    [SerializeField]
    private LepieDanceTest lepie;
    [SerializeField]
    private Rigidbody lepieRigidbody;

    private Vector3 direction;

    private Vector2 startTouch = new Vector2();
    private Vector2 endTouch = new Vector2();

    private void Start()
    {
        lepie.SetRepeat(LepieDanceTest.GetHomeDanceValue);
    }

    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SoundControl.PlaySound(E_SoundType.Walk);
            startTouch = Input.mousePosition;
            lepie.StopDance();
            lepie.SetRepeat(3004);
        }
        if (Input.GetMouseButton(0))
        {
            endTouch = Input.mousePosition;
            // The vector is start minus current, so the character moves opposite to the pointer's
            // travel; screen x maps to world x and screen y to world z.
            direction = new Vector3(startTouch.x - endTouch.x, 0, startTouch.y - endTouch.y);
            // When the pointer has not moved, the vector is zero and normalizing keeps it zero, so
            // the velocity becomes zero.
            direction = direction.normalized;

            lepie.transform.LookAt(lepie.transform.position + direction);
            lepieRigidbody.velocity = direction * 15f;
        }
        if (Input.GetMouseButtonUp(0))
        {
            startTouch = Vector2.zero;
            endTouch = Vector2.zero;
            lepieRigidbody.velocity = Vector3.zero;
            lepie.StopDance();
            lepie.SetRepeat(LepieDanceTest.GetHomeDanceValue);
            SoundControl.StopSound(E_SoundType.Walk);
        }
    }
}
