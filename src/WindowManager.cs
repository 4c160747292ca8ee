/*
 * Static launcher for UI prefabs: the CG picture, the event selection panel, the main menu and
 * dialogs. CallDialog reads a localized text asset, turns its lines into DialogData entries and
 * hands them to a new Dialog. Its overloads wrap a map jump or a switch change as the callback run
 * when the dialog finishes. Only one CG is tracked at a time, in cg.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Dialog;

public class WindowManager : MonoBehaviour
{
    public static CG cg;

    // 获取对话命令
    public static string[] GetDialogCommands() 
    {
        // These are the first comma-separated fields of lines that are commands rather than
        // speech; CallDialog compares each line against them.
        return new string[] {"wait", "img-show", "img-hide", "fade-in", "fade-out"};
    }

    // 隐藏当前界面图片
    public static void HideImage() 
    {
        // With no picture shown, this does nothing.
        if(cg != null) 
        {
            cg.CloeseEvent();
            cg = null;
        }
    }

    // 显示界面图片
    public static void ShowImage(string path) 
    {
        // If the sprite is missing, CG.Init logs an error and the picture object still appears,
        // with its image unchanged.
        cg = GameManager.InstantiatePrefab("Prefabs/UI/CG").GetComponent<CG>();
        cg.Init(path);
    }

    // 唤起事件选择面板
    public static void CallSelectEventPanel(Dictionary<int, MapEvent> mapEvents, Action closeCallback = null) 
    {
        GameObject window = GameManager.InstantiatePrefab("Prefabs/UI/SelectEventPanel");
        window.GetComponent<SelectEventPanel>().Init(mapEvents, closeCallback);
    }

    // 唤起菜单
    public static void CallMainMenu(Action closeCallback) 
    {
        // When the menu is disabled, no menu opens and the close callback is not called.
        if(!GameManager.enabledMainMenu) 
        {
            Debug.Log("主菜单已被禁用");
            return;
        }
        GameObject window = GameManager.InstantiatePrefab("Prefabs/UI/MainMenu");
        window.GetComponent<MainMenu>().Init(closeCallback);
    }

    // 唤起对话框切换地图
    public static void CallDialog(string textPath, string mapName, float x, float y, float towards = 0) 
    {
        // The map jump happens only when the dialog finishes, through its callback.
        CallDialog(textPath, () =>  
        {
            MapManager.GoToMap(mapName, x, y, towards);
        });
    }

    // 唤起对话框设置开关
    public static void CallDialog(string textPath, string switchName, bool res = true) 
    {
        CallDialog(textPath, () =>  
        {
            SavefileManager.SetSwitch(switchName, res);
        });
    }

    /// <summary>
    /// 加载对话
    /// </summary>
    /// <param name="textPath"></param>
    /// <param name="callback"></param>
    public static void CallDialog(string textPath, Action callback = null) 
    {
        string localeLanguage = LocaleManager.GetLocaleLanguage();
        // Example: textPath "map/01" loads Locale/zh-cn/map/01.
        TextAsset resourceAsset = Resources.Load("Locale/" + localeLanguage +"/" + textPath) as TextAsset;
        if(resourceAsset == null) 
        {
            Debug.LogError("找不到文件：" + "Locale/" + localeLanguage +"/" + textPath);
            // A missing asset returns without opening a dialog, so the callback, and with it any
            // map jump or switch change, never runs.
            return;
        }
        // Blank lines are dropped before pairing.
        List<string> items = FilterArray(resourceAsset.text.Split(System.Environment.NewLine.ToCharArray())) ;
        List<DialogData> dialogDatas = new List<DialogData>();

        string[] commands = WindowManager.GetDialogCommands();

        for(int i=0; i < items.Count;) 
        {
            // Substring(1) drops the line's first character; "*fade-in,black" gives
            // "fade-in,black", and kv[0] is "fade-in".
            string trimStrLine = items[i].Trim().Substring(1);
            string[] kv = trimStrLine.Split(new Char[] {','} );

            // 属于command的
            if(Array.IndexOf(commands, kv[0]) != -1) {
                
                DialogData dialogData = new DialogData {
                    command = trimStrLine,
                    text = ""
                };
                dialogDatas.Add(dialogData);
                i ++;
                continue;
            }
            // A speech header on the last line has no text line and gets an empty text.
            DialogData dialogData1 = StringToDialogData(items[i], i + 1 < items.Count ? items[i + 1] : "");
            dialogDatas.Add(dialogData1);
            // Skips the header and its text line, so the items [header, text, command] produce two
            // entries.
            i += 2;
        }

        GameObject window = GameManager.InstantiatePrefab("Prefabs/UI/Dialog");
        Dialog dialog = window.GetComponent<Dialog>();
        dialog.Init(dialogDatas, callback);
        dialog.Handle();
    }

    private static DialogData StringToDialogData(string commandLine, string text) 
    {
        // Both command and text are trimmed, and the command loses its first character just as
        // command lines do.
        string trimStrLine = commandLine.Trim().Substring(1);
        DialogData dialogData = new DialogData {
            command = trimStrLine,
            text = text.Trim()
        };
        return dialogData;
    }

    private static List<string> FilterArray(string[] items) 
    {
        List<string> list = new List<string>();
        foreach(var value in items) {
            // Splitting on CR and LF separately leaves empty items between them; those and
            // whitespace-only lines are skipped here, and each line that is kept is trimmed.
            if(string.IsNullOrWhiteSpace(value)) continue;
            list.Add(value.Trim());
        }
        return list;
    }
}
