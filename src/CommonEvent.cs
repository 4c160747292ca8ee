/*
 * Builds four switch conditions for the room's survey points, each expecting the switch to be
 * true, and hands them to TriggerManager.CheckTriggers.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonEvent : FR_TimeManager
{
    public static void AceRoomAllSurveyCheck()
    {
        List<TriggerEvent> AllChecks = new List<TriggerEvent>();
        AllChecks.Add(new TriggerSwitchEvent(GameSwitchs.MAP_01_COMPUTER, true));
        AllChecks.Add(new TriggerSwitchEvent(GameSwitchs.MAP_01_BED, true));
        AllChecks.Add(new TriggerSwitchEvent(GameSwitchs.MAP_01_SHOWCASE, true));
        AllChecks.Add(new TriggerSwitchEvent(GameSwitchs.MAP_01_FC_MACHINE, true));

        // The map is reloaded only when the check accepts the whole list; otherwise the call does
        // nothing.
        if (TriggerManager.CheckTriggers(AllChecks))
        {
            MapManager.ReloadMap();
        }
    }
}
