using System.Collections.Generic;

/// <summary>
/// 地圖03往外的門.
/// </summary>
public class Map_03_Out_Door : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		// Only gives a hint until map_02_paper is set; afterwards it leads to the salon.
		CreateNewEvent(null, Show, Event_001);

		// 看完便條紙後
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
		WindowManager.CallDialog("03_utility_room/05_out_tip", null);
	}

	private void Event_002()
	{
		// Arrive in the salon at (-6.35, -0.5), facing right.
		MapManager.GoToMap("02_Salloon", -6.35f, -0.5f, Direct.RIGHT);
	}
}
