/*
 * An enemy that walks forward and sends its head flying off. After StartAction, MoveAction pushes
 * the body at moveSpeed in its facing direction. After moveTime, Separate detaches the head and
 * tweens it forward and up, destroying it at the end. From then on, the body's horizontal speed
 * falls by friction and its vertical speed by gravity on each step. Any contact with a bullet, the
 * ground or the player calls Bomb, which spawns the explosion and destroys the head and the body.
 */
using System.Collections;
using UnityEngine;

public class MiniGame_BombMonster : MiniGame_Enemy
{
    public float moveTime = 1.5f;
    public float separateDistance = 150;
    public float separateHeight = 30;
    public float separateTime = 1.5f;
    public GameObject head;
    public GameObject explosionEffect;
    public float moveSpeed = 300;
    public float gravity = 10;
    public float friction = 5;

    private Vector2 speed;
    private bool isSeparate = false;
    private bool isActive = false;

    protected override void MoveAction()
    {
        if (isActive == false)
        {
            return;
        }

        // Facing comes from localScale.x: a scale of 1 moves left and -1 moves right.
        Vector3 scale = transform.localScale;

        if (isSeparate)
        {
            // Friction lowers moveSpeed itself, so with 300 and 5 the body stops after 60 steps;
            // the clamp keeps it from reversing.
            moveSpeed -= friction;
            if (moveSpeed < 0)
            {
                moveSpeed = 0;
            }
            speed.x = moveSpeed * scale.x * -1;
            // speed.y starts at 0, so the fall speeds up by gravity on each step.
            speed.y -= gravity;
            rb.velocity = speed; 
        }
        else
        {
            rb.velocity = new Vector2(moveSpeed * scale.x * -1, 0);
        }
        
    }

    protected override void TouchBullet(Collider2D collision)
    {
        Bomb();
    }

    protected override void TouchGround(Collider2D collision)
    {
        base.TouchGround(collision);
        Bomb();
    }

    protected override void TouchPlayer(Collider2D collision)
    {
        base.TouchGround(collision);
        Bomb();
    }

    protected void Bomb()
    {
        // The explosion is spawned under this object and then moved to the background, so it
        // outlives this object's destruction below.
        var gameObj = Instantiate(explosionEffect, transform);
        gameObj.transform.SetParent(controller.background);

        var pos = gameObj.transform.localPosition;
        // Places the explosion 45 local units above the body's position.
        pos.y += 45;
        gameObj.transform.localPosition = pos;

        // After Separate the head is no longer a child, so it must be destroyed on its own.
        Destroy(head);
        Destroy(gameObject);
    }

    void Separate()
    {
        isSeparate = true;
        // Moving the head to the background detaches it from the body's motion before it is
        // tweened.
        head.transform.SetParent(controller.background);
        Vector3 headPosition = transform.position;
        Vector3 scale = transform.localScale;
        // Target is separateDistance ahead in the facing direction and separateHeight higher; at
        // scale 1 with the defaults, 150 left and 30 up.
        Vector3 moveTo = new Vector3(headPosition.x + separateDistance * scale.x * -1, headPosition.y + separateHeight);

        iTween.MoveTo(head, new Hashtable {
            { "position", moveTo },
            { "easeType", iTween.EaseType.linear },
            { "time", separateTime },
            { "onComplete", "SeparateEnd" },
            { "onCompleteTarget", gameObject }
        });
    }

    void SeparateEnd()
    {
        Destroy(head);
    }

    public override void StartAction()
    {
        isActive = true;
        Wait(()=> {
            Separate();
        }, moveTime);
    }
}
