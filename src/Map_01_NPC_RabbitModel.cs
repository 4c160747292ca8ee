/*
 * Controls the rabbit model. By default it is shown with no event. Touching it the first time
 * plays a dialog, sets MAP_01_RABBIT_MODEL and reloads the map, and after that the switch-keyed
 * entry moves it to a fixed spot with a survey dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Map_01_NPC_RabbitModel : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		CreateNewEvent(null, Show, null);

		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_RABBIT_MODEL,
				true
			)
		};

		CreateNewEvent(triggerEvents, SetPosition, Event_001);
	}

	/// <summary>
	/// 兔模事件-回味最初關卡代表.
	/// </summary>
	private void Event_001()
	{
		WindowManager.CallDialog("01_ace_room/12_rabbit_model_survey", null);
	}

	protected override void TouchPlayerEvent()
	{
		// Once the switch is set, touching does nothing more, so the encounter plays only once.
		if (SavefileManager.GetSwitch(GameSwitchs.MAP_01_RABBIT_MODEL))
		{
			return;
		}

		WindowManager.CallDialog("01_ace_room/11_rabbit_model", () =>
		{
			SavefileManager.SetSwitch(GameSwitchs.MAP_01_RABBIT_MODEL, true);
			// The reload makes the map rebuild its entries with the switch now true, which applies
			// SetPosition and Event_001.
			MapManager.ReloadMap();
		});
	}

	/// <summary>
	/// 設置兔模座標.
	/// </summary>
	private void SetPosition()
	{
		// Fixed spot after the first encounter: (5.89, -0.523), facing right.
		SetPosition(
			5.89f,
			-0.523f,
			Direct.RIGHT
			);
	}
}
