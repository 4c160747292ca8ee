/*
 * A spawned enemy that faces the player, appears, then after a short pause dives at the player's
 * position and fades out. It also dies as soon as its boss does.
 */
using System;
using UnityEngine;

public class MiniGame_GhostMonster_Summon : MiniGame_Enemy
{
    private Transform playerTransform;

    [HideInInspector]
    public MiniGame_DollMonster boss;

    private void Start()
    {
        playerTransform = GameObject.FindWithTag("Player").transform;

        CheckScale();
        

        Appear(() =>
        {
            Wait(() =>
            {
                CheckScale();
                // The player's position is read once here, so the dive aims at where the player
                // was, not where the player moves to.
                FallAttack(playerTransform.position, () =>
                {
                    DeadFadeOut();
                });
            }, 0.5f);
        }, 1.5f);

    }

    private void CheckScale()
    {
        if (playerTransform.position.x > transform.position.x)
        {
            // The scale is only ever flipped to -1. When the player is to the left, the existing
            // scale is kept.
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    private void FallAttack(Vector3 targetPos, Action action)
    {
        callback = action;

        MoveTo(targetPos, 1, action, false);
    }

    protected override void MoveAction()
    {
        if (!isDead && boss.isDead)
        {
            // Deals the enemy its whole remaining HP, so it dies along with its boss.
            TakeDamage(currentHP);
        }
    }

    protected override void TouchBullet(Collider2D collision)
    {
        NormalTakeBullet(collision);
    }
    
    public override void StartAction()
    {
        
    }
}
