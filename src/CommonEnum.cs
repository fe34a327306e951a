namespace CommonEnum
{
    /// <summary>
    /// Scene ids in build order: 00_SceneLoading, 01_GameMenu, 02_GamePlay (see ScenesManager).
    /// </summary>
    public enum SceneType
    {
        SceneLoading = 0,
        GameMenu = 1,
        GamePlay = 2,
    }

    public enum GamePatternType
    {
        ChuangGuan = 0,
        PiPei = 1,
    }

    public enum BattleType
    {
        Unknow = 0,
        GameYinDao,
        GameCdTime,
        GamePlay,
        GamePause,
        GameEndCDTime,
        GameEnd,
    }

    public enum GameResultType
    {
        Win = 0,
        Fail = 1,
    }

    public enum GuideType
    {
        None = 0,
        Move,
        Text_Finger,
        Text_IKnowBtn,
    }

    /// <summary>
    /// OperationData._type: 1 swipe, 2 tap (UIOperation).
    /// </summary>
    public enum OperationType
    {
        HuaDong = 1,
        Click = 2,
    }

    public enum RotateType
    {
        X = 0,
        Y,
        Z,
    }

    /// <summary>
    /// CardData.unlock_state in json/Car; the numbers follow the main menu's unlock options no1..no7.
    /// </summary>
    public enum BuyCarType
    {
        Default = 0,
        GoldCoin = 1,
        GooglePay = 2,
        Video = 3,
        BattleTimeCount = 5,
        PiPeiTimeCount = 6,
        LoadDays = 7,
        LossDuanwei = 8,
        PlayerLevel = 9,
    }

    /// <summary>
    /// CardData.unlock_state for a car won by 3-starring map `value` (option no4_map).
    /// </summary>
    public enum CardState
    {
        PassLevel = 4,
    }

    /// <summary>
    /// Rank board "type"; country ids are passed the same way, so the global board is 0 and
    /// QuanGuo the national tab UIMapInfo/UIGameWin open first.
    /// </summary>
    public enum RankType
    {
        UnKnow = -1,
        QuanQiu = 0,
        QuanGuo = 2,
    }

    public enum RewardType
    {
        NotGet = 0,
        canGet,
        YesGet,
    }

    /// <summary>
    /// Used as the increment of the daily reward count.
    /// </summary>
    public enum RewardCountType
    {
        VipCoin = 1,
    }

    public enum TimerType
    {
        Second = 0,
    }

    /// <summary>
    /// PlayerData.language ids (1..3); Default is no choice.
    /// </summary>
    public enum LanguageType
    {
        Default = 0,
        Chinese = 1,
        ChineseOld = 2,
        English = 3,
    }

    /// <summary>
    /// Purchase types known to GooglepayGoodsManager.GetGooglePayBuyKey(int); 4 is the VIP subscription (UIHuiYuan).
    /// </summary>
    public enum XiaoMiType
    {
        NoAd = 1,
        State = 2,
        Subscribe = 4,
    }

    /// <summary>
    /// Billing replies SendEventManager handles itself; JiaoyiVip is the subscription state reply.
    /// </summary>
    public enum BuyWaysType
    {
        JieBi = XiaoMiType.NoAd,
        JiaoyiVip = XiaoMiType.State,
    }

    /// <summary>
    /// Editor side; saved template layers store Left/Right as their type, 0 means both.
    /// </summary>
    public enum DirectionType
    {
        UnKnow = 0,
        Left = 1,
        Right = 2,
    }

    public enum onHoverType
    {
        None = 0,
        UnKnow,
        Add,
        Del,
        BigCube,
    }
}

/// <summary>
/// Buff kinds; the number is the "type" of json/Buff.
/// </summary>
public enum BUFF_TYPE
{
    BUF_TYPE_1 = 1,
    BUF_TYPE_2 = 2,
    BUF_TYPE_3 = 3,
    BUF_TYPE_4 = 4,
    BUF_TYPE_5 = 5,
    BUF_TYPE_6 = 6,
    BUF_TYPE_7 = 7,
    BUF_TYPE_8 = 8,
    BUF_TYPE_9 = 9,
    BUF_TYPE_11 = 11,
    BUF_TYPE_12 = 12,
}

/// <summary>
/// Car state from the area it is in; a new car is NotInArea.
/// </summary>
public enum CarState
{
    NotInArea = 0,
    LeftShiting,
    RightShiting,
    Quicken,
    Slow,
    Slow2,
    Fnish,
    Over,
}

public enum GUIDE_TYPE
{
    NONE = 0,
    NoCheck,
    Guide1,
    Guide2,
}

/// <summary>
/// Track group names: ToString() matches the map json "groupType" and the group object names.
/// </summary>
public enum GroupType
{
    RoadGroup,
    SlopeRoadGroup,
    ObstaclesGroup,
    TurnAreaGroup,
}

public enum RunPlatform
{
    Android,
    PC,
}
