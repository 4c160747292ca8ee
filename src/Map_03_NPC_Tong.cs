/*
 * Sets Tong's presence in the utility room. Tong is hidden by default, placed at a fixed spot once
 * MAP_02_TONG_VISIT is true, and hidden again when MAP_02_TONG_VISIT_END is true. No entry
 * attaches an interaction.
 */
using System.Collections.Generic;

/// <summary>
/// 地圖03橘花NPC.
/// </summary>
public class Map_03_NPC_Tong : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		CreateNewEvent(null, Hide, null);

		// 橘花來探望albert後
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_TONG_VISIT,
				true
			)
		};
		CreateNewEvent(triggerEvents, SetPosition, null);

		// 橘花探望Albert結束後
		List<TriggerEvent> triggerEvents2 = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_TONG_VISIT_END,
				true
			)
		};
		CreateNewEvent(triggerEvents2, Hide, null);
	}

	private void SetPosition()
	{
		// Placed at (-1.15, -1.31) facing right.
		SetPosition(-1.15f, -1.31f, Direct.RIGHT);
	}


}
