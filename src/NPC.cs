/*
 * Abstract base for NPCs whose presence depends on savefile state. A subclass adds candidate
 * events in SetEvents. On Awake, the last-added event whose init conditions all hold is chosen and
 * its init callback runs; if none matches, the NPC is hidden. On Handle the choice is made again
 * against the current state, and that event's handle runs if it has one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class NPC : MapEvent
{
    // npc事件
    protected List<NPCEvent> events;

    // 已经建立的事件
    protected NPCEvent establishEvent;

    protected abstract void SetEvents();

    void Awake() 
    {
        // The list must exist before SetEvents adds to it.
        events = new List<NPCEvent>();

        // 添加NPC事件
        SetEvents();

        // 初始化触发器
        InitEventAction();
    }

    // 初始化事件行为
    protected void InitEventAction() 
    {
        // 找到已经建立的NPC事件
        establishEvent = GetEstablishEvent();
        // Deactivating the GameObject also turns off its collider, so a hidden NPC cannot be
        // touched or surveyed.
        if(establishEvent == null) 
        {
            Hide();
            Debug.Log("没有符合条件的触发器，NPC已设置为隐藏：" + gameObject.name);
            return;
        }
        
        // 处理NPC初始化回调
        establishEvent.initCallback();
    }

    // 获取符合的事件
    protected NPCEvent GetEstablishEvent() 
    {
        // The scan runs from the end, so the last-added matching event wins. An event with null or
        // empty conditions always matches.
        for(int i= events.Count - 1;i >= 0; i--) 
        {
            NPCEvent defaultEvent = events[i];
            bool isEstablished = TriggerManager.CheckTriggers(defaultEvent.initTriggers);
            if(isEstablished) return defaultEvent;
        }
        return null;
    }

    // 新增NPC事件
    protected void CreateNewEvent(List<TriggerEvent> initTriggers, Action initCallback, Action handle = null) 
    {
        events.Add(new NPCEvent(initTriggers, initCallback, handle));
    }

    // 查看
    public override void Handle(Action callback=null)
    {
        // The event is chosen again because switches may have changed since Awake.
        establishEvent = GetEstablishEvent();
        if(establishEvent != null && establishEvent.handle != null) 
        {
            establishEvent.handle();
        }
    }

    // 设置位置和朝向
    protected void SetPosition(float x, float y, float direct = Direct.LEFT) 
    {
        Show();
        transform.localPosition = new Vector3(x, y);
        Vector3 theScale = transform.localScale;
        // 朝向为左，本身朝向就是左
        theScale.x = direct * Mathf.Abs(theScale.x);
        transform.localScale = theScale;
    }

    // 显示
    protected void Show() 
    {
        Debug.Log("显示" + gameObject.name);
        gameObject.SetActive(true);
    }

    // 隐藏
    protected void Hide() 
    {
        Debug.Log("隐藏" + gameObject.name);
        gameObject.SetActive(false);
    }

    protected override void SparatePlayerEvent()
    {
        Debug.Log(gameObject.name + "分开了");
    }

    protected override void TouchPlayerEvent()
    {
        Debug.Log(gameObject.name + "接触了");
    }
}
