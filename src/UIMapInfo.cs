/*
 * Detail panel for one map: it shows whether the map is open, its description, its task list and
 * its ranking. From here the player can start a race, or watch a rewarded video to unlock the map.
 * OnShow expects a MapInfo and a car id as parameters and closes the panel if fewer than two are
 * given. It subscribes to game change events, which OnClose releases together with the rank
 * component's listener. A map-opened event for the shown map redraws the open/closed state without
 * rebuilding the task or rank lists.
 */
using UnityEngine;

public class UIMapInfo : UIPanelBase
{
    private UIMapInfoView _View = null;
    UIMapTask _UIMapTaskScript;
    UIMapRank _UIMapRankScript;
    MapInfo _MapInfo;
    MapData _MapData;

    /// <summary>
    /// Car id from OnShow's second parameter. The start button requires the player to own this car.
    /// </summary>
    int _carId = 0;
    void Awake()
    {
        _View = gameObject.AddComponent<UIMapInfoView>();
        UITools.AddOnclick(_View.ScrollView_btn_closed_UIEventListener, OnClosedBtnClick);
        UITools.AddOnclick(_View.map_open_btn_start_UIEventListener, OnStartGameBtnClick);
        UITools.AddOnclick(_View.map_open_btn_tiaoguobenguan_UIEventListener, OnTiaoGuoBenGuanBtnClick);
        UITools.AddOnclick(_View.map_closed_btn_tv_UIEventListener, OnTVBtnClick);
    }
    void Clear()
    {

    }
    public override void OnShow(params object[] paramsList)
    {
        // The skip-level button is hidden on every show; its click handler only shows a tip.
        UITools.setActive(_View.map_open_btn_tiaoguobenguan_UIEventListener, false);

        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
        Clear();
        // Without both a map and a car id there is nothing to show, so the panel closes.
        if (paramsList == null || paramsList.Length < 2)
        {
            CloseWithAni();
            return;
        }
        // Parameter 1 is unboxed to int and parameter 0 is cast to MapInfo; other types throw
        // here.
        _carId = (int)paramsList[1];
        SetData((MapInfo)paramsList[0]);

        UITools.SetLabText(UITools.GetChildComponent<UILabel>(gameObject, "Anchor/parent/top_center/title", false), StringManager.GetInstance().GetValueEx("txt_renwumubiao", "任务目标"));
        UITools.setSpriteName(_View.btn_start_Label_UILabel, StringManager.GetInstance().GetResNameByString("btn_shouye_kaishi"), false);
    }
    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
        if (_UIMapRankScript != null)
        {
            _UIMapRankScript.RemoveListener();
        }
    }
    /// <summary>
    /// The two flags let the unlock refresh redraw only the open/closed parts, keeping the existing
    /// task and rank lists.
    /// </summary>
    void SetData(MapInfo info, bool isSetRank = true, bool isSetTask = true)
    {
        _MapInfo = info;
        if (_MapInfo == null)
        {
            // A null map or null map data stops here, so the previous display stays as it was.
            return;
        }
        _MapData = _MapInfo.GetData();
        if (_MapData == null)
        {
            return;
        }
        Transform open = _View.ScrollView_map_open_Transform;
        Transform closed = _View.ScrollView_map_closed_Transform;
        Transform rankTrans = _View.ScrollView_UIRank_Transform;
        Transform taskTrans = _View.ScrollView_UITask_Transform;
        UILabel closedDesc = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/parent/top_center/map_closed/desc", false);
        UILabel openLab = _View.map_open_lab_title_UILabel;
        bool isOpen = _MapInfo.IsOpen();
        UITools.setActive(open, isOpen);
        UITools.setActive(closed, !isOpen);

        // A locked map shows the stars needed to unlock it, the video button text and the player's
        // total stars. An open map needs only its description.
        if (!isOpen)
        {
            UITools.SetLabText(closedDesc, string.Format(StringManager.GetInstance().GetValueEx("txt_leijihuodekexingxingkejiesuoguanqia", "累计获得{0}颗星 可解锁关卡"), _MapData.GetOpenStar()));
            UITools.SetLabText(_View.btn_tv_Label_UILabel, _MapInfo.GetWatchTVstr());
            UITools.SetLabText(openLab, _MapData.GetDesc());
            UITools.SetLabText(_View.star_num_UILabel, MapManager.GetInstance().GetAllStar());
        }
        else
        {
            UITools.SetLabText(openLab, _MapData.GetDesc());
        }
        if (isSetTask)
        {
            // The task and rank components are added to their child objects on first use and
            // reused on later calls.
            if (_UIMapTaskScript == null)
            {
                _UIMapTaskScript = taskTrans.gameObject.AddComponent<UIMapTask>();
            }
            _UIMapTaskScript.SetData(_MapData.GetTaskList());
        }
        if (isSetRank)
        {
            if (_UIMapRankScript == null)
            {
                _UIMapRankScript = rankTrans.gameObject.AddComponent<UIMapRank>();
            }
            if (_UIMapRankScript != null)
            {
                // AddListener also sets the tab labels and subscribes to rank-list events. Running
                // it before SetData means both are in place before the first data request.
                _UIMapRankScript.AddListener(() =>
                {
                });
                // The name "UIMapInfo" sends UIMapRank down its non-win-screen path, which
                // requests data only when PlayerRankManager reports it is needed.
                _UIMapRankScript.SetData(_MapInfo.GetMapId(), 2, new Vector3(0f, -1190f, 0f), new Vector3(0f, -1100f, 0f), "UIMapInfo");
            }
        }
    }
    void OnClosedBtnClick()
    {
        CloseWithAni();
    }
    void OnStartGameBtnClick()
    {
        if (_MapInfo == null)
        {
            return;
        }
        CardInfo cardInfo = CarManager.GetInstance().GetCardInfoByID(_carId);

        // Starting needs an owned car. Otherwise a tip is shown and no panel closes.
        if (cardInfo == null || !cardInfo._have)
        {
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_ninxuyaoxuanzeyigeyiyongyoudesaiche", "您需要先选择一辆已拥有的赛车"));
            return;
        }
        // The map list and main menu are closed and the robot trace dictionary is emptied, then
        // the battle starts with this map and car.
        GameUIManager.GetInstance().ClosePanel("UIMap");
        GameUIManager.GetInstance().ClosePanel("UIMainMenu");
        RobotTraceSaveManager.getInstance().getOtherPlayerOperateDict().Clear();
        BattleManager.GetInstance().IsFirst = true;
        BattleManager.GetInstance().OnGameStart(_MapInfo.id, _carId, true);
    }
    void OnTiaoGuoBenGuanBtnClick()
    {
        ClientTools.ShowTips("txt_gongnengzanweikaiqi");
    }
    void OnTVBtnClick()
    {
        if (_MapInfo == null || _MapData == null)
        {
            return;
        }
        // Only the success callback is supplied; the other three arguments are null.
        SDKManager.GetInstance().OnShowRewardAd_UIMapInfo_OpenMap(onRewardSucc_SDK, null, null, null);
    }
    void onRewardSucc_SDK()
    {
        // Updates the map by id with the arguments 1 and true. This panel is redrawn only when
        // OnGameChangeHandler receives a map-opened event for this map.
        MapManager.GetInstance().OnUpdataMapInfoByIdAndTime(_MapInfo.id, 1,true);
        ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_guankanshipinjiesuomapsucc", "观看视频成功！"));
    }

    void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        if (this == null || gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        if (e == null)
        {
            return;
        }
        if (e.m_type == GameEventArgs.GameEventType.OnMapOpenWhatchTVSucc)
        {
            // Events for other maps are ignored. The redraw skips the rank and task lists.
            if (e._Int == _MapInfo.id)
            {
                SetData(MapManager.GetInstance().GetMapInfoById(e._Int), false, false);
            }
        }
    }
}
