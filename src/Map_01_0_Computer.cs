using System.Collections.Generic;

public class Map_01_0_Computer : NPC
{
	/// <summary>
	/// 設置預設事件，由子類別依需求重寫
	/// </summary>
	protected override void SetEvents()
	{
		// Makes the computer examinable. The untriggered entry plays the computer dialog, whose
		// callback sets MAP_01_COMPUTER and runs the shared room check. A second entry, keyed on
		// MAP_01_COMPUTER being true, pairs with the generic already-examined dialog.
		CreateNewEvent(null, Show, Event_001);

		// 調查完顯示是否調查
		List<TriggerEvent> triggerEvents = new List<TriggerEvent>
		{
			new TriggerSwitchEvent
			(
				GameSwitchs.MAP_01_COMPUTER,
				true
			)
		};
		CreateNewEvent(triggerEvents, Show, Event_002);
	}

	/// <summary>
	/// 調查電腦.
	/// </summary>
	private void Event_001()
	{
		WindowManager.CallDialog("01_ace_room_change/03_computer", () =>
		{
			// MAP_01_COMPUTER is one of the four switches that Map_01_AceRoomChange's AllSurvey
			// trigger requires to be true.
			SavefileManager.SetSwitch(GameSwitchs.MAP_01_COMPUTER, true);
			CommonEvent.AceRoomAllSurveyCheck();
		});
	}

	/// <summary>
	/// 是否調查.
	/// </summary>
	private void Event_002()
	{
		WindowManager.CallDialog("01_ace_room_change/01_is_survey", null);
	}

}
