/*
 * Leads from the salon to the utility room. Before MAP_02_PAPER is true, the knock dialog plays
 * first and then the map changes. Afterward the door goes straight to the utility room.
 */
using System.Collections.Generic;

public class Map_02_UtilityRoomDoor : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		CreateNewEvent(null, Show, Event_001);

		// 查看橘花探望
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_PAPER,
				true
			)
		};
		CreateNewEvent(triggerEvents, Show, Event_002);
	}

	private void Event_001()
	{
		WindowManager.CallDialog("02_salloon/07_knock", () =>
		{
			// Reuses Event_002, so both entries load the same spot: (2.9, -1.3), facing left.
			Event_002();
		});
	}

	private void Event_002()
	{
		// Arrive in the utility room at (2.9, -1.3), facing left.
		MapManager.GoToMap("03_UtilityRoom", 2.9f, -1.3f, Direct.LEFT);
	}

}
