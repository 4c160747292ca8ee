/*
 * Places Tong in the salon. Tong is hidden by default and placed at a fixed spot once
 * MAP_02_TONG_DEBUT is true, which Map_02_OuterDoor sets. Tong is hidden again once
 * MAP_02_STRANGE_EVENT is true, which Map_02_Salloon.StrangeEvent sets.
 */
using System.Collections.Generic;

public class Map_02_NPC_Tong : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		CreateNewEvent(null, Hide, null);

		// 開門後
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_TONG_DEBUT,
				true
			)
		};
		CreateNewEvent(triggerEvents, SetPosition, null);

		// 查看完橘花事件時
		List<TriggerEvent> triggerEvents2 = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_STRANGE_EVENT,
				true
			)
		};
		CreateNewEvent(triggerEvents2, Hide, null);
	}

	private void SetPosition()
	{
		// Placed at (-0.98, -0.55) facing left.
		SetPosition(-0.98f, -0.55f, Direct.LEFT);
	}
}
