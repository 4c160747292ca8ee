using System.Collections.Generic;

public class Map_01_0_Door : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		// Until every object is surveyed the door only gives a hint; after MAP_01_ALL_SURVEY it
		// leads to the salon.
		CreateNewEvent(null, Show, Event_001);

		// 調查完顯示是否調查
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_ALL_SURVEY,
				true
			)
		};
		CreateNewEvent(triggerEvents, Show, Event_002);
	}

	/// <summary>
	/// 提示.
	/// </summary>
	private void Event_001()
	{
		WindowManager.CallDialog("01_ace_room_change/07_door_tip", null);
	}

	/// <summary>
	/// 前往沙龍.
	/// </summary>
	private void Event_002()
	{
		// Arrive in the salon at (-8.2, -0.5), facing right.
		MapManager.GoToMap("02_Salloon", -8.2f, -0.5f, Direct.RIGHT);
	}

}
