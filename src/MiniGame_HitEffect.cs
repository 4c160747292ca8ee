/*
 * Destroys its own GameObject once the current state on the Animator's base layer finishes
 * playing.
 */
using UnityEngine;

public class MiniGame_HitEffect : MonoBehaviour
{
    private Animator animator;
    private AnimatorStateInfo animatorStateInfo;

    void Awake()
    {
        animator = this.GetComponent<Animator>();
    }
    private void Update()
    {
        animatorStateInfo=animator.GetCurrentAnimatorStateInfo(0);
        // normalizedTime reaches 1.0 when one full play of the state ends, so the object lives for
        // exactly one pass.
        if(animatorStateInfo.normalizedTime>=1.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
