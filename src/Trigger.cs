/*
 * Pairs a list of conditions with a callback. IsEstablished is true only when every condition's
 * Check passes, and Handle runs the callback if one was given.
 */
using System;
using System.Collections.Generic;

public class Trigger
{
    // 满足的事件
    protected Action successCallback;

    // 判断条件是否满足的触发器
    protected List<TriggerEvent> triggerEvents = new List<TriggerEvent>();

    public Trigger(List<TriggerEvent> triggerEvents, Action successCallback = null)
    {
        this.triggerEvents = triggerEvents;
        this.successCallback = successCallback;
    }

    // 是否满足
    public bool IsEstablished() 
    {
        // A null list counts as met, so a trigger with no conditions always fires.
        if(triggerEvents == null) return true;
        foreach(var triggerEvent in triggerEvents) 
        {
            // Stops at the first failing condition, so the remaining Checks are not run.
            if(!triggerEvent.Check()) return false;
        }
        return true;
    }

    // 处理
    public void Handle() 
    {
        if(successCallback == null) return;
        successCallback();
    }
}
