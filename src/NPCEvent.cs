/*
 * Bundles one NPC variant: the conditions under which it applies, a callback run when the NPC
 * initializes with it, and an optional action run when the NPC is surveyed.
 */
using System;
using System.Collections.Generic;

public class NPCEvent 
{
    // 初始化NPC事件，过滤满足条件的事件
    public List<TriggerEvent> initTriggers;

    // 初始化NPC回调
    public Action initCallback;

    // 处理NPC
    public Action handle;

    public NPCEvent(List<TriggerEvent> initTriggers, Action initCallback, Action handle)
    {
        this.initTriggers = initTriggers;
        this.initCallback = initCallback;
        this.handle = handle;
    }
}
