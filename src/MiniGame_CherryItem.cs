/*
 * A collectible that bobs up and down in place. When the player touches it, it adds score and
 * vanishes; touching ground does nothing.
 */
using System.Collections;
using UnityEngine;

public class MiniGame_CherryItem : MiniGame_Item
{
    public float moveSpeed = 5;
    public float height = 10;
    private float lastValue;

    private void Start()
    {
        // The tween value swings between height and -height every half second and ping-pongs
        // forever; MoveAction turns each change into motion.
        iTween.ValueTo(gameObject, new Hashtable {
            { "from", height },
            { "to", -height },
            { "easeType", iTween.EaseType.linear },
            { "loopType", iTween.LoopType.pingPong },
            { "onUpdate", "MoveAction" },
            { "onUpdateTarget", gameObject },
            { "time", 0.5f }
        });
    }

    protected override void TouchPlayerEvent(Collider2D collision)
    {
        TakeScore();
        Destroy(gameObject);
    }

    protected override void TouchGroundEvent(Collider2D collision)
    {
        
    }

    void MoveAction(float value)
    {
        Vector3 pos = transform.position;
        // Adds the change since the last update, times moveSpeed, so the item swings around its
        // own spot.
        pos.y += (value - lastValue) * moveSpeed;
        // Storing the value makes the next step a difference: with 10 then 8 and moveSpeed 5, y
        // drops by 10.
        lastValue = value;
        transform.position = pos;
    }
}
