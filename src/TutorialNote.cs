/*
 * A component whose Start and Update are both empty.
 */
using UnityEngine;

public class TutorialNote : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }
}
