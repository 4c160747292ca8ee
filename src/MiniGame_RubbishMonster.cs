/*
 * An enemy that first absorbs a set number of player shots, then charges left with rising speed
 * while its upward speed drains. It takes damage only once it is charging.
 */
using UnityEngine;

public class MiniGame_RubbishMonster : MiniGame_Enemy
{
    public int attackCount = 3;
    public float moveSpeed = 100;
    public float addSpeed = 300;

    public float ySpeed = 330;

    public float friction = 20;

    public GameObject alertArea;

    private bool isAttack;

    private int currentAttackCount;

    private float time = 0.3f;

    public void Notify()
    {
        Destroy(alertArea);
        animator.SetBool("angry", true);

        Wait(() =>
        {
            isAttack = true;
            animator.SetBool("attack", true);
        }, time);

    }

    protected override void MoveAction()
    {
        if (isAttack)
        {
            moveSpeed += Time.deltaTime * addSpeed;
            // Friction is subtracted per call, not per second. Starting from 280 at 20 per step,
            // the upward speed reaches zero after 14 calls.
            ySpeed -= friction;
            rb.velocity = new Vector2(-moveSpeed, ySpeed);
        }
        
    }

    protected override void TouchBullet(Collider2D collision)
    {
        
        MiniGame_Bullet bullet = collision.GetComponent<MiniGame_Bullet>();
        if (bullet.attacker.gameObject.CompareTag("Player"))
        {
            if (!isAttack)
            {
                // Any absorbed hit makes the wind-up before charging last 0.75 s.
                time = 0.75f;
                currentAttackCount++;

                Destroy(collision.gameObject);
                
                // The count must match exactly, so hits during the wind-up push it past
                // attackCount without calling Notify again.
                if (currentAttackCount == attackCount)
                {
                    ySpeed -= 50;
                    moveSpeed += 100;
                    Notify();
                }
            }
            else
            {
                bullet.HitEffect();
                TakeDamage(bullet.damage);
            }

            
        }
    }

    public override void StartAction()
    {
        
    }
}
