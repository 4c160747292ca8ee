/*
 * A coin that hops up and falls. An iTween value tween feeds a vertical speed, and Update applies
 * that speed each frame.
 */
using System.Collections;
using UnityEngine;

public class MiniGame_GoldItem : MiniGame_Item
{
    public float ySpeed = 300;
    public float time = 1.5f;
    float currentSpeed = 0;
    private void Start()
    {

        // The speed goes linearly from 300 to -300 over 1.5 s, so the coin peaks at 0.75 s about
        // 112 units up. After the tween ends, it keeps falling at 300 per second.
        iTween.ValueTo(gameObject, new Hashtable()
        {
            { "from",ySpeed },
            { "to",-ySpeed },
            { "easeType",iTween.EaseType.linear },
            { "onUpdate","MoveAction" },
            { "onUpdateTarget",gameObject },
            { "time",time },
        });
    }

    protected override void TouchGroundEvent(Collider2D collision)
    {
        Destroy(gameObject);
    }

    protected override void TouchPlayerEvent(Collider2D collision)
    {
        TakeScore();

        Destroy(gameObject);
    }

    private void MoveAction(float value)
    {
        currentSpeed = value;
    }

    void Update()
    {
        Vector3 v = transform.position;
        v.y += currentSpeed * Time.deltaTime;
        transform.position = v;
    }
}
