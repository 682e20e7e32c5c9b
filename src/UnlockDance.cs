/*
 * Plays a random idle animation each time the object is enabled; two of the three equally likely
 * picks play the same dance, so it comes up two times in three.
 */
using UnityEngine;

public class UnlockDance : MonoBehaviour
{
    public Animator animator;

    private void OnEnable()
    {
        int animation = Random.Range(0, 3);
        if (animation == 0)
        {
            animator.Play("Idle_SexyDance");
        }
        else if (animation == 1)
        {
            animator.Play("Idle_Wave");
        }
        else if (animation == 2)
        {
            animator.Play("Idle_SexyDance");
        }
    }
}
