/*
 * Shows or hides a button's animation by setting the Animator's IsAppear bool to true or false.
 */
using UnityEngine;

public class GameButtonAnimator : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    public void Appear()
    {
        animator.SetBool("IsAppear", true);
    }

    public void DisAppear()
    {
        animator.SetBool("IsAppear", false);
    }
}
