/*
 * Makes the desk examinable. Event_001 plays the desk dialog and hands CallDialog MAP_02_PAPER
 * with true. Once MAP_02_PAPER is true, the desk uses the generic already-examined dialog from the
 * ace room's folder.
 */
using System.Collections.Generic;

public class Map_03_Desk : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		CreateNewEvent(null, Show, Event_001);

		// 調查完顯示是否調查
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
		WindowManager.CallDialog("03_utility_room/03_desk", 
			GameSwitchs.MAP_02_PAPER, true);
	}

	private void Event_002()
	{
		WindowManager.CallDialog("01_ace_room_change/01_is_survey", null);
	}
}
