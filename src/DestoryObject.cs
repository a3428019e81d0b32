/*
 * Destroys its own GameObject delayTime seconds after Start, through a name-based Invoke.
 */
using UnityEngine;

public class DestoryObject : MonoBehaviour
{
    [SerializeField] private float delayTime;

    void Start()
    {
        Invoke("DestroyThis", delayTime);
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}
