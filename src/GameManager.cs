/*
 * Holds static flags that gate player input, the main menu and automatic map events, with helpers
 * that flip them and load prefabs from Resources. EventStart and EventEnd bracket a scripted
 * event: start clears the player and menu flags and halts the current player, and end sets both
 * flags back. Player.Update, WindowManager.CallMainMenu and Map.AutoHandleEvent read these flags
 * directly, so a change takes effect on their next check without any notification.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static bool enabledMainMenu = true;
    public static bool enabledPlayer = true;
    public static bool enabledMapAutoEvent = true;

    public static void GoToNotice() 
    {
        Map map = MapManager.currentMap;
        // Unity's Destroy is deferred to the end of the frame, so the old map and the notice scene
        // briefly exist together.
        if(map != null) Destroy(map.gameObject);
        InstantiatePrefab("Prefabs/Scene/00_NoticeScene");
    }

    // 事件开始
    public static void EventStart() 
    {
        Debug.Log("GameManager：EventStart");
        DisablePlayer();
        DisableMainMenu();
    }

    // 事件结束
    public static void EventEnd() 
    {
        // Frame 1 of the stack trace is the direct caller; its class name is logged to show who
        // ended the event.
        string callFunctionName = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().ReflectedType.Name;
        Debug.Log("GameManager：EventEnd，调用：" + callFunctionName);
        EnablePlayer();
        EnableMainMenu();
    }

    // 禁止玩家
    public static void DisablePlayer() 
    {
        Debug.Log("禁止玩家控制");
        enabledPlayer = false;
        Map map = MapManager.currentMap;
        if(map != null) {
            Player player = map.GetPlayer();
            // Player.Update and FixedUpdate stop running while enabledPlayer is false, so velocity
            // and the walk animation are zeroed here or the player would keep its last motion.
            if(player != null) player.SetDisabledStatus();
        }
    }
    // 启用玩家
    public static void EnablePlayer() 
    {
        Debug.Log("启用玩家控制");
        enabledPlayer = true;
    }
    
    // 禁止主菜单
    public static void DisableMainMenu() 
    {
        Debug.Log("禁用主菜单");
        enabledMainMenu = false;
    }
    // 启用主菜单
    public static void EnableMainMenu() 
    {
        Debug.Log("启用主菜单");
        enabledMainMenu = true;
    }

    // 初始化游戏对象
    public static GameObject InstantiatePrefab(string path, Transform parentTransform = null) 
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        // A missing path gives null rather than an exception.
        if(prefab == null) {
            Debug.LogError("不存在resource：" + path);
            return null;
        }
        // With a parent, the copy is placed under it; otherwise it goes to the scene root.
        if(parentTransform != null) return Instantiate(prefab, parentTransform);
        return Instantiate(prefab);
    }
}
