/// <summary>
/// Names the string keys of boolean switches kept in the savefile's switchs dictionary, read
/// through SavefileManager.GetSwitch and TriggerSwitchEvent and written through SetSwitch. Each
/// constant is only a dictionary key, so two constants with equal text would share one switch, and
/// a key never set reads as false.
/// </summary>
public class GameSwitchs
{
    public const string FC_GAME_RESULT = "fc_game_result";
    public const string FC_GAME = "fc_game";

    // 至少拿到过邮件调查结果

    public const string GET_EMAIL = "get_email";

    // 至少想起过兔子人偶

    public const string MAP_01_RABBIT_MODEL = "map_01_rabbit_model";

    // 是否调查过电脑
    public const string MAP_01_COMPUTER = "map_01_computer";
    // 是否玩家调查妹妹床
    public const string MAP_01_BED = "map_01_bed";
    // 是否玩家调查妹妹柜子
    public const string MAP_01_SHOWCASE = "map_01_showcase";
    /// <summary>
    /// This key is stored as upper-case text, unlike most keys here. Keys compare case-sensitively,
    /// so the exact text must match wherever it is set or checked.
    /// </summary>
    public const string MAP_01_FC_MACHINE= "MAP_01_FC_MACHINE";
    public const string MAP_01_ALL_SURVEY = "MAP_01_ALL_SURVEY";

    // 是否玩家调查妹妹游戏椅
    public const string MAP_02_SISTER_ROOM = "map_02_sister_room";

    // 是否玩家捡起过纸条
    public const string MAP_02_PAPER = "map_02_paper";

    public const string MAP_02_KNOCK_OUT_DOOR = "map_02_knock_out_door";

    // 处于小瞳出孤儿院脚步声之前
    public const string MAP_02_TONG_DEBUT = "map_02_tong_debut";
    // 处于脚步声和奇怪事件之前
    public const string MAP_02_STRANGE_EVENT = "map_02_strange_event";

    public const string MAP_02_TONG_VISIT= "map_02_tong_visit";
    public const string MAP_02_TONG_VISIT_END= "map_02_tong_visit_end";

    public const string MAP_01_SURVEY_COMPUTER = "map_01_survey_computer";
    public const string MAP_01_WAIT_NIGHT = "map_01_wait_night";
}
