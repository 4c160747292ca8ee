/*
 * Base for mini-game projectiles: it caches the Rigidbody2D for subclasses, calls the subclass
 * MoveEvent every frame, and on a hit spawns an effect and destroys the bullet.
 */
using UnityEngine;

public abstract class MiniGame_Bullet : MonoBehaviour
{
    public int damage;
    [HideInInspector]public MiniGame_Character attacker;
    public GameObject hitEffect;
    protected Rigidbody2D rb;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    public abstract void Invalidate();

    public void HitEffect()
    {
        MiniGame_Controller controller = GameObject.FindWithTag("Controller").
            GetComponent<MiniGame_Controller>();
        GameObject effect = Instantiate(hitEffect, this.transform);
        // The effect is reparented to the controller's background so that destroying the bullet
        // does not destroy the effect with it.
        effect.transform.SetParent(controller.background);
        Destroy(this.gameObject);
    }

    protected void Update()
    {
        MoveEvent();
    }

    protected abstract void MoveEvent();

}
