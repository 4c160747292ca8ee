/*
 * A pickup that gives the player back one point of HP and disappears, or just disappears when it
 * reaches the ground.
 */
using UnityEngine;

public class MiniGame_HeartItem : MiniGame_Item
{
    protected override void TouchGroundEvent(Collider2D collision)
    {
        Destroy(gameObject);
    }

    protected override void TouchPlayerEvent(Collider2D collision)
    {
        collision.GetComponent<MiniGame_Player>().RecoverHP();
        Destroy(gameObject);
    }
}
