/*
 * Registers the room's map triggers, each keyed on a save switch, and runs the cutscene chains
 * they point to. Fc_GameSuccess and Fc_GameFail fade in and play a dialog, handing CallDialog the
 * FC_GAME switch with true. FC_GAME is the switch that the third, handler-less entry is keyed on.
 * The GET_EMAIL entry starts a chain: SelectGame, then APP, then PowerFailure, each passed as the
 * next dialog's callback. The chain ends by moving to 01_AceRoomChange.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 王牌妹妹房間.
/// </summary>
public class Map_01_AceRoom : Map
{
	protected override void SetInitTriggers()
	{
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.FC_GAME_RESULT,
				true
			)
		};
		CreateNewTriggerEvent(triggerEvents, Fc_GameSuccess);

		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.FC_GAME_RESULT,
				false
			)
		};
		CreateNewTriggerEvent(triggerEvents, Fc_GameFail);

		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.FC_GAME,
				true
			)
		};
		// This entry has no handler, so when FC_GAME is true no cutscene is attached to it.
		CreateNewTriggerEvent(triggerEvents, null);

		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.GET_EMAIL,
				true
			)
		};
		// GET_EMAIL is set by Map_02_Salloon.Night just before it loads this map.
		CreateNewTriggerEvent(triggerEvents, SelectGame);
	}

	private void Fc_GameSuccess() // 拿走卡池.
	{
		MapManager.FadeIn("black", 1f, 1f, () =>
		{
			WindowManager.CallDialog("01_ace_room/01_fc_game_success", GameSwitchs.FC_GAME, true);
		});
	}

	private void Fc_GameFail() // 送回卡池.
	{
		MapManager.FadeIn("black", 1f, 1f, () =>
		{
			WindowManager.CallDialog("01_ace_room/02_fc_game_fail", GameSwitchs.FC_GAME, true);
		});
	}

	private void SelectGame()
	{
		// The computer_1 image stays up through the night dialog. APP hides it before showing
		// computer_2.
		WindowManager.ShowImage("computer_1");
		MapManager.FadeIn("black", 1f, 1f, () =>
		{
			WindowManager.CallDialog("01_ace_room/08_night", APP);
		});
	}

	private void APP()
	{
		WindowManager.HideImage();
		WindowManager.ShowImage("computer_2");
		// Waits 1.5 s with computer_2 on screen before the app dialog opens.
		WaitEvent(() =>
		{
			WindowManager.CallDialog("01_ace_room/09_app", PowerFailure);
		}, 1.5f);
	}

	private void PowerFailure()
	{
		WindowManager.HideImage();
		// This fade takes 0.5 s. The other fades in this room take 1 s.
		MapManager.FadeOut("black", 0.5f, 1f, () =>
		{
			WindowManager.CallDialog("01_ace_room/10_power_failure", () =>
			{
				// Leads to the changed room; the player lands at (-2.8, -0.8) facing right.
				MapManager.GoToMap("01_AceRoomChange", -2.8f, -0.8f, Direct.RIGHT);
			});
		});
	}

}
