/*
 * Chooses among triggers. GetEstablishTrigger returns the last-listed trigger whose conditions
 * hold, or null. CheckTriggers tests a condition list with AND and treats null or empty as met.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerManager : MonoBehaviour
{
    public static Trigger GetEstablishTrigger(List<Trigger> triggers) 
    {
        if(triggers == null || triggers.Count == 0) return null;

        // 后创建的事件拥有高优先级
        for(int i = triggers.Count - 1; i >= 0; i--) 
        {
            Trigger trigger = triggers[i];
            if(trigger.IsEstablished()) return trigger;
        }

        return null;
    }

    public static bool CheckTriggers(List<TriggerEvent> triggerEvents) 
    {
        // Empty counts as met, so an NPC event with no conditions always applies.
        if(triggerEvents == null || triggerEvents.Count == 0) return true;
        foreach(var triggerEvent in triggerEvents) 
        {
            if(!triggerEvent.Check()) return false;
        }
        return true;
    }
}
