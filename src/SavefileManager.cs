/*
 * Static access to the single in-memory save. Switches and integer values are read with defaults
 * of false and 0 and written by key. GetCurrentSavefile hands out the shared object, which maps
 * and the player update directly. LoadSavefile and Save convert a SavefileData to and from JSON
 * with LitJson, in files named save<index>.json under Application.dataPath/Savefile. Loading
 * returns the data without making it the current save.
 */
using System.IO;
using LitJson;
using UnityEngine;

public class SavefileManager : MonoBehaviour
{
    // 存储数据
    public static SavefileData savefileData = new SavefileData();
    // 存储地点
    public static string path = Application.dataPath + "/Savefile/";

    // 获取数据节点值
    public static int GetValue(string key) 
    {
        // A missing key reads as 0, and TriggerValueEvent compares against that.
        return savefileData.values.ContainsKey(key) ? savefileData.values[key] : 0;
    }

    // 获取数据开关
    public static bool GetSwitch(string key) 
    {
        return savefileData.switchs.ContainsKey(key) && savefileData.switchs[key];
    }

    // 设置数据开关
    public static void SetSwitch(string key, bool value) 
    {
        if(savefileData.switchs.ContainsKey(key)) 
        {
            savefileData.switchs[key] = value;
        } 
        else
        {
            savefileData.switchs.Add(key, value);
        }
    }

    public static void IncrementValue(string key, int value) 
    {
        if(!savefileData.values.ContainsKey(key)) 
        {
            // A new key starts at the increment itself: IncrementValue("k", 3) gives 3, and an
            // existing 3 incremented by 2 gives 5.
            savefileData.values[key] = value;
        }
        else 
        {
            savefileData.values[key] += value;
        }
    }

    public static void DecrementValue(string key, int value) 
    {
        if(!savefileData.values.ContainsKey(key)) 
        {
            // A new key starts at the negated amount: DecrementValue("k", 2) gives -2.
            savefileData.values[key] = -value;
        }
        else 
        {
            savefileData.values[key] -= value;
        }
    }

    public static void SetValue(string key, int value) 
    {
        if(savefileData.values.ContainsKey(key)) 
        {
            savefileData.values[key] = value;
        } 
        else
        {
            savefileData.values.Add(key, value);
        }
    }

    // 获取当前存档
    public static SavefileData GetCurrentSavefile() 
    {
        if(savefileData == null) return new SavefileData();
        return savefileData;
    }

    // 加载存档数据
    public static SavefileData LoadSavefile(int index) 
    {
        string realPath = GetRealPath(index);
        SavefileData data = null;
        // A missing file gives null rather than an exception.
        if(File.Exists(realPath)) {
            var json = File.ReadAllText(realPath);
            data = JsonMapper.ToObject<SavefileData>(json);
        }
        return data;
    }

    private static string GetRealPath(int index) 
    {
        // Example: index 2 gives path + "/save2.json".
        return path + "/save" + index + ".json";
    }

    // 保存存档
    public static void Save(SavefileData data, int index) 
    {
        string realPath = GetRealPath(index);
        string jsonString = JsonMapper.ToJson(data);
        // WriteAllText throws if the Savefile directory does not exist.
        File.WriteAllText(realPath, jsonString); 
    }
}
