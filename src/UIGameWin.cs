/*
 * Shows the level-clear result screen. OnShow reads the current BattleData from BattleManager and
 * looks up that map's info and data; SetData then fills the gold label, the next-level button, the
 * rank widget and the task widget. The rank and task widgets are added as components on the first
 * show and reused afterwards, and the rank listener registered in OnShow is removed in OnClose.
 * The replay, main-menu and next-level buttons each request an interstitial ad and continue in its
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGameWin : UIPanelBase
{
    /// <summary>
    /// Added lazily in SetData and kept across later shows.
    /// </summary>
    private UIMapTask _UIMapTaskScript;
    private UIMapRank _UIMapRankScript;

    private MapData _MapData;
    private MapInfo _MapInfo;
    private BattleData _BattleData;
    /// <summary>
    /// Set from _MapData.next_id in SetData and read again just before the next level is loaded.
    /// </summary>
    private int _NextMapId;


    private UILabel _TitleLab;
    private UILabel _MoneyLab;
    private UISprite _MoneyIcon;

    private Transform _rank;
    private Transform _task;


    private UIGrid _Btn_Grid;
    private UIEventListener _Btn_TV;
    private UIEventListener _Btn_TV_Gray;
    private UIEventListener _Btn_Playagain;
    private UIEventListener _Btn_Main;
    private UIEventListener _Btn_NextLevel;
    private UIEventListener _Btn_NextLevel_Gray;

    void Awake()
    {
        _TitleLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/title");
        _MoneyLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/money");
        _MoneyIcon = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/money/icon1");
        _task = UITools.GetChildComponent<Transform>(gameObject, "Anchor/UITask");
        _rank = UITools.GetChildComponent<Transform>(gameObject, "Anchor/UIRank");

        _Btn_Grid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/btns");
        _Btn_TV = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/btn_tv");
        _Btn_TV_Gray = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/btn_tv_gray");
        _Btn_Playagain = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/btn_playagain");
        _Btn_Main = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/btn_main");
        _Btn_NextLevel = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/btn_nextlevel");
        _Btn_NextLevel_Gray = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/btn_nextlevel_gray");

        UITools.AddOnclick(_Btn_TV, OnShiPinBtnClick);
        UITools.AddOnclick(_Btn_Playagain, OnPlayAgainBtnClick);
        UITools.AddOnclick(_Btn_Main, OnMainBtnClick);
        UITools.AddOnclick(_Btn_NextLevel, OnNextLevelBtnClick);

        
    }


    /// <summary>
    /// Both video buttons are hidden before the grid is repositioned, so the grid lays out only the
    /// remaining buttons. If BattleData, MapInfo or MapData is missing, the method returns after
    /// this step and the panel keeps whatever content it showed before.
    /// </summary>
    public override void OnShow(params object[] paramsList)
    {
        UITools.SetLabText(_TitleLab, StringManager.GetInstance().GetValueEx("txt_tongguanjiesuan", "通关结算"));
        UITools.setActive(_Btn_TV, false);
        UITools.setActive(_Btn_TV_Gray, false);
        UITools.GridReposition(_Btn_Grid);

        _BattleData = BattleManager.GetInstance().BattleData;
        if (_BattleData == null)
        {
            return;
        }
        _MapInfo = MapManager.GetInstance().GetMapInfoById(_BattleData._mapId);
        if (_MapInfo == null)
        {
            return;
        }
        _MapData = MapManager.GetInstance().GetMapDataByID(_BattleData._mapId);
        if (_MapData == null)
        {
            return;
        }
        // Logging and the SDK calls below run only after all three lookups succeed.
        BattleManager.GetInstance().OnTryLogByAdjustMap(_BattleData._mapId, false);

        SetData();

        if (_UIMapRankScript != null)
        {
            // An empty listener is registered here and removed in OnClose, so each show is paired
            // with a close.
            _UIMapRankScript.AddListener(delegate () { });
        }

        SDKManager.GetInstance().LogQuestCompleted(_BattleData._mapId);
        SDKManager.GetInstance().OnTryShowUIStarRating(_MapData);
    }

    public override void OnClose()
    {
        if (_UIMapRankScript != null)
        {
            _UIMapRankScript.RemoveListener();
        }
    }

    void SetData()
    {
        _NextMapId = _MapData.next_id;

        // Exactly one next-level button is active: the normal one when the next id has map data,
        // and the gray one when it does not.
        bool HaveNextLv = MapManager.GetInstance().GetMapDataByID(_NextMapId) != null;
        UITools.setActive(_Btn_NextLevel, HaveNextLv);
        UITools.setActive(_Btn_NextLevel_Gray, !HaveNextLv);

        UITools.SetLabText(_MoneyLab, _BattleData._calculation_GoldCoin);
        UITools.UpdataObjs(_MoneyIcon);

        if (_rank != null)
        {
            if (_UIMapRankScript == null)
            {
                _UIMapRankScript = _rank.gameObject.AddComponent<UIMapRank>();
            }
            // Refreshes the rank widget for this map on every show with the QuanGuo rank type; the
            // two vectors and the panel name are passed through to UIMapRank.
            _UIMapRankScript.SetData(_BattleData._mapId, (int)CommonEnum.RankType.QuanGuo, new Vector3(0, -498, 0), new Vector3(0, -378, 0), "UIGameWin");
        }

        if (_task != null)
        {
            List<ItemDataStruct> itemList = _MapData.GetTaskList();

            if (_UIMapTaskScript == null)
            {
                _UIMapTaskScript = _task.gameObject.AddComponent<UIMapTask>();
            }
            // Task progress comes from BattleData for the same item list the widget displays.
            _UIMapTaskScript.SetData(itemList, _BattleData.GetCurTaskValueList(itemList));

        }

    }

    void OnShiPinBtnClick()
    {
        SDKManager.GetInstance().TryShowInterstitialAd("");
        SDKManager.GetInstance().OnShowRewardAd_UIGameWin_DoubleReward(onRewardSucc_SDK);
    }

    /// <summary>
    /// Adds the battle's gold again on top of the current total: with 500 stored and 120 earned,
    /// the total becomes 620. The local archive is written straight afterwards to store the new
    /// total.
    /// </summary>
    void onRewardSucc_SDK()
    {
        if (_BattleData != null)
        {
            PlayerManager.GetInstance().SetWatchVideosTime(true, 1, true);

            int coin = _BattleData._calculation_GoldCoin;
            PlayerManager.GetInstance().SetGoldCoinCount((PlayerManager.GetInstance().GetGoldCoinCount() + coin), false);
            PlayerManager.GetInstance().writeLocalArchive();

            UITools.GridReposition(_Btn_Grid);

            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_lingqushuangbeijianglichenggong", "领取双倍奖励成功！"));
        }
    }

    private void OnPlayAgainBtnClick()
    {
        if (_BattleData == null)
        {
            return;
        }
        // The restart runs only when TryShowInterstitialAd invokes CloseAndStart.
        SDKManager.GetInstance().TryShowInterstitialAd("InterstitialAd_UIGameWin_PlayAgain", CloseAndStart);
    }

    void CloseAndStart()
    {
        CloseWithAni();
        GamePlay.GetInstance().OnResultByGamePlayAgain(true);
    }

    private void OnMainBtnClick()
    {
        if (_BattleData == null)
        {
            return;
        }
        // Saved before the ad is requested, ahead of the scene load in CloseAndBackMainMenu.
        PlayerManager.GetInstance().writeArchive();

        SDKManager.GetInstance().TryShowInterstitialAd("InterstitialAd_UIGameWin_MainMenu", CloseAndBackMainMenu);
    }

    void CloseAndBackMainMenu()
    {
        CloseWithAni();

        ScenesManager.GetInstance().LoadScene(CommonEnum.SceneType.GameMenu);
    }

    void OnNextLevelBtnClick()
    {
        SDKManager.GetInstance().TryShowInterstitialAd("InterstitialAd_UIGameWin_NextMap", OnTryNextLevelBtnClick);
    }

    /// <summary>
    /// Runs later from the ad callback, so it repeats the null and next-map checks. A next map that
    /// is not open sends the player to UIMapInfo with the same car id; an open one starts the
    /// battle directly with that car.
    /// </summary>
    void OnTryNextLevelBtnClick()
    {
        if (_BattleData == null || _MapData == null || _MapInfo == null)
        {
            return;
        }
        _NextMapId = _MapData.next_id;
        if (MapManager.GetInstance().GetMapDataByID(_NextMapId) == null)
        {
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_benguanshizuidaguanqiela", "本关是最大关卡了！"));
            return;
        }
        MapInfo nextMapInfo = MapManager.GetInstance().GetMapInfoById(_NextMapId);
        if (nextMapInfo == null)
        {
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_benguanshizuidaguanqiela", "本关是最大关卡了！"));
            return;
        }

        if (!nextMapInfo.IsOpen())
        {
            GameUIManager.GetInstance().ShowPanel("UIMapInfo", nextMapInfo, _BattleData._carId);
        }
        else
        {
            BattleManager.GetInstance().OnGameStart(_NextMapId, _BattleData._carId, false);
        }
    }

}
