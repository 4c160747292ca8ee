/*
 * Player controller. Update reads input into flags, and FixedUpdate turns them into ground checks,
 * shots, movement and jumps. Touching an enemy or an enemy bullet costs HP. A short protection
 * timer after touching an enemy blocks shooting, movement updates and further contact damage. HP
 * changes are shown on the controller's heart layout, and at zero HP the player locks and the
 * controller is told the game failed.
 */
using UnityEngine;

public class MiniGame_Player : MiniGame_Character
{
    public Transform firePoint;

    public Transform groundCheck;

    public float moveSpeed = 400;

    public float jumpSpeed = 400;

    public float pretectedTime = 0.5f;

    public AudioClip hurtClip;
    public AudioClip shootClip;
    public AudioClip jumpClip;

    float horizontal;
    /// <summary>
    /// These flags are set in Update and cleared in FixedUpdate, so a press between physics steps
    /// is not lost.
    /// </summary>
    bool jumpPressed;

    public LayerMask layerMask;

    bool isGround;
    bool isShoot;
    bool isDead;

    float currentPretectedTime;

    [HideInInspector]
    public bool limitAction;

    private void Update()
    {
        // limitAction is set by StopMove and stops both input and physics handling.
        if (isDead || limitAction) return;
        PressedKey();
    }

    private void FixedUpdate()
    {
        if (isDead || limitAction) return;

        GroundCheck();
        ProtectedTime();
        Shoot(); 
        Move();
        Jump();
        
    }

    private void ProtectedTime()
    {
        if (currentPretectedTime > 0)
        {
            currentPretectedTime -= Time.deltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.tag)
        {
            case "Item":
                AudioClip clip = collision.GetComponent<MiniGame_Item>().clip;
                // The pickup sound plays here, because the item is destroyed on the same contact.
                audioSource.PlayOneShot(clip);
                break;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.gameObject.tag)
        {
            case "Enemy":
                TouchEnemy(collision);
                break;
            case "Bullet":
                TouchBullet(collision);
                break;
        }
    }

    private void TouchEnemy(Collision2D collision)
    {
        // Contact damage is ignored while the protection timer runs, and each hit restarts the
        // timer at pretectedTime.
        if (currentPretectedTime > 0) return;

        currentPretectedTime = pretectedTime;
        TakeDamage(1);
    }

    private void TouchBullet(Collision2D collision)
    {
        MiniGame_Bullet bullet = collision.gameObject.GetComponent<MiniGame_Bullet>();

        // Only bullets fired by an Enemy-tagged attacker hurt, and the protection timer is not
        // checked here.
        if (bullet.attacker.tag == "Enemy")
        {
            bullet.HitEffect();
            TakeDamage(1);
        }
    }

    private void PressedKey()
    {
        horizontal = Input.GetAxis("Horizontal");

        if (isGround)
        {
            // A jump is accepted only while the last ground check found ground.
            if (Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                PlayClip(jumpClip);
                jumpPressed = true;
            }   
        }

        if (Input.GetButtonDown("Fire1"))
        {
            isShoot = true;
        }
        
    }

    public void StopMove()
    {
        limitAction = true;
        rb.velocity = new Vector2(0, 0);
        animator.SetFloat("horizontal", 0);
    }

    private void Shoot()
    {
        if (currentPretectedTime <= 0 && isShoot)
        {
            isShoot = false;
            animator.SetBool("shoot", true);

            PlayClip(shootClip);

            var prefab = Resources.Load("Prefabs/MiniGame/StarBullet") as GameObject;
            // The bullet is spawned at the fire point, then moved under the background so it no
            // longer follows the player.
            GameObject bullet = Instantiate(prefab, firePoint);
            bullet.GetComponent<MiniGame_Bullet>().attacker = this;
            bullet.transform.SetParent(controller.background);

            Wait(() =>
            {
                animator.SetBool("shoot", false);
            }, 0.05f);
        }
    }

    private void Move()
    {
        // While protected, the velocity is left as it was and the walk animation is stopped.
        if (currentPretectedTime > 0)
        {
            animator.SetFloat("horizontal", 0);
            return;
        }

        animator.SetFloat("horizontal", Mathf.Abs(horizontal));
        // The axis value scales the speed: 0.5 with moveSpeed 400 gives 200 per second. Zero input
        // keeps the last facing.
        rb.velocity = new Vector2(horizontal * moveSpeed, rb.velocity.y);

        if (horizontal > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (horizontal < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }



    private void Jump()
    {
        animator.SetFloat("vectial", Mathf.Abs(rb.velocity.y));

        if (jumpPressed)
        {
            jumpPressed = false;
            rb.velocity = new Vector2(rb.velocity.x, jumpSpeed);
        }
    }

    private void GroundCheck()
    {
        // The player is grounded when any collider on layerMask overlaps a circle of radius 0.5 at
        // groundCheck.
        isGround = Physics2D.OverlapCircle(groundCheck.position, 0.5f, layerMask);
    }

    protected override void DeadCallback()
    {
        Wait(() =>
        {
            controller.GameOverFail();
        }, 2);
    }

    public void RecoverHP()
    {
        // Does nothing at full HP. The heart is filled after the increment, so it matches the new
        // top heart.
        if (currentHP >= maxHP) return;

        currentHP++;
        controller.heartLayout.UpdateLast(true);
    }

    public override void TakeDamage(int damage)
    {
        if (currentHP <= 0) return;
        // Damage is capped at the remaining HP. The heart is emptied before the decrement, so it
        // indexes the last full heart, and only one icon changes per call.
        if (damage > currentHP) damage = currentHP;

        controller.heartLayout.UpdateLast(false);
        currentHP -= damage;
        
        if (currentHP <= 0)
        {
            PlayClip(deadClip);
            animator.SetBool("dead", true);
            animator.SetFloat("vectial", 0);
            animator.SetFloat("horizontal", 0);
            rb.velocity = new Vector2(0, 0);

            isDead = true;
        }
        else
        {
            PlayClip(hurtClip);
            animator.SetBool("hurt", true);
        }

        // After pretectedTime the hurt flag is cleared. On death, DeadCallback instead waits 2 s
        // more before calling GameOverFail.
        Wait(() =>
        {
            if (isDead)
            {
                DeadCallback();
            }
            else
            {
                animator.SetBool("hurt", false);
            }
            
        }, pretectedTime);
    }

    
}
