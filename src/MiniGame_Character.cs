/*
 * Base for mini-game characters. Awake fills HP from maxHP and caches the rigidbody, audio source,
 * animator and the Controller found by tag, so a subclass that overrides Awake must call
 * base.Awake. Subclasses supply damage and death handling.
 */
using UnityEngine;

public abstract class MiniGame_Character : FR_TimeManager
{
    // constant
    public int maxHP;
    [HideInInspector]
    public int currentHP;
    [HideInInspector]
    public Rigidbody2D rb;
    [HideInInspector]
    public Animator animator;
    // Object
    protected MiniGame_Controller controller;
    protected AudioSource audioSource;
    // SE
    public AudioClip deadClip;

    protected virtual void Awake()
    {
        currentHP = maxHP;
        rb = GetComponent<Rigidbody2D>();
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        // Throws if no object is tagged Controller.
        controller = GameObject.FindGameObjectWithTag("Controller").GetComponent<MiniGame_Controller>();
    }

    protected void PlayClip(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }

    public abstract void TakeDamage(int damage);

    protected abstract void DeadCallback();
}
