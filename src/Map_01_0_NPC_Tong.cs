/*
 * Sets Tong's visibility in the changed room, with no interaction attached. Tong is hidden by
 * default, shown once MAP_01_SURVEY_COMPUTER is true, and hidden again under MAP_01_WAIT_NIGHT.
 * Map_01_AceRoomChange sets both switches, each before a map reload.
 */
using System.Collections.Generic;

public class Map_01_0_NPC_Tong : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		CreateNewEvent(null, Hide, null);

		// 查看完電腦顯示
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_SURVEY_COMPUTER,
				true
			)
		};
		CreateNewEvent(triggerEvents, Show, null);

		// 談完就離開
		List<TriggerEvent> triggerEvents2 = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_WAIT_NIGHT,
				true
			)
		};
		CreateNewEvent(triggerEvents2, Hide, null);
	}
}
