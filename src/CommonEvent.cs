using System.Collections.Generic;
using UnityEngine;

public class CommonEvent : FR_TimeManager
{
    /// <summary>
    /// The map reloads only when all four survey switches are on.
    /// </summary>
    public static void AceRoomAllSurveyCheck()
    {
        List<TriggerEvent> AllChecks = new List<TriggerEvent>();
        AllChecks.Add(new TriggerSwitchEvent("map_01_computer", true));
        AllChecks.Add(new TriggerSwitchEvent("map_01_bed", true));
        AllChecks.Add(new TriggerSwitchEvent("map_01_showcase", true));
        // The key is upper case, unlike the other three; it is used exactly as written.
        AllChecks.Add(new TriggerSwitchEvent("MAP_01_FC_MACHINE", true));

        if (TriggerManager.CheckTriggers(AllChecks))
        {
            MapManager.ReloadMap();
        }
    }
}
