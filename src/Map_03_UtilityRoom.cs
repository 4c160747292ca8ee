/*
 * Sets up the utility room map's switch-gated events and plays them as chains of fades, waits and
 * dialogs. Event_002 sets the switch named in Event_003's trigger before reloading the map.
 * Event_003 ends by setting the switch named in the last trigger, which carries no action.
 */
using System.Collections.Generic;

public class Map_03_UtilityRoom : Map {
    protected override void SetInitTriggers() {
        CreateNewTriggerEvent(null, Event_001);
        CreateNewTriggerEvent(new List<TriggerEvent>() {
            new TriggerSwitchEvent(GameSwitchs.MAP_02_PAPER, true)
        }, null);
        CreateNewTriggerEvent(new List<TriggerEvent>() {
            new TriggerSwitchEvent(GameSwitchs.MAP_02_STRANGE_EVENT, true)
        }, Event_002);
        CreateNewTriggerEvent(new List<TriggerEvent>() {
            new TriggerSwitchEvent(GameSwitchs.MAP_02_TONG_VISIT, true)
        }, Event_003);
        CreateNewTriggerEvent(new List<TriggerEvent>() {
            new TriggerSwitchEvent(GameSwitchs.MAP_02_TONG_VISIT_END, true)
        }, null);
    }
    void Event_001() {
        // -> 대사 자동 재생
        WaitEvent(() => {
            WindowManager.CallDialog("03_utility_room/01_change", null);
        }, 1.5f);
    }
    void Event_002() {
        // -> 페이드 아웃
        MapManager.FadeOut("black", 1f, 1f, () => {
            // 스위치 설정
            SavefileManager.SetSwitch(GameSwitchs.MAP_02_TONG_VISIT, true);
            // -> 리로딩
            MapManager.ReloadMap();
        });
    }
    void Event_003() {
        // -> 위치 조정
        MapManager.SetPlayerPosition(0.42f, -1.29f, Direct.LEFT);
        // -> 페이드 인 / 대사 자동 재생
        MapManager.FadeIn("black", 1f, 1f, () => {
            WaitEvent(() => {
                // Each step starts only from the previous step's callback, so the dialogs, the
                // note image and the waits run strictly one after another.
                WindowManager.CallDialog("03_utility_room/06_tong_visit", () => {
                    // -> 쪽지 표시
                    WindowManager.ShowImage("strange_paper");
                    // 1초 뒤에 쪽지 대사 표시
                    WaitEvent(() => {
                        WindowManager.CallDialog("03_utility_room/07_strange_paper", () => {
                            // The note image is hidden once its dialog closes and before the
                            // closing dialog opens.
                            WindowManager.HideImage();
                            WindowManager.CallDialog("03_utility_room/08_strange_paper_end", () => {
                                // 스위치 설정
                                SavefileManager.SetSwitch(GameSwitchs.MAP_02_TONG_VISIT_END, true);
                                // The reload happens only after the end switch has been set.
                                MapManager.ReloadMap();
                            });
                        });
                    }, 1f);
                });
            }, 0.5f);
        });
    }
}
