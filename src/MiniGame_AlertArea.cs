/*
 * A trigger zone that calls Notify on its linked enemy each time an object tagged Player enters
 * it.
 */
using UnityEngine;

public class MiniGame_AlertArea : MonoBehaviour
{
    public MiniGame_RubbishMonster enemy;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            enemy.Notify();
        }
    }
}
