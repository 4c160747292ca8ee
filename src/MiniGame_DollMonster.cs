/*
 * Runs a three-stage boss fight. Each stage is an endless chain of fade-out, reposition, fade-in,
 * wait and attack steps, and each step receives the next one as a callback. Reclusive,
 * TopMoveAttack and FallAttack store that callback in the shared callback field, and a tween's
 * completion runs it later, so a newer call replaces an unfinished continuation. TouchBullet
 * compares the HP ratio with the current stage and calls StartStage, which stops this object's
 * tweens and starts the new stage's loop after 1.5 seconds. StartAction begins the fight: it locks
 * the player during the controller's GoToLastScreen, then lifts protection and starts stage 1.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_DollMonster : MiniGame_Enemy
{
    public Transform firePoint;
    public GameObject ghostSummon;
    public GameObject ballSummon;
    /// <summary>
    /// Holds 0 before the fight and 1 to 3 afterwards. TouchBullet compares against it, so each
    /// stage starts only when it is first entered.
    /// </summary>
    private int stage = 0;
    /// <summary>
    /// Bullets are ignored while this is set, from Start until StartAction's screen transition
    /// ends.
    /// </summary>
    private bool isProtected;
    private Vector3 originalPos;
    private Vector3 topLeft;
    private Vector3 topRight;
    private Vector3 bottomLeft;
    private Vector3 bottomRight;
    /// <summary>
    /// Counts volleys fired during one TopMoveAttack and is reset at the start of each one.
    /// </summary>
    private int attackCount = 0;
    /// <summary>
    /// Flips on each Stage_1_Event, so the two stage-1 patterns alternate.
    /// </summary>
    private bool modeSwitch;
    private MiniGame_Player player;

    void Start()
    {
        isProtected = true;
        // The boss starts fully transparent.
        img.color = new Color(1, 1, 1, 0);
        originalPos = transform.localPosition;
        player = GameObject.FindWithTag("Player").GetComponent<MiniGame_Player>();
        // The corners form a 1000 by 300 box whose bottom-right corner is the start position. For
        // example, originalPos (0,0) gives topLeft (-1000,300), topRight (0,300) and bottomLeft
        // (-1000,0).
        topLeft = new Vector3(originalPos.x - 1000, originalPos.y + 300);
        topRight = new Vector3(originalPos.x, originalPos.y + 300);
        bottomLeft = new Vector3(originalPos.x - 1000, originalPos.y);
        bottomRight = originalPos;
        transform.localPosition = bottomRight;
    }

    private void Stage_3_Event()
    {
        // Fades out, resets to bottomRight with normal facing, calls Appear with 1.5f, and then
        // starts the stage-3 cycle after one more second.
        Reclusive(() =>
        {
            transform.localPosition = bottomRight;
            transform.localScale = new Vector3(1, 1, 1);
            Appear(() =>
            {
                Wait(() => 
                {
                    Stage_3_Mode();
                }, 1f);
            }, 1.5f);
        });
    }
    /// <summary>
    /// Selects the next stage-3 pattern and cycles through 0, 1, 2, 0 and so on.
    /// </summary>
    int stage_3_count = 0;
    private void Stage_3_Mode()
    {
        if (stage_3_count == 0)
        {
            Stage_3_Mode_1();
        }
        else if (stage_3_count == 1)
        {
            Stage_3_Mode_2();
        }
        else if (stage_3_count == 2) 
        {
            Stage_3_Mode_3();
        }
        // Example: after pattern 2 runs, the count becomes 3 and wraps back to 0.
        stage_3_count++;
        if (stage_3_count > 2)
        {
            stage_3_count = 0;
        }
    }

    private void Stage_3_Mode_1()
    {
        // Fires three balls at 1, 3 and 5 seconds, then picks the next pattern at 8 seconds.
        Wait(CreateBallSummonMonster, 1f);
        Wait(CreateBallSummonMonster, 3f);
        Wait(CreateBallSummonMonster, 5f);
        Wait(Stage_3_Mode, 8f);
    }

    private void Stage_3_Mode_2()
    {
        // Summons five ghosts, one per second, at offsets measured left of topRight.
        Vector3 pos = topRight;
        Wait(()=> CreateSummonGhostMonster(new Vector3(pos.x - 300, pos.y + 100)), 1f);
        Wait(() => CreateSummonGhostMonster(new Vector3(pos.x - 400, pos.y)), 2f);
        Wait(() => CreateSummonGhostMonster(new Vector3(pos.x - 100, pos.y - 100)), 3f);
        Wait(() => CreateSummonGhostMonster(new Vector3(pos.x - 500, pos.y - 50)), 4f);
        Wait(() => CreateSummonGhostMonster(new Vector3(pos.x - 350, pos.y - 250)), 5f);
        Wait(Stage_3_Mode, 8f);
    }

    private void Stage_3_Mode_3()
    {
        Vector3 pos = topRight;
        // Adds two ghosts on top of the Mode_1 ball schedule. Mode_1 also schedules the return to
        // Stage_3_Mode at 8 seconds without passing through the counter again.
        Wait(() => CreateSummonGhostMonster(new Vector3(pos.x - 300, pos.y + 100)), 1.5f);
        Wait(() => CreateSummonGhostMonster(new Vector3(pos.x - 100, pos.y - 100)), 3.5f);
        Stage_3_Mode_1();
    }

    private void CreateBallSummonMonster() 
    {
        GameObject bo = Instantiate(ballSummon);
        bo.GetComponent<MiniGame_BallMonster_Summon>().boss = this;
        // The corners are local to the parent, so the spawn point is converted to world space. The
        // ball lands 50 left and 100 below it.
        Vector3 worldPos = transform.parent.TransformPoint(bottomRight);
        bo.transform.position = new Vector3(worldPos.x - 50, worldPos.y - 100, 1);
        // Reparented after positioning. SetParent keeps the world position by default.
        bo.transform.SetParent(controller.background);
    }

    /// <summary>
    /// 0 means a fall from the right and 1 a fall from the left; Stage_2_Mode increments it. At 2
    /// the ghost pattern runs and then resets it to 0. Larger values do nothing.
    /// </summary>
    int stage_2_count = 0;
    private void Stage_2_Event()
    {
        if (stage_2_count == 0)
        {
            Vector3 move = new Vector3(topRight.x, topRight.y - 100, 1);
            Stage_2_Mode(move, 1);
            return;
        }
        if (stage_2_count == 1)
        {
            Vector3 move = new Vector3(topLeft.x, topLeft.y - 100, 1);
            Stage_2_Mode(move, -1);
            return;
        }
        if (stage_2_count == 2)
        {
            Stage_2_Mode_2();
            return;
        }
    }

    private void Stage_2_Mode_2()
    {
        Vector3[] points = new Vector3[] { 
            new Vector3(topLeft.x, topLeft.y - 250, 1),
            new Vector3(topLeft.x + 150, topLeft.y - 150, 1),
            new Vector3(topRight.x - 150, topRight.y - 250, 1)};
        // Appears at topRight, summons three ghosts at fixed points, makes a fall attack 5 seconds
        // later, and then restarts stage 2 from a count of 0.
        Reclusive(delegate {
            Vector3 scale = new Vector3(1, 1, 1);
            transform.localPosition = topRight;
            transform.localScale = scale;
            Appear(delegate {
                Wait(()=> 
                {
                    for (int i = 0; i < points.Length; i++)
                    {
                        CreateSummonGhostMonster(points[i]);
                    }
                    Wait(()=> 
                    {
                        FallAttack(()=> 
                        {
                            stage_2_count = 0;
                            Stage_2_Event();
                        });
                    }, 5);
                }, 1f);
            }, 1.5f);
        });
    }

    private void CreateSummonGhostMonster(Vector3 pos)
    {
        GameObject ghost = Instantiate(ghostSummon);
        MiniGame_GhostMonster_Summon summon = ghost.GetComponent<MiniGame_GhostMonster_Summon>();
        // The ghost starts transparent, and its local position is converted through the boss's
        // parent into world space.
        summon.img.color = new Color(1, 1, 1, 0);
        summon.boss = this;
        pos = transform.parent.TransformPoint(pos);
        ghost.transform.position = pos;
        ghost.transform.SetParent(controller.background);
    }


    private void Stage_2_Mode(Vector3 movePos, float scaleX)
    {
        // The count is raised before the chain starts, so the Stage_2_Event run after the fall
        // picks the next pattern. Example: at 0 the boss falls from the right, the count becomes
        // 1, and 0.5 seconds after landing it falls from the left.
        stage_2_count++;
        Vector3 scale = new Vector3(scaleX, 1, 1);
        Reclusive(() => 
        {
            transform.localPosition = movePos;
            transform.localScale = scale;
            Appear(() =>
            {
                Wait(() => 
                {
                    FallAttack(() => 
                    {
                        Wait(() => 
                        {
                            Stage_2_Event();
                        }, 0.5f);
                    });
                }, 0.75f);
            }, 1.5f);
        });
    }

    private void FallAttack(Action action) 
    {
        callback = action;
        // The target uses the player's x at the moment of the call and the boss's original ground
        // height.
        Vector3 pos = new Vector3(player.transform.localPosition.x, originalPos.y, 1);
        float distance = Mathf.Abs(pos.x - transform.localPosition.x);
        // The value passed to MoveTo is distance/200, clamped to 0.2–0.75. For example, 100 gives
        // 0.5, 20 gives 0.1 and then 0.2, and 1000 gives 5 and then 0.75.
        float speed = distance / 200;
        if (speed < 0.2)
        {
            speed = 0.2f;
        }
        else if (speed > 0.75)
        {
            speed = 0.75f;
        }
        MoveTo(pos, speed, action, true);
    }

    private void Stage_1_Event()
    {
        if (!modeSwitch)
        {
            modeSwitch = true;
            Stage_1_Mode_1();
            return;
        }
        modeSwitch = false;
        Stage_1_Mode_2();
    }

    private void Stage_1_Mode_1()
    {
        // Starts at bottomRight and walks to 200 right of bottomLeft. It then reappears at topLeft
        // facing -1 and sweeps to topRight while firing. Mode_2 is the mirror image.
        Stage_1_Mode(bottomRight, 1, new Vector3(bottomLeft.x + 200, bottomLeft.y), topLeft, -1, topRight, -1);
    }

    private void Stage_1_Mode_2()
    {
        Stage_1_Mode(bottomLeft, -1, new Vector3(bottomRight.x - 200, bottomRight.y), topRight, 1, topLeft, 1);
    }


    /// <summary>
    /// Each nested callback runs when the step before it completes. After the final fade and a
    /// 1.5-second wait, Stage_1_Event runs again, so stage 1 loops indefinitely.
    /// </summary>
    private void Stage_1_Mode(Vector3 initPos, float initScale, Vector3 targetPos, Vector3 appearPos, float appearScale, Vector3 lastMovePos, float lastScaleX)
    {
        transform.localPosition = initPos;
        transform.localScale = new Vector3(initScale, 1, 1);
        Appear(delegate {
            MoveTo(targetPos, 2, delegate {
                Reclusive(delegate {
                    transform.localPosition = appearPos;
                    transform.localScale = new Vector3(appearScale, 1, 1);
                    Appear(delegate {
                        TopMoveAttack(lastMovePos, delegate {
                            Reclusive(()=> 
                            {
                                transform.localScale = new Vector3(lastScaleX, 1, 1);
                                Wait(()=> 
                                {
                                    Stage_1_Event();
                                }, 1.5f);
                            });
                        });
                    }, 1.5f);
                });
            }, true);
        }, 1.5f);
    }

    private void TopMoveAttack(Vector3 targetPos, Action action) 
    {
        callback = action;
        attackCount = 0;
        // A linear three-second move. iTween calls MoveAttackEvent on every update, and on
        // completion ExecuteCallback runs the stored action.
        iTween.MoveTo(gameObject, new Hashtable() { 
            { "position", targetPos }, { "isLocal", true }, {"easeType", iTween.EaseType.linear }, {"onUpdate", "MoveAttackEvent"}, 
            {"onUpdateTarget", gameObject}, { "onComplete", "ExecuteCallback" },
            { "onCompleteTarget", gameObject }, {"time", 3f }});
    }

    private void MoveAttackEvent()
    {
        // Only the first three updates schedule volleys, at 0, 1 and 2 seconds. Later updates
        // return at once until the next TopMoveAttack resets the count.
        if (attackCount >= 3)
        {
            return;
        }
        Wait(() => Attack_1(), attackCount * 1f);
        attackCount++;
    }

    private void Attack_1()
    {
        for (int i = 0; i < 3; i++)
        {
            // i = 0, 1, 2 gives xSpeed 100, 0 and -100, which is a three-way spread.
            CreateBlackPowerBullet(-100 * (i - 1));
        }
    }

    private void CreateBlackPowerBullet(float xSpeed)
    {
        // Instantiating under firePoint places the bullet at the fire point. It is then moved
        // under the background.
        GameObject bullet = Instantiate(Resources.Load("Prefabs/MiniGame/BlackPowerBullet") as GameObject, firePoint);
        bullet.transform.SetParent(controller.background);
        MiniGame_BlackPowerBullet bu = bullet.GetComponent<MiniGame_BlackPowerBullet>();
        bu.xSpeed = xSpeed;
        bu.attacker = this;
    }

    private void StartStage(int stage)
    {
        // Stopping this object's tweens ends the previous stage's running tween, so its onComplete
        // does not run.
        iTween.Stop(gameObject);
        this.stage = stage;
        Wait(()=> 
        {
            switch (stage)
            {
                case 1:
                    Stage_1_Event();
                    break;
                case 2:
                    Stage_2_Event();
                    break;
                case 3:
                    Stage_3_Event();
                    break;
            }
        }, 1.5f);
        
    }

    protected void Reclusive(Action action) 
    {
        callback = action;
        // Tweens from 1 to 0 over one second and passes each value to FadeOut. ExecuteCallback
        // then runs the stored action.
        iTween.ValueTo(gameObject, new Hashtable() { { "from", 1 }, { "to", 0 }, {"easeType", iTween.EaseType.linear }, {"onUpdate", "FadeOut"}, 
            {"onUpdateTarget", gameObject}, { "onComplete", "ExecuteCallback" },
            { "onCompleteTarget", gameObject }, {"time", 1f }});
    }

    protected override void MoveAction()
    {
        
    }

    protected override void TouchBullet(Collider2D collision)
    {
        if (isProtected)
        {
            return;
        }
        // The ratio is read before this hit is applied, so a stage changes on the hit after the
        // threshold is crossed. With maxHP 100, 70 HP starts stage 2 and 40 HP starts stage 3. The
        // stage-3 check comes first, so a large drop skips stage 2.
        float hp = ((float)currentHP) / maxHP;
        if (hp <= 0.4f)
        {
            if (stage != 3)
            {
                StartStage(3);
            }
        }
        else if (hp <= 0.7f) 
        {
            if (stage != 2)
            {
                StartStage(2);
            }
        }
        NormalTakeBullet(collision);
    }

    public override void StartAction()
    {
        controller.player.limitAction = true;
        controller.player.StopMove();
        // The player stays locked and stopped until GoToLastScreen completes. Stage 1 then begins
        // after 0.5 seconds plus StartStage's own 1.5 seconds.
        controller.GoToLastScreen(() =>
        {
            controller.player.limitAction = false;
            isProtected = false;
            Wait(() =>
            {
                controller.bossHPBar.gameObject.SetActive(true);
                StartStage(1);
            }, 0.5f);
        });
    }
}
