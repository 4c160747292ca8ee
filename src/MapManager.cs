/*
 * Static entry points for map switching and screen fades. GoToMap destroys the current map, writes
 * the destination and position into the savefile, instantiates the map prefab from Prefabs/Scene/
 * and spawns the player. ReloadMap replays GoToMap from the saved data. Both fades share one fade
 * effect that is created on first use, and FadeIn only animates after a FadeOut has created it.
 */
using System;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public static Map currentMap;
    public static FR_FadeEffect fadeEffect;

    // 重新加载地图
    public static void ReloadMap() 
    {
        if(currentMap == null) 
        {
            Debug.LogError("不存在当前地图，无法重新加载");
            return;
        }
        var data = SavefileManager.GetCurrentSavefile();
        // The saved facing is passed on, so the player's direction survives the reload.
        GoToMap(data.location, data.xPos, data.yPos, data.towards);
    }

    // 设置Player位置和朝向
    public static void SetPlayerPosition(float x, float y, float towards = 0)
    {
        if(currentMap == null)
        {
            Debug.Log("当前不存在map");
            return;
        }
        // The default towards of 0 keeps the saved facing; see Map.SetPlayerPosition.
        Vector2 pos = new Vector2(x, y);
        currentMap.SetPlayerPosition(pos, towards);
    }

    // 屏幕淡出
    public static void FadeOut(string color, float fadeTime, float delayTime, Action callback) 
    {
        CreateFadeEffect("fadeOut", color, fadeTime, delayTime, callback);
    }
    // 恢复正常
    public static void FadeIn(string color, float fadeTime, float delayTime, Action callback) 
    {
        // Without an earlier fade-out nothing needs restoring, so only the callback runs and the
        // caller's chain of steps still continues.
        if(fadeEffect == null) 
        {
            Debug.Log("执行fadeOut后才可中fadeIn，只执行回调");
            if(callback != null) callback();
            return;
        }
        CreateFadeEffect("fadeIn", color, fadeTime, delayTime, callback);
    }

    private static void CreateFadeEffect(string type, string color, float fadeTime, float delayTime, Action callback) 
    {
        if(fadeEffect == null) 
        {
            // 初始化fadeEffect
            fadeEffect = GameManager.InstantiatePrefab("FR/Prefabs/FadeEffect").GetComponent<FR_FadeEffect>();
        }

        // White is the default, used when the color is null or any name other than white or black.
        Color fadeColor = new Color(1, 1, 1);
        if(color != null) {
        switch(color) {
            case "white": 
                fadeColor = new Color(1.0f, 1.0f, 1.0f);
            break;

            case "black":
                fadeColor = new Color(0.0f, 0.0f, 0.0f);
            break;
        }
        }

        fadeEffect.Init(type, null, callback, fadeColor, fadeTime, delayTime);
        fadeEffect.StartAnimate();
    }
    

    // 前往地图
    public static void GoToMap(string scene, float x, float y, float towards = 0) 
    {
        Vector2 pos = new Vector2(x, y);
        // The new map's Awake also sets currentMap, so the assignment below repeats what Awake has
        // already done.
        if(currentMap != null) Destroy(currentMap.gameObject);

        // 地图跳转时要替换存储地图到存档文件
        var data = SavefileManager.GetCurrentSavefile();
        data.location = scene;
        data.xPos = pos.x;
        data.yPos = pos.y;
        data.towards = towards;
        currentMap = GameManager.InstantiatePrefab("Prefabs/Scene/" + scene).GetComponent<Map>();
        // Creating the player also hands it to the camera follower.
        currentMap.CreatePlayerAndSetPosition(pos, towards);
    }
}
