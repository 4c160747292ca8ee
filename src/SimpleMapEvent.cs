/*
 * A map object whose one event opens a dialog showing its dialog text.
 */
using UnityEngine;

public class SimpleMapEvent : NPC
{
    [TextArea]
    public string dialog;

    protected override void SetEvents()
    {
        CreateNewEvent(null, Show, Event_001);
    }

    protected void Event_001()
    {
        WindowManager.CallDialog(dialog, null);
    }
}
