/*
 * A door that sends the player to map at position; a towards of 0 means the facing stored in the
 * current savefile is used.
 */
using UnityEngine;

public class SimpleDoor : NPC
{
    public float towards;
    [TextArea]
    public string map;
    public Vector2 position;

    protected override void SetEvents()
    {
        CreateNewEvent(null, Show, Event_001);
    }

    private void Event_001()
    {
        if (towards == 0)
        {
            towards = SavefileManager.GetCurrentSavefile().towards;
        }

        MapManager.GoToMap(map, position.x, position.y, towards);
    }
}
