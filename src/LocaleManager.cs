/*
 * Loads localized key=value text files from Resources into a static two-level dictionary, first by
 * category (ui, role, map) and then by key, and looks texts up in it. LoadLocaleSetting must run
 * before GetLocaleText, which returns null for an unknown category or key. The language is fixed
 * as zh-cn, so every path is built under Locale/zh-cn/.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class LocaleManager : MonoBehaviour
{
    // 公共语言文本内容，以type为key分类
    public static Dictionary<string, Dictionary<string, string>> commonTexts = new Dictionary<string, Dictionary<string, string>>();

    // 获取当前语言
    public static string GetLocaleLanguage() 
    {
        return "zh-cn";
    }

    // 获取语言文本
    public static string GetLocaleText(string type, string key) 
    {
        if(commonTexts.ContainsKey(type)) 
        {
            Dictionary<string, string> texts = commonTexts[type];
            if(texts.ContainsKey(key)) return texts[key];
        }
        return null;
    }

    // 加载地区文本设置
    public static void LoadLocaleSetting() 
    {
        LoadCommonText("ui");
        LoadCommonText("role");
        LoadCommonText("map");
    }

    // 加载公共文本
    private static void LoadCommonText(string type) 
    {
        string localeLanguage = GetLocaleLanguage();

        string path = "Locale/" + localeLanguage +"/00_common/" + type;
        TextAsset commonText =  Resources.Load<TextAsset>(path);
        if(commonText == null) 
        {
            Debug.LogError("文本路径不存在：" + path);
            return;
        }

        // 解析界面文本
        string[] items = commonText.text.Split(Environment.NewLine.ToCharArray());
        Dictionary<string, string> textDictionary = new Dictionary<string, string>();
        foreach(string item in items) 
        {
            if(item == "") continue;
            // A line whose value contains a second '=' splits into three parts and is dropped, so
            // "a=b=c" is ignored.
            string[] kv = item.Split(new Char[] {'='} );
            if(kv.Length != 2) continue;
            // A repeated key throws, as does loading a category twice.
            textDictionary.Add(kv[0], kv[1]);
        }

        commonTexts.Add(type, textDictionary);    
    }
}
