/*
 * A summoned hopper that kills itself, by taking its own current HP as damage, once its boss is
 * dead.
 */
using UnityEngine;

public class MiniGame_BallMonster_Summon : MiniGame_BallMonster
{
    [HideInInspector]
    public MiniGame_DollMonster boss;

    private void FixedUpdate()
    {
        if(isDead == false && boss.isDead)
        {
            TakeDamage(currentHP);
        }
    }
}
