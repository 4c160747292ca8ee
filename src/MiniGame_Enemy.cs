/*
 * Gives the mini-game's enemies a shared life. MoveAction runs every physics step, and StartAction
 * runs once, the first time the enemy's trigger meets a MiniGame_SceneArea. Trigger contacts go by
 * the other collider's tag to TouchBullet, TouchGround or TouchPlayer. Damage takes currentHP down
 * to no less than zero; at zero the enemy is marked dead, plays deadClip, leaves its drop item on
 * the background and fades out over a second before it is destroyed. Appear and MoveTo share one
 * callback slot, which ExecuteCallback empties and runs when their tween ends.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the mini-game's enemies: starts acting when it first comes on screen, takes the player's
/// bullets, and fades out when its HP is gone, dropping what it carries.
/// </summary>
public abstract class MiniGame_Enemy : MiniGame_Character
{
    [HideInInspector]
    public bool isDead;
    [HideInInspector]
    public Image img;
    // 掉落物
    public GameObject dropItem;

    /// <summary>
    /// Holds the action of the latest Appear or MoveTo. Starting another one before the first ends
    /// replaces the stored action.
    /// </summary>
    protected Action callback;

    private bool isStarted;

    protected override void Awake()
    {
        base.Awake();
        img = GetComponent<Image>();
    }

    private void FixedUpdate()
    {
        MoveAction();
    }

    protected abstract void MoveAction();

    protected abstract void TouchBullet(Collider2D collision);

    public abstract void StartAction();

    protected virtual void TouchGround(Collider2D collision)
    {
    }

    protected virtual void TouchPlayer(Collider2D collision)
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // 进入画面时开始行动
        if (!isStarted && collision.GetComponent<MiniGame_SceneArea>() != null)
        {
            isStarted = true;
            StartAction();
        }

        switch (collision.tag)
        {
            case "Bullet":
                TouchBullet(collision);
                break;
            case "Ground":
                TouchGround(collision);
                break;
            case "Player":
                TouchPlayer(collision);
                break;
        }
    }

    protected void NormalTakeBullet(Collider2D collision)
    {
        MiniGame_Bullet bullet = collision.GetComponent<MiniGame_Bullet>();
        // Only bullets whose attacker is tagged Player do harm; a touch from any other bullet has
        // no effect. The colliding object is taken to carry a MiniGame_Bullet.
        if (bullet.attacker.CompareTag("Player"))
        {
            bullet.HitEffect();
            TakeDamage(bullet.damage);
        }
    }

    public override void TakeDamage(int damage)
    {
        if (isDead) return;
        // With currentHP 3 and damage 5, HP becomes max(-2, 0) = 0 and the enemy dies. The isDead
        // check above stops later hits from playing the clip or dropping the item again.
        currentHP = Math.Max(currentHP - damage, 0);
        if (currentHP == 0)
        {
            isDead = true;
            PlayClip(deadClip);
            DeadCallback();
        }
    }

    protected override void DeadCallback()
    {
        if (dropItem != null)
        {
            // The item is spawned under the enemy so it starts at the enemy's place. It is then
            // moved to the background at that world position, so destroying the enemy doesn't take
            // the item with it.
            GameObject item = Instantiate(dropItem, transform);
            item.transform.SetParent(controller.background);
        }
        DeadFadeOut();
    }

    protected void Appear(Action action, float time)
    {
        callback = action;
        iTween.ValueTo(gameObject, new Hashtable {
            { "from", 0f }, { "to", 1f }, { "easeType", iTween.EaseType.linear },
            { "onUpdate", "FadeOut" }, { "onUpdateTarget", gameObject },
            { "onComplete", "ExecuteCallback" }, { "onCompleteTarget", gameObject }, { "time", time }
        });
    }

    protected void DeadFadeOut()
    {
        // 停止正在进行的移动，淡出后销毁
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, new Hashtable {
            { "from", img.color.a }, { "to", 0f }, { "easeType", iTween.EaseType.linear },
            { "onUpdate", "FadeOut" }, { "onUpdateTarget", gameObject },
            { "onComplete", "DeadFadeOutComplete" }, { "onCompleteTarget", gameObject }, { "time", 1f }
        });
    }

    private void DeadFadeOutComplete()
    {
        Destroy(gameObject);
    }

    protected void MoveTo(Vector3 position, float time, Action action, bool isLocal)
    {
        callback = action;
        iTween.MoveTo(gameObject, new Hashtable {
            { "position", position }, { "isLocal", isLocal }, { "easeType", iTween.EaseType.linear },
            { "onComplete", "ExecuteCallback" }, { "onCompleteTarget", gameObject }, { "time", time }
        });
    }

    protected void FadeOut(float value)
    {
        img.color = new Color(img.color.r, img.color.g, img.color.b, value);
    }

    protected void ExecuteCallback()
    {
        // The slot is cleared before the call, so an action that starts another tween keeps the
        // new callback it sets.
        Action action = callback;
        callback = null;
        action?.Invoke();
    }
}
