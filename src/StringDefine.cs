/*
 * Holds compile-time constants shared across the game: Adjust event tokens, ad placement IDs, hex
 * colour codes, folder prefixes, message names and object tags. The path helpers are the only
 * methods. Each joins one folder prefix with a caller-supplied name through plain string.Format,
 * adding no separator or extension of its own. Callers therefore pass bare names and get back
 * slash-separated relative paths.
 */
using UnityEngine;

/// <summary>
/// 数据定义类
/// </summary>
public class StringDefine
{
    #region Adjust放置Token
    /// <summary>
    /// Adjust event tokens: a start token and an end token for each of maps 1 to 7, then four
    /// single tokens for car and matching events.
    /// </summary>
    public const string AdjustEventToken_Map1_Start = @"ADJUST_TOKEN_MAP1_START";
    public const string AdjustEventToken_Map1_End = @"ADJUST_TOKEN_MAP1_END";
    public const string AdjustEventToken_Map2_Start = @"ADJUST_TOKEN_MAP2_START";
    public const string AdjustEventToken_Map2_End = @"ADJUST_TOKEN_MAP2_END";
    public const string AdjustEventToken_Map3_Start = @"ADJUST_TOKEN_MAP3_START";
    public const string AdjustEventToken_Map3_End = @"ADJUST_TOKEN_MAP3_END";
    public const string AdjustEventToken_Map4_Start = @"ADJUST_TOKEN_MAP4_START";
    public const string AdjustEventToken_Map4_End = @"ADJUST_TOKEN_MAP4_END";
    public const string AdjustEventToken_Map5_Start = @"ADJUST_TOKEN_MAP5_START";
    public const string AdjustEventToken_Map5_End = @"ADJUST_TOKEN_MAP5_END";
    public const string AdjustEventToken_Map6_Start = @"ADJUST_TOKEN_MAP6_START";
    public const string AdjustEventToken_Map6_End = @"ADJUST_TOKEN_MAP6_END";
    public const string AdjustEventToken_Map7_Start = @"ADJUST_TOKEN_MAP7_START";
    public const string AdjustEventToken_Map7_End = @"ADJUST_TOKEN_MAP7_END";
    public const string AdjustEventToken_ChangedCar = @"ADJUST_TOKEN_CHANGED_CAR";
    public const string AdjustEventToken_Car_UpLevel = @"ADJUST_TOKEN_CAR_UPLEVEL";
    public const string AdjustEventToken_PlayMatching = @"ADJUST_TOKEN_PLAY_MATCHING";
    public const string AdjustEventToken_Get5Car = @"ADJUST_TOKEN_GET5CAR";
    #endregion
    #region 定义打包广告ID
    public const string BannerAd_UIMainMenu = @"";
    /// <summary>
    /// Reward ad placement IDs; each value equals its constant's own name, so a key can be found by
    /// searching for either.
    /// </summary>
    public const string RewardAd_UIReward_ReduceTime = @"RewardAd_UIReward_ReduceTime";
    public const string RewardAd_UIRewardShow_DoubleReward = @"RewardAd_UIRewardShow_DoubleReward";
    public const string RewardAd_UIZhuanPan_PlayBtn = @"RewardAd_UIZhuanPan_PlayBtn";
    public const string RewardAd_UIQianDao_DoubleReward = @"RewardAd_UIQianDao_DoubleReward";
    public const string RewardAd_UIShop_FreeCollection = @"RewardAd_UIShop_FreeCollection";
    public const string RewardAd_UICa_GetCar = @"RewardAd_UICa_GetCar";
    public const string RewardAd_UIMapInfo_OpenMap = @"RewardAd_UIMapInfo_OpenMap";
    public const string RewardAd_UIGameLose_FuHuo = @"RewardAd_UIGameLose_FuHuo";
    public const string RewardAd_UIGameWin_DoubleReward = @"RewardAd_UIGameWin_DoubleReward";
    public const string RewardAd_UIGameMatchResult_Win_DoubleReward = @"RewardAd_UIGameMatchResult_Win_DoubleReward";
    public const string RewardAd_UIGameMatchResult_Fail_MianChuChengFa = @"RewardAd_UIGameMatchResult_Fail_MianChuChengFa";
    /// <summary>
    /// Interstitial placement IDs follow the same rule: each value is its constant's own name.
    /// </summary>
    public const string InterstitialAd_UIGameWin_PlayAgain = @"InterstitialAd_UIGameWin_PlayAgain";
    public const string InterstitialAd_UIGameWin_MainMenu = @"InterstitialAd_UIGameWin_MainMenu";
    public const string InterstitialAd_UIGameWin_NextMap = @"InterstitialAd_UIGameWin_NextMap";
    public const string InterstitialAd_UIGameLose_Menu = @"InterstitialAd_UIGameLose_Menu";
    public const string InterstitialAd_UIGameLose_PlayAgain = @"InterstitialAd_UIGameLose_PlayAgain";
    public const string InterstitialAd_UIPiPei_PlayAgain = @"InterstitialAd_UIPiPei_PlayAgain";
    public const string InterstitialAd_UIPiPei_MainMenu = @"InterstitialAd_UIPiPei_MainMenu";
    #endregion 
    #region 比较常用字符串  
    /// <summary>
    /// Six-digit hexadecimal colour codes with no leading '#', so callers add any prefix or markup
    /// syntax themselves.
    /// </summary>
    public const string Color1 = @"FFFFFF";
    public const string Color2 = @"0D0A1A";
    public const string Color3 = @"FFF04E";
    public const string Color4 = @"37CEFF";
    public const string Color5 = @"FF6A47";
    public const char link = '+';
    /// <summary>
    /// A bare line feed, the same on every platform, unlike Environment.NewLine, which is "\r\n" on
    /// Windows.
    /// </summary>
    public const string Newline = "\n";
    public const int RANK_DISTANCE = -100000;
    public const string AudioPath = "sound/";
    public const string WIN = "game_win";
    #endregion
    #region resources资源路径
    /// <summary>
    /// Folder prefixes, each relative and ending in '/', so the helpers below append a name without
    /// adding a separator; a name that starts with '/' would give a double slash.
    /// </summary>
    public const string PATH_TEXTURE = @"tex/";
    public const string PATH_MATERIAL = @"Materials/";
    public const string PATH_MAP = @"Prefabs/map/";
    public const string PATH_UI = @"Prefabs/ui/";
    public const string PATH_CAR = @"Prefabs/car/";
    public const string PATH_EFFECT = @"Prefabs/effect/";
    public const string PATH_SMOKE = @"Prefabs/smoke/";
    /// <summary>
    /// The "mark" folder, read by GetMarkPath.
    /// </summary>
    public const string PATH_MARK = @"Prefabs/mark/";
    /// <summary>
    /// Joins the effect folder and a name: "spark" gives "Prefabs/effect/spark". A null name
    /// formats as empty text, giving just the folder "Prefabs/effect/".
    /// </summary>
    public static string GetEffectPrefabPath(string str)
    {
        return string.Format("{0}{1}", StringDefine.PATH_EFFECT, str);
    }
    public static string GetTexturePrefabPath(string str)
    {
        return string.Format("{0}{1}", StringDefine.PATH_TEXTURE, str);
    }
    public static string GetMaterialPrefabPath(string str)
    {
        return string.Format("{0}{1}", StringDefine.PATH_MATERIAL, str);
    }
    public static string GetMapPrefabPath(string str)
    {
        return string.Format("{0}{1}", StringDefine.PATH_MAP, str);
    }
    /// <summary>
    /// Nests under the map folder: "level1" gives "Prefabs/map/MapFiles/level1".
    /// </summary>
    public static string GetMapFilesPath(string str)
    {
        return string.Format("{0}MapFiles/{1}", StringDefine.PATH_MAP, str);
    }
    /// <summary>
    /// Same pattern with the Terrain subfolder, e.g. "t1" gives "Prefabs/map/Terrain/t1".
    /// </summary>
    public static string GetMapTerrainPath(string str)
    {
        return string.Format("{0}Terrain/{1}", StringDefine.PATH_MAP, str);
    }
    public static string GetUIPrefabPath(string str)
    {
        return string.Format("{0}{1}", StringDefine.PATH_UI, str);
    }
    public static string GetCarPrefabPath(string str)
    {
        return string.Format("{0}{1}", StringDefine.PATH_CAR, str);
    }
    public static string GetMarkPath(string str)
    {
        return string.Format("{0}{1}", StringDefine.PATH_MARK, str);
    }
    public static string GetSmokePath(string str)
    {
        return string.Format("{0}{1}", StringDefine.PATH_SMOKE, str);
    }
    #endregion
    #region 自定义事件  
    /// <summary>
    /// Custom event name; unlike the ad IDs, its value does not repeat the constant name.
    /// </summary>
    public const string GameWin_AddGoldCoinCount = "gamewein_addgoldcoinnum";
    #endregion
    #region 存档数据读取存储消息
    /// <summary>
    /// Archive read and write message names, each a single "prefix:action" string. The prefix's
    /// letter case differs between constants (Flycar and FlyCar), so any exact string match must
    /// use each value as written.
    /// </summary>
    public const string ReadArchive = @"Flycar:ReadArchive";
    public const string WriteArchive = @"Flycar:WriteArchive";
    #endregion
    #region 更新服务器操作记录
    /// <summary>
    /// Server operation-record message names, in the same prefix:action form.
    /// </summary>
    public const string UpdateOperateRecord = @"FlyCar:UpdateOperateRecord";
    public const string GetRealPlayerOperateList = @"FlyCar:GetRealPlayerOperateList";
    #endregion
    #region 排行榜数据
    /// <summary>
    /// Rank list, name edit and data clear message names.
    /// </summary>
    public const string GetRankList = @"FlyCar:GetRankList";
    public const string EditPlayerName = @"Flycar:EditPlayerName";
    public const string ClearData = @"Flycar:clearData";
    #endregion
    #region 物体标签
    /// <summary>
    /// Unity tags of track triggers and prefabs (objType 2 takes its tag from the map data).
    /// </summary>
    public const string Obstacles = @"Obstacles";
    /// <summary>
    /// Unity tag comparisons are exact and case-sensitive, so each value must match a tag defined
    /// in the project's tag list letter for letter.
    /// </summary>
    public const string LeftArea = @"LeftArea";
    public const string RightArea = @"RightArea";
    public const string QuickenArea = @"QuickenArea";
    public const string SlowArea = @"SlowArea";
    public const string SlowArea2 = @"SlowArea2";
    public const string Finish = @"Finish";
    public const string Gold = @"Gold";
    public const string Strike = @"Strike";
    #endregion
}
