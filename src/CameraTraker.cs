/*
 * Each frame moves this transform 40% of the way toward the target's local position plus (0, 13,
 * 30).
 */
using UnityEngine;

public class CameraTraker : MonoBehaviour
{
    [SerializeField]
    private Transform target;

    private void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target.localPosition + new Vector3(0f, 13f, 30f), 0.4f);
    }
}
