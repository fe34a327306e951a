/*
 * Provides a debug panel for overwriting the player's stored values by hand. OnShow fills each
 * input with the current map, gold, FuHuo item and experience values taken from the MapManager and
 * PlayerManager singletons. Each button handler reads its input back, parses it as an int and
 * writes it through the matching manager. Most handlers then close the panel with CloseWithAni,
 * but some early returns leave it open. Other buttons toggle BattleManager.IsWuDi and
 * SDKManager._IsTest, or reset or unlock car data.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGM : UIPanelBase
{

    /// <summary>
    /// Added in Awake; the input and button fields below are read from it, so it must exist before
    /// they are wired.
    /// </summary>
    private UIGMView _View;
    private UIInput _mapUIInput;
    private UIInput _jinbiUIInput;
    private UIInput _expUIInput;
    private UIInput _carUIInput;
    private UIInput _carJieSuoUIInput;

    /// <summary>
    /// The FuHuo item row is found by child path rather than through the view.
    /// </summary>
    private UIInput _fuhuoitem_input;
    private UIEventListener _fuhuoitem_btn;

    void Awake()
    {
        // The view component is created here at runtime, and every field assignment and click
        // binding that follows depends on it.
        _View = this.gameObject.AddComponent<UIGMView>();

        _expUIInput = _View.duanweijifen_duanweijifen_input_UIInput;
        _jinbiUIInput = _View.jinbi_jinbi_input_UIInput;
        _mapUIInput = _View.map_map_input_UIInput;
        _carUIInput = _View.car_car_input_UIInput;
        _carJieSuoUIInput = _View.car_carjiesuo_input_UIInput;


        UITools.AddOnclick(_View.jinbi_jinbi_btn_UIButton, OnJinBiClick);
        UITools.AddOnclick(_View.map_map_btn_UIButton, OnMapBtnClick);
        UITools.AddOnclick(_View.duanweijifen_duanweijifen_btn_UIButton, OnExpBtnClick);
        UITools.AddOnclick(_View.clear_clear_btn_UIButton, OnClearBtnClick);
        UITools.AddOnclick(_View.car_car_btn_UIButton, OnCarBtnClick);


        // These controls are found by path under Anchor, so they depend on the prefab hierarchy
        // matching these strings.
        UITools.AddOnclick(UITools.GetChildComponent<UIButton>(gameObject, "Anchor/car_jiesuo/car_jiesuo_btn"), OnCarJieSuoBtnClick);

        UITools.AddOnclick(UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_wudi"), OnWuDiBtnClick);
        UITools.AddOnclick(UITools.GetChildComponent<UIButton>(gameObject, "Anchor/car_jiesuo/car_jiesuoall_btn"), OnAllCarJieSuoBtnClick);
        UITools.AddOnclick(UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_test"), OnTestBtnClick);


        _fuhuoitem_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/fuhuo_item/input");
        _fuhuoitem_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/fuhuo_item/btn");
        UITools.AddOnclick(_fuhuoitem_btn, OnFuHuoItemClick);
    }


    /// <summary>
    /// Refreshes both toggle indicators and overwrites each input with the live value, so each time
    /// the panel opens it shows current data rather than what was last typed. The car input gets
    /// fixed text, and the car-unlock input only a default hint.
    /// </summary>
    public override void OnShow(params object[] paramsList)
    {
        SetWuDiState();
        SetTestState();
        UITools.ClearInput(_jinbiUIInput);
        UITools.ClearInput(_fuhuoitem_input);
        UITools.ClearInput(_mapUIInput);

        UITools.SetInputText(_mapUIInput, MapManager.GetInstance()._MaxMapId.ToString());
        UITools.SetInputText(_jinbiUIInput, PlayerManager.GetInstance().GetGoldCoinCount().ToString());
        UITools.SetInputText(_fuhuoitem_input, PlayerManager.GetInstance().GetFuHuoItemCount().ToString());
        UITools.SetInputText(_expUIInput, string.Format("{0}", PlayerManager.GetInstance().GetExpDuanWei()));
        UITools.SetInputText(_carUIInput, "清空car");
        UITools.SetInputDefaultText(_carJieSuoUIInput, "请输入carId");
    }

    public override void OnClose()
    {
    }

    /// <summary>
    /// Unlocks mapId through OnUpdataMapInfoByGM. Empty or non-numeric input skips straight to
    /// closing the panel, while a parsed 0 or an id with no map data returns early and leaves the
    /// panel open. Example: "12" unlocks map 12 if MapManager has data for id 12, shows a tip, then
    /// closes.
    /// </summary>
    private void OnMapBtnClick()
    {
        string strMap = UITools.getInputText(_mapUIInput);
        if (!string.IsNullOrEmpty(strMap))
        {
            int mapId = 0;
            if (int.TryParse(strMap, out mapId))
            {
                if (mapId == 0)
                {
                    return;
                }
                if (MapManager.GetInstance().GetMapDataByID(mapId) == null)
                {
                    return;
                }
                MapManager.GetInstance().OnUpdataMapInfoByGM(mapId, true);
                ClientTools.ShowTips(string.Format("GM 开启关卡{0}成功", mapId));
            }
        }

        CloseWithAni();
    }

    private void OnExpBtnClick()
    {

        string strExp = UITools.getInputText(_expUIInput);
        if (!string.IsNullOrEmpty(strExp))
        {
            int exp = 0;
            if (int.TryParse(strExp, out exp))
            {
                // Negative values are clamped to 0, so "-5" sets experience to 0.
                if (exp <= 0)
                {
                    exp = 0;
                }
                // The tip is built before SetExp runs, so it still reads the old value: with 40
                // stored and "90" typed, it shows 40->90.
                ClientTools.ShowTips(string.Format("经验更新完成 {0}->{1}", PlayerManager.GetInstance().GetExpDuanWei(), exp));
                PlayerManager.GetInstance().SetExp(exp, true, true);
            }
        }

        CloseWithAni();
    }

    private void OnJinBiClick()
    {

        string strJinBi = UITools.getInputText(_jinbiUIInput);
        if (!string.IsNullOrEmpty(strJinBi))
        {
            // -1 is the start value, so a typed "-1" also matches and returns without changing
            // gold or closing. Other negatives such as "-2" pass on to SetGoldCoinCount.
            int jinbi = -1;
            if (int.TryParse(strJinBi, out jinbi))
            {
                if (jinbi == -1)
                {
                    return;
                }

                PlayerManager.GetInstance().SetGoldCoinCount(jinbi, true);
                ClientTools.ShowTips("GM 更改货币数量成功！");
            }
        }

        CloseWithAni();
    }


    private void OnFuHuoItemClick()
    {

        string strFuHuoItem = UITools.getInputText(_fuhuoitem_input);
        if (!string.IsNullOrEmpty(strFuHuoItem))
        {
            // Same -1 handling as the gold input: a typed "-1" leaves the count unchanged and the
            // panel open.
            int count = -1;
            if (int.TryParse(strFuHuoItem, out count))
            {
                if (count == -1)
                {
                    return;
                }

                PlayerManager.GetInstance().SetFuHuoItemCount(count, true);
                ClientTools.ShowTips("GM 更改复活item数量成功！");
            }
        }

        CloseWithAni();
    }


    /// <summary>
    /// Clears PlayerPrefs and then the player data. The panel stays open, and the tip asks for a
    /// restart.
    /// </summary>
    private void OnClearBtnClick()
    {
        PlayerPrefsManager.GetInstance().Clear();
        PlayerManager.GetInstance().ClearData();
        ClientTools.ShowTips("清空数据成功，请重启游戏！！！");
    }

    void OnCarBtnClick()
    {
        // Resets three player-data fields and clears CarManager. loadingDays becomes an empty
        // string, not null.
        PlayerManager.GetInstance().GetPlayerData().watchVideosTime = 0;
        PlayerManager.GetInstance().GetPlayerData().loadingDays = "";
        PlayerManager.GetInstance().GetPlayerData().pipeiPlayTime = 0;
        CarManager.GetInstance().Clear();
        ClientTools.ShowTips("GM 初始化car信息成功，请滑动下car界面，查看！");
    }


    /// <summary>
    /// Shared by SetWuDiState and SetTestState, which both look them up again on each call, so they
    /// hold whichever toggle was refreshed last.
    /// </summary>
    Transform _wudi_open;
    Transform _wudi_closed;

    void SetWuDiState()
    {
        _wudi_open = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btn_wudi/open");
        _wudi_closed = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btn_wudi/closed");

        bool isWudi = BattleManager.GetInstance().IsWuDi;
        UITools.setActive(_wudi_open, isWudi);
        UITools.setActive(_wudi_closed, !isWudi);
    }

    void OnWuDiBtnClick()
    {
        // The flag is flipped first, and SetWuDiState then reads it back, so the indicator matches
        // the new value.
        BattleManager.GetInstance().IsWuDi = !BattleManager.GetInstance().IsWuDi;
        SetWuDiState();
    }

    void OnTestBtnClick()
    {
        SDKManager.GetInstance()._IsTest = !SDKManager.GetInstance()._IsTest;
        SetTestState();
    }

    void SetTestState()
    {
        _wudi_open = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btn_test/open");
        _wudi_closed = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btn_test/closed");

        bool isTest = SDKManager.GetInstance()._IsTest;
        UITools.setActive(_wudi_open, isTest);
        UITools.setActive(_wudi_closed, !isTest);
    }

    /// <summary>
    /// Rebuilds _CarList with one owned CardInfo per key in _CardDatasDic. The list is cleared
    /// first, so each key is added to an empty collection. The same infos are then passed to
    /// SetCarsInfos, and the panel stays open.
    /// </summary>
    void OnAllCarJieSuoBtnClick()
    {
        List<CardInfo> allCarInfos = new List<CardInfo>();
        var cardDataDic = CarManager.GetInstance()._CardDatasDic;
        CarManager.GetInstance()._CarList.Clear();

        foreach (int key in cardDataDic.Keys)
        {
            CardInfo newCarInfo = new CardInfo(key,true);
            allCarInfos.Add(newCarInfo);
            CarManager.GetInstance()._CarList.Add(key, newCarInfo);
        }

        PlayerManager.GetInstance().SetCarsInfos(allCarInfos, true);

        ClientTools.ShowTips("获得所有car信息成功，请滑动下car界面，查看！");
    }

    /// <summary>
    /// Unlocks one car through UpdataCarsByInfo only when its current info reports it is not owned.
    /// An owned car or unparsable text just closes the panel.
    /// </summary>
    void OnCarJieSuoBtnClick()
    {

        string strCarId = UITools.getInputText(_carJieSuoUIInput);
        if (!string.IsNullOrEmpty(strCarId))
        {
            int carId = 0;
            CardInfo carInfo;
            if (int.TryParse(strCarId, out carId))
            {
                carInfo = CarManager.GetInstance().GetCardInfoByID(carId);
                if (!carInfo.IsHave())
                {
                    CarManager.GetInstance().UpdataCarsByInfo(carId, true, 0, true);
                }
            }
        }
        CloseWithAni();
    }
}
