/*
 * A trigger that destroys bullets, enemies and items as they leave it, so stray objects do not
 * pile up outside its bounds.
 */
using UnityEngine;

public class MiniGame_KillEnemy : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log(collision.gameObject.name + "销毁区域");
        // Matching is by tag only, and other objects pass through untouched.
        switch (collision.gameObject.tag)
        {
            case "Bullet":
                BulletEvent(collision);
                break;
            case "Enemy":
                EnemyEvent(collision);
                break;
            case "Item":
                ItemEvent(collision);
                break;
        }
    }

    private void BulletEvent(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }

    private void EnemyEvent(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }

    private void ItemEvent(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }
}
