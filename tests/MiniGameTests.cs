/*
 * Plays the mini game scene through Host. Play starts it, presses Z on the title and runs frames
 * until the player exists, then keeps that player in a static field for the test and for Shoot.
 * Tests move the player with held keys or by setting its position, and place bullet and item
 * prefabs on top of their targets so that hits and pickups happen at once. They then check hit
 * points, hearts, velocities and which objects exist. Hearts reads the player's health as it is
 * shown on screen.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
    static MiniGame_Player player;

    static void Play()
    {
        Host.Start("MiniGame");
        Host.Press(KeyCode.Z);
        // The title test shows the player appears between 90 and 105 frames after the key, so 110
        // frames leaves it ready.
        Host.Run(110);
        player = Host.Find<MiniGame_Player>();
    }

    /// <summary>
    /// Objects are counted whether active or not, by whether their Image shows the heart_full
    /// sprite.
    /// </summary>
    static int Hearts => Engine.AllObjects().Count(g => g.GetComponent<MiniGame_Heart>() != null && g.GetComponent<UnityEngine.UI.Image>().sprite.name == "heart_full");

    // A star of the player's that lands on the enemy.
    static void Shoot(MiniGame_Enemy enemy)
    {
        // The star is made as a child of the enemy, so it overlaps the enemy at once, and its
        // attacker is the player, so the hit counts as the player's; two frames let it land.
        GameObject star = Object.Instantiate(Resources.Load("Prefabs/MiniGame/StarBullet") as GameObject, enemy.transform);
        star.GetComponent<MiniGame_Bullet>().attacker = player;
        Host.Run(2);
    }

    [Fact]
    public void TitleBlinksAndAnyKeyStartsTheGameTwoSecondsLater()
    {
        Host.Start("MiniGame");
        GameObject prompt = GameObject.Find("Start");
        Host.Run(30);
        Assert.False(prompt.activeSelf);
        Host.Run(50);
        Assert.True(prompt.activeSelf);

        Host.Press(KeyCode.X);
        Host.Run(90);
        Assert.Null(Host.Find<MiniGame_Player>());
        Host.Run(15);
        Assert.NotNull(Host.Find<MiniGame_Player>());
        Assert.Null(Host.Find<MiniGame_Title>());
    }

    [Fact]
    public void PlayerRunsJumpsFromTheGroundOnlyAndShootsTheWayItFaces()
    {
        Play();
        Host.Press(KeyCode.RightArrow, 10);
        Assert.True(player.transform.position.x > 50);

        Host.Press(KeyCode.Space);
        Host.Run(10);
        // The rising velocity is kept so the test can show that a second Space, pressed in the
        // air, gives no new upward push.
        float rising = player.rb.velocity.y;
        Assert.True(player.transform.position.y > -260 && rising > 0);
        Host.Press(KeyCode.Space);
        Host.Run(1);
        Assert.True(player.rb.velocity.y < rising);

        Host.Run(60);
        // After landing, two frames of left turn the player; the star must then fly left more than
        // 50 units in three frames and be gone 60 frames later.
        Host.Press(KeyCode.LeftArrow, 2);
        Host.Press(KeyCode.LeftControl);
        Host.Run(3);
        Transform star = Host.Find<MiniGame_StarBullet>().transform;
        float x = star.position.x;
        Host.Run(3);
        Assert.True(star.position.x < x - 50);
        Host.Run(60);
        Assert.Null(Host.Find<MiniGame_StarBullet>());

        // At x 2780, facing right, the star meets something close ahead and is replaced by a hit
        // effect within eight frames.
        player.transform.position = new Vector3(2780, -260, 0);
        Host.Run(2);
        Host.Press(KeyCode.RightArrow);
        Host.Press(KeyCode.LeftControl);
        Host.Run(8);
        Assert.Null(Host.Find<MiniGame_StarBullet>());
        Assert.NotNull(Host.Find<MiniGame_HitEffect>());
    }

    [Fact]
    public void LosingTheLastHeartEndsInTheFailScreenAndTheFailDialog()
    {
        Play();
        Host.Hold(KeyCode.RightArrow, () => Hearts < 3);
        Assert.Equal(2, Hearts);
        Host.Run(5);
        Assert.Equal(2, Hearts);
        Host.Run(30);
        // A BlackPowerBullet placed on the player, with the doll monster as attacker, costs
        // exactly one heart.
        GameObject bullet = Object.Instantiate(Resources.Load("Prefabs/MiniGame/BlackPowerBullet") as GameObject, player.transform);
        bullet.GetComponent<MiniGame_Bullet>().attacker = Host.Find<MiniGame_DollMonster>();
        Host.Run(2);
        Assert.Equal(1, Hearts);

        Host.Hold(KeyCode.RightArrow, () => Hearts == 0);
        Host.Run(150);
        Assert.NotNull(Host.Find<MiniGame_GameOver_Fail>());
        Assert.False(SavefileManager.GetSwitch("fc_game_result"));
        Host.Run(300);
        Assert.Equal("01_AceRoom", Host.Map);
        Host.Run(20);
        // The dialog may still be typing, so any text that begins the fail line is mapped to the
        // whole line before the check.
        Assert.Contains("又输了……卡池要送回去了。", Host.Texts().Select(t => "又输了……卡池要送回去了。".StartsWith(t) ? "又输了……卡池要送回去了。" : t));
    }

    [Fact]
    public void EnemiesActOnScreenAndDieOfStarsDroppingWhatTheyCarry()
    {
        Play();
        MiniGame_BallMonster ball = Host.Find<MiniGame_BallMonster>();
        Host.Run(50);
        // The ball monster has not moved after 50 frames, while it is still far from the player.
        Assert.Equal(0, ball.rb.velocity.x);

        MiniGame_RubbishMonster rubbish = Host.Find<MiniGame_RubbishMonster>();
        Shoot(rubbish);
        Shoot(rubbish);
        // Two stars leave the rubbish monster at 3 hit points. The third wakes it, so it moves
        // left 40 frames later, and three more kill it.
        Assert.Equal(3, rubbish.currentHP);
        Shoot(rubbish);
        Host.Run(40);
        Assert.True(rubbish.rb.velocity.x < 0);
        Shoot(rubbish);
        Shoot(rubbish);
        Shoot(rubbish);
        Assert.True(rubbish.isDead);
        Assert.NotNull(Host.Find<MiniGame_GoldItem>());
        Host.Run(60);
        Assert.True(rubbish == null);

        Host.Hold(KeyCode.RightArrow, () => ball.rb.velocity.x != 0);
        // The ball starts moving only once the player is within 700 units of it.
        Assert.True(ball.transform.position.x - player.transform.position.x < 700);
    }

    [Fact]
    public void AlertAreaWakesTheRubbishMonster()
    {
        Play();
        MiniGame_RubbishMonster rubbish = Host.Find<MiniGame_RubbishMonster>();
        // Passing x 430 enters the rubbish monster's alert area; 20 frames later the monster must
        // be moving left.
        Host.Hold(KeyCode.RightArrow, () => player.transform.position.x > 430);
        Host.Run(20);
        Assert.True(rubbish.rb.velocity.x < 0);
    }

    [Fact]
    public void ItemsAddScoreAndHeartsUpToTheMaximum()
    {
        Play();
        // By x 340 the player has picked up an item worth 50, shown both as the score and as a +50
        // text.
        Host.Hold(KeyCode.RightArrow, () => player.transform.position.x > 340);
        Host.Run(1);
        Assert.Equal("50", Host.Find<MiniGame_Controller>().scoreText.text);
        Assert.Contains("+50", Host.Texts());

        // A heart item at full health leaves hit points at 3; after one point of damage, another
        // heart item restores them to 3 and the display to three full hearts.
        Object.Instantiate(Resources.Load("Prefabs/MiniGame/HeartItem") as GameObject, player.transform);
        Host.Run(2);
        Assert.Equal(3, player.currentHP);
        player.TakeDamage(1);
        Object.Instantiate(Resources.Load("Prefabs/MiniGame/HeartItem") as GameObject, player.transform);
        Host.Run(2);
        Assert.Equal(3, player.currentHP);
        Assert.Equal(3, Hearts);
    }

    [Fact]
    public void BossFightEndsWithTheDollAndTheSuccessDialog()
    {
        Play();
        player.transform.position = new Vector3(3150, -260, 0);
        // 80 frames after the move to x 3150, the camera must be fixed at x 3300 and the boss bar
        // shown.
        Host.Run(80);
        MiniGame_DollMonster boss = Host.Find<MiniGame_DollMonster>();
        Assert.Equal(3300, GameObject.Find("Main Camera").transform.position.x);
        Assert.NotNull(Host.Find<MiniGame_BOSS_HP_Bar>());

        // stage is a private field, read by reflection to follow the boss through its stages: six
        // stars reach stage 1, a seventh reaches stage 2, and six more reach stage 3.
        FieldInfo stage = typeof(MiniGame_DollMonster).GetField("stage", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int i = 0; i < 6; i++) Shoot(boss);
        Assert.Equal(1, stage.GetValue(boss));
        Shoot(boss);
        Assert.Equal(2, stage.GetValue(boss));
        for (int i = 0; i < 5; i++) Shoot(boss);
        Shoot(boss);
        Assert.Equal(3, stage.GetValue(boss));
        Host.RunUntil(() => Host.Find<MiniGame_BallMonster_Summon>() != null, 300);
        MiniGame_BallMonster_Summon summon = Host.Find<MiniGame_BallMonster_Summon>();

        while (!boss.isDead) Shoot(boss);
        Host.Run(2);
        Assert.True(summon.isDead);
        Host.Run(60);
        MiniGame_DollItem doll = Host.Find<MiniGame_DollItem>();
        Assert.NotNull(doll);
        player.currentHP = 3;

        // The direction toward the doll is fixed once, and the key is held until the success
        // screen appears or 300 frames pass.
        Host.Hold(doll.transform.position.x < player.transform.position.x ? KeyCode.LeftArrow : KeyCode.RightArrow, () => Host.Find<MiniGame_GameOver_Success>() != null, 300);
        Assert.NotNull(Host.Find<MiniGame_GameOver_Success>());
        // This waits up to 3000 frames for MapManager to have a current map again, which marks the
        // return to the story.
        Host.RunUntil(() => Host.Map != null, 3000);
        Assert.True(SavefileManager.GetSwitch("fc_game_result"));
        Host.Run(30);
        Assert.Contains(Host.Texts(), t => "赢了！卡池归我们了。".StartsWith(t));
    }

    [Fact]
    public void PetFollowsThePlayer()
    {
        Play();
        Transform pet = Host.Find<MiniGame_Pet>().transform;
        Host.Press(KeyCode.RightArrow, 60);
        Host.Run(30);
        // After 60 frames of running and 30 of standing, the pet must be within 80 units of the
        // player's x.
        Assert.InRange(pet.position.x, player.transform.position.x - 80, player.transform.position.x + 80);
    }
}
