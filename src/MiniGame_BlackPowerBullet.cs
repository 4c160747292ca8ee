/*
 * A bullet with its own gravity that plays HitEffect when it touches ground.
 */
using UnityEngine;

public class MiniGame_BlackPowerBullet : MiniGame_Bullet
{
    [HideInInspector]
    public float xSpeed;
    private float ySpeed;
    public float gravity = 10;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Ground"))
        {
            HitEffect();
        }
    }

    public override void Invalidate()
    {
        
    }

    protected override void MoveEvent()
    {
        // ySpeed starts at 0 and drops by gravity on each call: with gravity 10 the vertical
        // velocity goes -10, -20, -30.
        ySpeed -= gravity;
        rb.velocity = new Vector2(xSpeed, ySpeed);
    }
}
