/*
 * Abstract base for things on a map that react to the player. Trigger enter and exit with a
 * collider tagged Player call the subclass's touch and separate hooks. Handle is the action run
 * when the object is surveyed or chosen from the selection panel.
 */
using System;
using UnityEngine;

public abstract class MapEvent : FR_TimeManager
{
    // 事件名称
    public string eventName;

    protected abstract void TouchPlayerEvent();
    protected abstract void SparatePlayerEvent();

    public abstract void Handle(Action callback=null);

    // 接触事件
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag != "Player") {
            return;
        }
        TouchPlayerEvent();
    }

    // 分开事件
    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.tag != "Player") {
            return;
        }
        SparatePlayerEvent();
    }
}
