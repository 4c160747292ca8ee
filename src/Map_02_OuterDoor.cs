/*
 * Runs the salon's outer door. By default it plays an exit-tip dialog. With MAP_02_KNOCK_OUT_DOOR
 * true it runs the door-opening scene, Event_002. With MAP_02_TONG_DEBUT true it goes back to the
 * tip, so the scene is not replayed.
 */
using System.Collections.Generic;

public class Map_02_OuterDoor : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		CreateNewEvent(null, Show, Event_001);

		// 凌晨時敲門
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_KNOCK_OUT_DOOR,
				true
			)
		};
		CreateNewEvent(triggerEvents, Show, Event_002);

		// 觀察便條紙後
		List<TriggerEvent> triggerEvents2 = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_02_TONG_DEBUT,
				true
			)
		};
		CreateNewEvent(triggerEvents2, Show, Event_001);
	}

	private void Event_001()
	{
		WindowManager.CallDialog("02_salloon/05_out_tip", null);
	}

	private void Event_002()
	{
		// Each step nests in the previous one's callback: opening dialog, then the tong_debut
		// image, then the talk dialog.
		WindowManager.CallDialog("02_salloon/09_open_door", () =>
		{
			WindowManager.ShowImage("tong_debut");

				WindowManager.CallDialog("02_salloon/10_tong_talk", () =>
				{
					WindowManager.HideImage();
					// Sets MAP_02_TONG_DEBUT before reloading the salon. This switch places
					// Map_02_NPC_Tong, swaps this door back to the tip, and triggers TongDebut in
					// Map_02_Salloon.
					SavefileManager.SetSwitch(GameSwitchs.MAP_02_TONG_DEBUT, true);
					MapManager.FadeOut("black", 1f, 1f, () =>
					{
						// Reloads the salon with the player at (-3.43, -0.5) facing right, after
						// the fade out.
						MapManager.GoToMap("02_Salloon", -3.43f, -0.5f, Direct.RIGHT);
					});
				});
		}); 
	}

}
