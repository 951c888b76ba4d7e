/*
 * Central table of string values: config resource paths under the Config folder, sound asset
 * names, and analytics event keys. The Config paths are built from ConfigPath on each read, so
 * changing ConfigPath moves every one of them. The Sound and BI strings are mutable static fields,
 * not constants, so code can reassign them at runtime.
 */
using UnityEngine;

public class GameDefine
{

    #region “Config”相关
    /// <summary>
    /// ConfigPath is a bare relative folder name with no leading or trailing slash; the Config
    /// properties add the separating slash themselves.
    /// </summary>
    public static string ConfigPath
    {
        get { return "Config"; }
    }

    /// <summary>
    /// Each property returns a path such as "Config/WordConfig" without a file extension, rebuilt
    /// from ConfigPath every time it is read.
    /// </summary>
    public class Config
    {
        public static string WordConfig { get { return ConfigPath + "/WordConfig"; } }
        public static string GameGlobalConfig { get { return ConfigPath + "/GameGlobalConfig"; } }
        public static string MapConfig { get { return ConfigPath + "/MapConfig"; } }
        public static string PlayerConfig { get { return ConfigPath + "/PlayerConfig"; } }
        public static string NpcConfig { get { return ConfigPath + "/NpcConfig"; } }
        public static string TrapConfig { get { return ConfigPath + "/TrapConfig"; } }
        public static string ItemConfig { get { return ConfigPath + "/ItemConfig"; } }
        public static string BuffConfig { get { return ConfigPath + "/BuffConfig"; } }
        public static string DistConfig { get { return ConfigPath + "/DistConfig"; } }
        public static string NoviceConfig { get { return ConfigPath + "/NoviceConfig"; } }
        public static string ChiefConfig { get { return ConfigPath + "/ChiefConfig"; } }
    }
    #endregion

    #region 声音
    /// <summary>
    /// Sound values are bare name strings with no folder or extension; several of them differ from
    /// their field names, such as Shop3 and UI_Common_Click_1.
    /// </summary>
    public class Sound
    {
        //登录界面背景音乐
        public static string LoginBG = "Theme6";

        //镇上背景音乐
        public static string Town_1_BG = "Town1";

        //战斗背景音乐
        public static string Battle_1_BG = "Battle1";

        //战败背景音乐
        public static string Defeat1_BG = "Defeat1";

        //胜利背景音乐
        public static string Victory1_BG = "Victory1";

        //商店商店背景音乐
        public static string Shop3 = "2000_Shop3";

        //UI按钮点击音效（一般性点击）
        public static string UI_Common_Click_1 = "System_Button_click_01";

        //UI按钮点击音效（一般性点击-查看，装载，盘查）
        public static string UI_Common_Tap = "CommonTap";

        //UI按钮点击音效（关闭按钮）
        public static string UI_Common_Close = "CloseBtn";

        //UI(英雄，铠甲等界面）选中成功
        public static string UI_Selected = "UI_Selected";
    }
    #endregion

    #region BI打点
    /// <summary>
    /// BI holds event-name keys whose string values equal their field names, so renaming a field
    /// leaves the key string unchanged unless the value is edited too.
    /// </summary>
    public class BI
    {
        //用户id
        public static string UserGUID = "UserGUID";

        //开始游戏
        public static string StartGame = "StartGame";

        //在开始界面点击进入匹配
        public static string OnClickButtonMatch = "OnClickButtonMatch";

        //匹配成功
        public static string MatchSuccess = "MatchSuccess";

        //匹配失败
        public static string MatchFailed = "MatchFailed";

        //开始战斗
        public static string StartBattle = "StartBattle";

        //点击巨斧按钮
        public static string ClickAxeBtn = "ClickAxeBtn";

        //点击喷射加速按钮
        public static string ClickTurboBtn = "ClickTurboBtn";

        //持续时间
        public static string RoundTime = "RoundTime";

        //点击重新开始按钮
        public static string RestartBtn = "RestartBtn";

        //点击暂停按钮
        public static string PauseBtn = "PauseBtn";

        //点击继续按钮
        public static string ResumeBtn = "ResumeBtn";

        //点击退出按钮
        public static string QuitBtn = "QuitBtn";

        //得分数
        public static string FinishScore = "FinishScore";
    }
    #endregion

}
