/*
 * Player control. Each frame it reads horizontal input; in FixedUpdate it moves the rigidbody,
 * flips the sprite by scale sign and copies position and facing into the current savefile.
 * Overlapping MapEvent colliders are tracked by instance ID. Pressing Z surveys the single one
 * directly, or opens a selection panel when several overlap. The survey passes a callback that
 * starts a cooldown, and all input stops while GameManager.enabledPlayer is false.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Player : MonoBehaviour
{
    // 移动速度
    public float moveSpeed = 3.8f;
    // 调查间隔时间
    private float coolTime = 0.33f;

    // 刚体
    private Rigidbody2D rb;
    // 水平方向
    private float horizontal;
    // 动画组件
    private Animator animator;
    // 接触事件存储
    private Dictionary<int, MapEvent> touchMapEvents;
    // 调查冷却结束时间
    private float time;

    void Awake()
    {
        touchMapEvents = new Dictionary<int, MapEvent>();

        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    public void SetDisabledStatus() 
    {
        horizontal = 0;
        animator.SetFloat("horizontal", 0);
        // Stops motion and the walk animation at once; called before a survey and by
        // GameManager.DisablePlayer.
        rb.velocity = Vector2.zero;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("角色接触物体：" + collision.name + "，ID=" + collision.GetInstanceID());
        MapEvent mapEvent = collision.GetComponent<MapEvent>();
        int id = collision.GetInstanceID();
        // A trigger without a MapEvent is not stored, so it cannot be surveyed.
        if(mapEvent != null && !touchMapEvents.ContainsKey(id)) touchMapEvents.Add(id, mapEvent);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("角色离开物体：" + collision.name + "，ID=" + collision.GetInstanceID());
        int id = collision.GetInstanceID();
        if (touchMapEvents.ContainsKey(id)) touchMapEvents.Remove(id);
    }

    void Update()
    {
        if (!GameManager.enabledPlayer) return;
        horizontal = Input.GetAxisRaw("Horizontal");
        // The animator gets speed without direction, so an input of -1 sends 1.
        animator.SetFloat("horizontal", Mathf.Abs(horizontal));

        Survey();
    }

    void FixedUpdate()
    {
        if (!GameManager.enabledPlayer) return;
        Move();
    }

    void Move()
    {
        // y is forced to 0, so the body never moves vertically by itself.
        rb.velocity = new Vector2(horizontal * moveSpeed, 0);
        Vector3 theScale = transform.localScale;

        // Zero input keeps the current facing. Otherwise the scale becomes exactly ±1, whatever
        // its magnitude was.
        if (horizontal < 0) 
        {
            theScale.x = Direct.LEFT;
        }
        else if (horizontal > 0)
        {
            theScale.x = Direct.RIGHT;
        }
        transform.localScale = theScale;

        // 存储位置信息
        var data = SavefileManager.GetCurrentSavefile();
        data.towards = theScale.x;
        data.xPos = transform.position.x;
        data.yPos = transform.position.y;
    }

    void SetSurveyCoolStatus()
    {
        time = Time.time + coolTime;
        Debug.Log("设置冷却时间");
    }

    void Survey()
    {
        // GetKeyDown fires once per press, and the cooldown only begins when the surveyed event
        // calls back.
        if (Time.time >= time && Input.GetKeyDown(KeyCode.Z) && touchMapEvents.Count != 0)
        {
            // Movement is stopped first so the player is not left walking during the event.
            SetDisabledStatus();
            if(touchMapEvents.Count == 1) 
            {
                // First comes from System.Linq; with one entry it is that entry.
                MapEvent mapEvent = touchMapEvents.Values.First();
                Debug.Log("调查事件：" + mapEvent.gameObject.name);
                mapEvent.Handle(SetSurveyCoolStatus);
            } 
            else
            {
                WindowManager.CallSelectEventPanel(touchMapEvents, SetSurveyCoolStatus);
            }
        }
    }
}
