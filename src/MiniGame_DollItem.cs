/*
 * Moves the item along a vertical arc until it touches ground. When the player touches it, it adds
 * score, ends the mini game as a success through the tagged controller, and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_DollItem : MiniGame_Item
{
    private bool isGround;
    public float ySpeed = 300;
    public float gravity = 100;

    protected override void TouchGroundEvent(Collider2D collision)
    {
        isGround = true;
    }

    protected override void TouchPlayerEvent(Collider2D collision)
    {
        TakeScore();
        GameObject.FindGameObjectWithTag("Controller").GetComponent<MiniGame_Controller>().GameOverSuccess();
        Destroy(gameObject);
    }

    void Update()
    {
        if (isGround)
        {
            return;
        }
        Vector3 pos = transform.localPosition;
        pos.y += ySpeed * Time.deltaTime;

        // Gravity lowers ySpeed by 100 per second, so an item starting at 300 rises for 3 seconds
        // before it falls.
        ySpeed -= Time.deltaTime * gravity;
        transform.localPosition = pos;
    }
}
