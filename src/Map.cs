/*
 * Abstract base for a map prefab. On Awake it registers itself as MapManager.currentMap, finds the
 * Div_3 child as the player's layer, caches the camera's CameraFollow and lets the subclass fill
 * its triggers. Start then runs the newest trigger whose conditions hold. The map creates and
 * places the player and writes each placement into the current savefile. It opens the main menu on
 * X, with a short cooldown after the menu closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class Map : FR_TimeManager
{
    private GameObject playerDiv;
    private CameraFollow cameraFollow;
    private Player player;
    /// <summary>
    /// True from opening the menu until its close callback runs, so pressing X again cannot stack
    /// menus.
    /// </summary>
    private bool isShowMainMenu;

    // 触发器
    protected List<Trigger> triggers = new List<Trigger>();

    /// <summary>
    /// Seconds after the menu closes before X can open it again.
    /// </summary>
    private float coolTime = 0.15f;
    private float time;

    protected abstract void SetInitTriggers();

    void Awake() 
    {
        MapManager.currentMap = this;
        InitPlayerDiv();
        InitCamera();

        // Triggers are filled in Awake so that Start, which runs later, sees the full list.
        SetInitTriggers();
    }

    void Start() 
    {
        AutoHandleEvent();
    }

    // 创建新的触发器
    protected void CreateNewTriggerEvent(List<TriggerEvent> events, Action action=null) 
    {
        triggers.Add(new Trigger(events, action));
    }

    // 处理Map上的自动事件
    protected void AutoHandleEvent() 
    {
        if(GameManager.enabledMapAutoEvent == false) return;
        // Only one trigger runs: the last-added one whose conditions all hold.
        Trigger trigger = TriggerManager.GetEstablishTrigger(triggers);
        if(trigger != null) 
        {
            Debug.Log("场景自动事件开始处理");
            trigger.Handle();
        }
    }

    // 初始化相机
    private void InitCamera() 
    {
        GameObject camera = GameObject.FindWithTag("MainCamera");
        cameraFollow = camera.GetComponent<CameraFollow>();
    }

    // 初始化位置
    private void InitPlayerDiv() 
    {
        Transform playerDivTransform = transform.Find("Div_3");
        if(playerDivTransform == null) 
        {
            Debug.LogError("找不到角色所在图层 Div_3");
            return;
        }
        playerDiv = playerDivTransform.gameObject;
    }

    public Player GetPlayer() 
    {
        return this.player;
    }

    // 创建player并根据存储数据初始化
    public Player CreatePlayerAndSetPosition(Vector2 pos, float towards)
    {
        if(playerDiv == null) 
        {
            Debug.LogError("没有角色所在图层，无法创建Player节点");
            return null;
        }
        // The player is parented to Div_3, so the position set below is local to that layer.
        GameObject playerGameObject = GameManager.InstantiatePrefab("Prefabs/Character/Player", playerDiv.transform);
        player = playerGameObject.GetComponent<Player>();
        
        // z坐标+始终-1
        float z = -1;
        Vector3 realPos = new Vector3(pos.x, pos.y, z);
        SetPlayerPosition(realPos, towards);
        if(cameraFollow != null) cameraFollow.SetPlayer(player);
        return player;
    }

    // 设置角色位置
    public void SetPlayerPosition(Vector3 pos, float towards) 
    {
        if(player == null) 
        {
            Debug.LogError("未找到player无法设置位置");
            return;
        }
        player.transform.localPosition = pos;
        Vector3 theScale = player.transform.localScale;
        // 设置位置的同时存储
        var data = SavefileManager.GetCurrentSavefile();
        data.xPos = player.transform.localPosition.x;
        data.yPos = player.transform.localPosition.y;

        // towards = 0 保持原来的朝向
        if(towards == 0) 
        {
            Debug.Log("朝向不变" + data.towards);
            // Example: a saved towards of -1 with scale.x 2 gives -2, so the player keeps facing
            // left.
            theScale.x = data.towards * Mathf.Abs(theScale.x);
        } 
        else 
        {
            theScale.x = towards * Mathf.Abs(theScale.x);
        }

        // Sign keeps only the direction, so scale.x -2 is saved as -1.
        data.towards = Mathf.Sign(theScale.x);
        player.transform.localScale = theScale;
    }

    // 唤起菜单回调
    private void CallMainMenuCallback() 
    {
        // Blocks reopening until coolTime after closing; a menu closed at 10.0 s lets X work again
        // from 10.15 s.
        time = Time.time + coolTime;
        isShowMainMenu = false;
    }

    void Update() 
    {
        // GetKeyDown is true only on the frame the key is pressed, so holding X does not repeat.
        if(Time.time >= time && Input.GetKeyDown(KeyCode.X) && !isShowMainMenu) 
        {
            isShowMainMenu = true;
            WindowManager.CallMainMenu(CallMainMenuCallback);
        }
    }
}
