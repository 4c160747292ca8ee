/*
 * Serializable state of one save, held in memory by SavefileManager and written as JSON. It stores
 * keyed switches and integer values, plus the player's map, position and facing.
 */
using System.Collections.Generic;

public class SavefileData
{
    // 版本号
    public string version = "0.0.1";
    // 金币
    public int gold;
    // 开关数组
    public Dictionary<string, bool> switchs = new Dictionary<string, bool>();
    // 变量数组
    public Dictionary<string, int> values = new Dictionary<string, int>();
    // 游戏时间
    public int playTime;
    // 地图资源
    public string location;
    // 角色x坐标
    public float xPos;
    // 角色y坐标
    public float yPos;
    // 角色转向(正负1)
    public float towards = 1;
}
