/*
 * Drives the salon's story through trigger entries keyed on save switches. The untriggered TV_News
 * chain runs TV_News, then GetEmail, then Night, which sets GET_EMAIL and loads 01_AceRoom.
 * Map_01_AceRoom starts its night chain on that switch. SisterRoom and KnockDoor hand CallDialog
 * the next switch with true. TongDebut runs a chain ending in StrangeEvent, which sets
 * MAP_02_STRANGE_EVENT and reloads. Each switch that advances a stage gets its own entry; the ones
 * with no handler attach nothing.
 */
using System.Collections.Generic;

/// <summary>
/// 沙龍.
/// </summary>
public class Map_02_Salloon : Map
{

	protected override void SetInitTriggers()
	{
		// 冷氣房沙發上的新聞
		CreateNewTriggerEvent(null, TV_News);

		// 全部調查結束，收到信
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_ALL_SURVEY,
				true
			)
		};
		// MAP_01_ALL_SURVEY comes from Map_01_AceRoomChange.AllSurvey.
		CreateNewTriggerEvent(triggerEvents, SisterRoom);

		// 查看妹妹房間後
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_SISTER_ROOM,
				true
			)
		};
		CreateNewTriggerEvent(triggerEvents, null);

		// 查看便條紙後
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_PAPER,
				true
			)
		};
		// MAP_02_PAPER is handed to CallDialog by Map_03_Desk.Event_001.
		CreateNewTriggerEvent(triggerEvents, KnockDoor);

		// 凌晨敲門後
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_KNOCK_OUT_DOOR,
				true
			)
		};
		CreateNewTriggerEvent (triggerEvents, null);

		// 查看橘花
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_TONG_DEBUT,
				true
			)
		};
		CreateNewTriggerEvent(triggerEvents, TongDebut);

		// 查看橘花後的插曲事件
		triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_STRANGE_EVENT,
				true
			)
		};
		CreateNewTriggerEvent (triggerEvents, null);
	}

	private void TV_News()
	{
		MapManager.FadeOut("black", 1f, 1f, () =>
		{
			// The player is placed while the screen is faded out, before the TV image is shown.
			MapManager.SetPlayerPosition(-3.6f, -0.5f, 0f);
			WindowManager.ShowImage("tv_news");
			// Waits 1 s on the TV image before the news dialog opens.
			WaitEvent(() =>
			{
				WindowManager.CallDialog("02_salloon/01_tv_news", () =>
				{
					WindowManager.HideImage();
					MapManager.FadeIn("black", 1f, 1f, () =>
					{
						WindowManager.CallDialog("02_salloon/02_god_hide", GetEmail);
					});
				});
			}, 1f);
		});
	}

	private void GetEmail()
	{
		WindowManager.ShowImage("get_email");
		WaitEvent(() =>
		{
			WindowManager.CallDialog("02_salloon/03_get_email", () =>
			{
				WindowManager.HideImage();
				MapManager.FadeOut("black", 1f, 1f, () =>
				{
					// Night is passed as this dialog's callback, so the map change waits for the
					// dialog.
					WindowManager.CallDialog("02_salloon/04_night", Night);
				});
			});
		}, 1.5f);
	}

	private void Night()
	{
		// The switch is set before GoToMap so that 01_AceRoom loads with GET_EMAIL true. That
		// starts Map_01_AceRoom.SelectGame and hides Map_01_NPC_XiaoXing.
		SavefileManager.SetSwitch(GameSwitchs.GET_EMAIL, true);

		MapManager.GoToMap("01_AceRoom", 1.44f, -0.8f, Direct.RIGHT);
	}

	private void SisterRoom()
	{
		WindowManager.CallDialog("02_salloon/06_sister_room", 
			GameSwitchs.MAP_02_SISTER_ROOM, true);
	}

	private void KnockDoor()
	{
		WindowManager.CallDialog("02_salloon/08_knock_out_door", 
			GameSwitchs.MAP_02_KNOCK_OUT_DOOR, true);
	}

	private void TongDebut()
	{
		MapManager.FadeIn("black", 1f, 1f, () =>
		{
			WindowManager.CallDialog("02_salloon/11_parallel_world", () =>
			{
				WindowManager.ShowImage("tong_email");
				// Waits 1.5 s on the tong_email image. StrangeEvent, passed as the dialog's
				// callback, hides the image.
				WaitEvent(() => 
				{
					WindowManager.CallDialog("02_salloon/12_tong_email", StrangeEvent);
				}, 1.5f);
			});
		});
	}

	private void StrangeEvent()
	{
		WindowManager.HideImage();
		WindowManager.CallDialog("02_salloon/13_strange_event", () =>
		{
			SavefileManager.SetSwitch(GameSwitchs.MAP_02_STRANGE_EVENT, true);
			// The reload applies MAP_02_STRANGE_EVENT, which hides Map_02_NPC_Tong.
			MapManager.ReloadMap();
		});
	}
}
