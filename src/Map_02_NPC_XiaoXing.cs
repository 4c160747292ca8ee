/*
 * Shows XiaoXing in the salon until MAP_01_ALL_SURVEY is true, which
 * Map_01_AceRoomChange.AllSurvey sets, then hides XiaoXing.
 */
using System.Collections.Generic;

public class Map_02_NPC_XiaoXing : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		CreateNewEvent(null, Show, null);

		// 全部調查完事件
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_ALL_SURVEY,
				true
			)
		};
		CreateNewEvent(triggerEvents, Hide, null);
	}
}
