/*
 * Shows XiaoXing with a talk dialog by default. An entry for FC_GAME_RESULT false repeats the same
 * Show and Event_001. Once GET_EMAIL is true, XiaoXing is hidden with no event.
 */
using System.Collections.Generic;

public class Map_01_NPC_XiaoXing : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		CreateNewEvent(null, Show, Event_001);

		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.FC_GAME_RESULT,
				false
			)
		};
		// This entry matches the default, so a failed FC game leaves the talk unchanged.
		CreateNewEvent(triggerEvents, Show, Event_001);

		// 遊戲成功收了卡池後，交談事件消失
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.GET_EMAIL,
				true
			)
		};
		CreateNewEvent(triggerEvents, Hide, null);
	}

	/// <summary>
	/// 小星事件-交談.
	/// </summary>
	private void Event_001()
	{
		WindowManager.CallDialog("01_ace_room/03_talk_xiaoxing", null);
	}

}
