/*
 * An enemy that hops forward in a loop. StartAction makes it active and jumps. Each landing then
 * stops its horizontal motion and schedules the next jump after time seconds. Before StartAction
 * runs, landing does nothing.
 */
using UnityEngine;

public class MiniGame_BallMonster : MiniGame_Enemy
{
    public float moveSpeed = 150;
    public float height = 400;
    public float time = 0.75f;

    private bool isActive = false;

    private void JumpUP()
    {
        if (isDead)
        {
            return;
        }

        animator.SetBool("isJump", true);
        // Horizontal speed is moveSpeed times negative localScale.x, so a scale of 1 moves left
        // and -1 moves right.
        rb.velocity = new Vector3(moveSpeed * transform.localScale.x * -1, height, 0);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.gameObject.tag)
        {
            case "Ground":
                TouchGround();
                break;
            case "Player":
                break;
        }
    }

    void TouchGround()
    {
        if(isActive == false)
        {
            return;
        }

        animator.SetBool("isJump", false);
        rb.velocity = new Vector3(0, rb.velocity.y);

        Wait(JumpUP, time);
    }

    protected override void MoveAction()
    {
        
    }

    protected override void TouchBullet(Collider2D collision)
    {
        NormalTakeBullet(collision);
    }

    public override void StartAction()
    {
        isActive = true;
        JumpUP();
    }
}
