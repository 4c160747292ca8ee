/*
 * Drives the changed room's story through trigger entries keyed on save switches. The untriggered
 * WakeUp plays after a 2 s wait. Once all four examine switches are true, AllSurvey sets
 * MAP_01_ALL_SURVEY. Later stages advance in this order: SurveyComputer sets
 * MAP_01_SURVEY_COMPUTER and reloads, TalkTong sets MAP_01_WAIT_NIGHT and reloads, and WaitNight
 * spawns the Paper animation, whose close callback ZeroClock moves on to the notice screen.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 王牌妹妹房間更衣間.
/// </summary>
public class Map_01_AceRoomChange : Map
{
	protected override void SetInitTriggers()
	{
		// 起床事件
		CreateNewTriggerEvent(null, WakeUp);

		// 全部調查完事件
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_COMPUTER,
				true
			),
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_BED,
				true
			),
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_SHOWCASE,
				true
			),
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_FC_MACHINE,
				true
			),
		};
		// These four switches are set by the bed, computer, showcase and FC machine objects.
		// AllSurvey is attached only when every one of them is true.
		CreateNewTriggerEvent(triggerEvents, AllSurvey);

		// 全部調查完後事件
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_ALL_SURVEY,
				true
			)
		};
		// This entry has no handler, so after MAP_01_ALL_SURVEY is set, nothing replays.
		CreateNewTriggerEvent(triggerEvents, null);

		// 查看電腦
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_TONG_DEBUT,
				true
			)
		};
		// MAP_02_TONG_DEBUT is set by Map_02_OuterDoor when the door scene ends.
		CreateNewTriggerEvent(triggerEvents, SurveyComputer);

		// 與橘花交談
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_SURVEY_COMPUTER,
				true
			)
		};
		CreateNewTriggerEvent(triggerEvents, TalkTong);

		// 等夜裡
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_WAIT_NIGHT,
				true
			)
		};
		CreateNewTriggerEvent(triggerEvents, WaitNight);
	}

	private void WakeUp()
	{
		// WakeUp waits 2 s, fades in over 1 s, then opens the wake-up dialog.
		WaitEvent(() =>
		{
			MapManager.FadeIn("black", 1f, 1f, () =>
			{
				WindowManager.CallDialog("01_ace_room_change/05_wakeup", null);
			});
		}, 2f);
	}

	/// <summary>
	/// 全部調查完的事件.
	/// </summary>
	private void AllSurvey()
	{
		WindowManager.CallDialog("01_ace_room_change/08_all_survey", () =>
		{
			// The door and Map_02_Salloon read MAP_01_ALL_SURVEY, and Map_02_NPC_XiaoXing is
			// hidden by it.
			SavefileManager.SetSwitch(GameSwitchs.MAP_01_ALL_SURVEY, true);
		});
	}

	/// <summary>
	/// 查看電腦
	/// </summary>
	private void SurveyComputer()
	{
		MapManager.FadeOut("black", 1f, 1f, () =>
		{
			// The player is placed and the switch is set before the reload, so the reloaded map
			// starts under MAP_01_SURVEY_COMPUTER.
			MapManager.SetPlayerPosition(0.44f, -0.8f, Direct.RIGHT);
			SavefileManager.SetSwitch(GameSwitchs.MAP_01_SURVEY_COMPUTER, true);
			MapManager.ReloadMap();
		});
	}

	/// <summary>
	/// 與橘花交談
	/// </summary>
	private void TalkTong()
	{
		// Here the fade in waits 0.5 s after it ends, not the 1 s of the other fades.
		MapManager.FadeIn("black", 1f, 0.5f, () =>
		{
			// After the visit dialog, the room fades out, sets MAP_01_WAIT_NIGHT and reloads. That
			// switch hides Map_01_0_NPC_Tong.
			WindowManager.CallDialog("01_ace_room_change/09_tong_visit", () =>
			{
				MapManager.FadeOut("black", 1f, 1f, () =>
				{
					SavefileManager.SetSwitch(GameSwitchs.MAP_01_WAIT_NIGHT, true);
					MapManager.ReloadMap();
				});
			});
		});
	}

	private void WaitNight()
	{
		MapManager.FadeIn("black", 1f, 1f, () =>
		{
			WindowManager.CallDialog("01_ace_room_change/10_wait_night", () =>
			{
				// Loads the note prefab with a null second argument. The component lookup assumes
				// the prefab carries Map_01_0_Paper.
				Map_01_0_Paper paper = GameManager.InstantiatePrefab(
					"Prefabs/UI/Paper",
					null
					).GetComponent<Map_01_0_Paper>();
				// ZeroClock becomes the note's close callback and runs only after the note's
				// animation and its 2 s hold.
				paper.Init(ZeroClock);
			});
		});
	}

	/// <summary>
	/// 午夜鐘聲.
	/// </summary>
	private void ZeroClock()
	{
		WindowManager.CallDialog("01_ace_room_change/11_zero_clock", () =>
		{
			GameManager.GoToNotice();
		});
	}

}
