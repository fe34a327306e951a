using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main menu: player card, gold, daily buttons, the car carousel, and for the centred car either
/// the start button (level or match mode) or the one option that unlocks it.
/// </summary>
public class UIMainMenu : UIPanelBase
{
    private UIMainMenuView _View = null;
    private List<GameObject> _Items = new List<GameObject>();
    private CardInfo _SelectInfo;
    /// <summary>
    /// The daily sign-in and the consent dialog are offered on the first show of each run only.
    /// </summary>
    private static bool _IsFirstShow = true;

    /// <summary>
    /// Hidden switch reached in a development build by renaming the player "ma66qq": flips the SDK
    /// test mode, as the GM panel's test button does.
    /// </summary>
    public static void SetTest()
    {
        SDKManager.GetInstance()._IsTest = !SDKManager.GetInstance()._IsTest;
    }

    void Awake()
    {
        _View = gameObject.AddComponent<UIMainMenuView>();
        UITools.setActive(_View.Grid_item_Transform, false);
        _View.ScrollView_Grid_UICenterOnChild.onCenter += OnCenterCallback;

        UITools.AddOnclick(_View.btns_btn_chuangguan_UIEventListener, OnChuangGuanBtnClick);
        UITools.AddOnclick(_View.btns_btn_pipei_UIEventListener, OnPiPeiBtnClick);
        UITools.AddOnclick(_View.have_btn_start_UIEventListener, OnStartBtnClick);
        UITools.AddOnclick(_View.nohave_no1_jinbi_UIEventListener, OnJinBiBtnClick);
        UITools.AddOnclick(_View.nohave_no2_money_UIEventListener, OnMoneyBtnClick);
        UITools.AddOnclick(_View.nohave_no3_guanggao_UIEventListener, OnGuangGaoBtnClick);
        UITools.AddOnclick(_View.nohave_no4_map_UIEventListener, OnMapBtnClick);
        UITools.AddOnclick(_View.nohave_no5_duanwei_UIEventListener, OnConditionBtnClick);
        UITools.AddOnclick(_View.nohave_no6_pipeitime_UIEventListener, OnConditionBtnClick);
        UITools.AddOnclick(_View.nohave_no7_loaddays_UIEventListener, OnConditionBtnClick);

        UITools.AddOnclick(_View.topbtns_btn_noad_UIEventListener, OnNoAdBtnClick);
        UITools.AddOnclick(_View.topbtns_btn_set_UIEventListener, OnSetBtnClick);
        UITools.AddOnclick(_View.topbtns_btn_reward_UIEventListener, OnRewardBtnClick);
        UITools.AddOnclick(_View.topbtns_btn_qiandao_UIEventListener, OnQianDaoBtnClick);
        UITools.AddOnclick(_View.topbtns_btn_zhuanpan_UIEventListener, OnZhuanPanBtnClick);
        UITools.AddOnclick(_View.top_btn_addmoney_UIEventListener, OnAddMoneyBtnClick);
        // The buff screen has no button in the generated view; it sits with the top buttons.
        UITools.AddOnclick(UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top_left/topbtns/btn_buff", false), OnBuffBtnClick);
        UITools.AddOnclick(_View.bg_level_btn_gaiming_UIEventListener, OnGaiMingBtnClick);
    }

    public override void OnShow(params object[] paramsList)
    {
        // Paired with the removal in OnClose.
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
        SetPlayerInfo();
        SetPattern();
        SetTopBtns();
        SetCars();
        if (IsShowAd())
        {
            SDKManager.GetInstance().ShowBannerAd(StringDefine.BannerAd_UIMainMenu, BannerAdPosition.BOTTOM);
        }

        // Cars won by ads during races are announced here once, then forgotten.
        List<int> ids = CarManager.GetInstance().GetCarIds;
        for (int i = 0; i < ids.Count; i++)
        {
            GameUIManager.GetInstance().ShowPanel("UIShowGetCar", ids[i]);
        }
        ids.Clear();

        if (_IsFirstShow)
        {
            _IsFirstShow = false;
            if (PlayerManager.GetInstance().IsCanQianDao())
            {
                GameUIManager.GetInstance().ShowPanel("UIQianDao");
            }
            if (!PlayerManager.GetInstance().IsAgaree())
            {
                GameUIManager.GetInstance().ShowPanel("UIShouQuan");
            }
        }
    }

    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
        if (IsShowAd())
        {
            SDKManager.GetInstance().onHindBannerAd(StringDefine.BannerAd_UIMainMenu);
        }
    }

    private bool IsShowAd()
    {
        PlayerData data = PlayerManager.GetInstance().GetPlayerData();
        return data != null && data.IsHaveGuangGao();
    }

    private void SetPlayerInfo()
    {
        UITools.SetLabText(_View.top_num_UILabel, PlayerManager.GetInstance().GetGoldCoinCount());
        UITools.SetLabText(_View.bg_level_name_UILabel, PlayerManager.GetInstance().GetPlayerName());
        UITools.SetLabText(_View.bg_level_guojia_UILabel, PlayerManager.GetInstance().GetPlayerCountryName());
        SetExp();
    }

    /// <summary>
    /// Rank icon and exp bar; the bar fills from the current tier's exp to the next tier's (the
    /// next id), and stays full at the top tier.
    /// </summary>
    private void SetExp()
    {
        int exp = PlayerManager.GetInstance().GetExpDuanWei();
        UITools.setSpriteName(_View.bg_level_duanwei_UISprite, PlayerManager.GetInstance().GetDuanWeiRes());
        DuanWeiData cur = PlayerManager.GetInstance().GetDuanWeiData();
        DuanWeiData next = cur != null ? DuanWeiManager.GetInstance().GetDataById(cur.id + 1) : null;
        if (next == null || next.exp <= cur.exp)
        {
            UITools.SetLabText(_View.exp_lab_UILabel, exp);
            _View.bg_level_exp_UITexture.fillAmount = 1f;
            return;
        }
        UITools.SetLabText(_View.exp_lab_UILabel, string.Format("{0}/{1}", exp, next.exp));
        _View.bg_level_exp_UITexture.fillAmount = (float)(exp - cur.exp) / (next.exp - cur.exp);
    }

    /// <summary>
    /// Lights the tab of the current game pattern; UIMatchingPlayer sets PiPei before returning
    /// here, so the menu reopens on the mode last played.
    /// </summary>
    private void SetPattern()
    {
        bool isChuangGuan = BattleManager.GetInstance().GamePatternType == CommonEnum.GamePatternType.ChuangGuan;
        UITools.setActive(_View.btn_chuangguan_press_UISprite, isChuangGuan);
        UITools.setActive(_View.btn_chuangguan_common_UISprite, !isChuangGuan);
        UITools.setActive(_View.btn_pipei_press_UISprite, !isChuangGuan);
        UITools.setActive(_View.btn_pipei_common_UISprite, isChuangGuan);
    }

    private void SetTopBtns()
    {
        UITools.setActive(_View.topbtns_btn_noad_UIEventListener, IsShowAd());
        UITools.GridReposition(_View.Anchor_topbtns_UIGrid);
        SetRewardBtn();
    }

    /// <summary>
    /// The free-coin button shows the countdown of the "reward_timer" while it runs and the open
    /// state once it has ended; it is hidden once today's rewards are used up.
    /// </summary>
    private void SetRewardBtn()
    {
        bool isHave = PlayerManager.GetInstance().IsHaveRewards();
        UITools.setActive(_View.topbtns_btn_reward_UIEventListener, isHave);
        if (!isHave)
        {
            return;
        }
        bool isTimer = GameManager.GetInstance().IsTimering;
        UITools.setActive(_View.btn_reward_closed_UISprite, isTimer);
        UITools.setActive(_View.btn_reward_open_Transform, !isTimer);
        if (!isTimer)
        {
            return;
        }
        TimerCounter counter = TimerManager.GetInstance().GetTimerCounter(GameManager.GetInstance().GetRewardTimerName());
        if (counter == null)
        {
            StartRewardTimer();
            return;
        }
        // Hooks onto the running timer (UIReward may have started it) without adding twice.
        counter._Del -= OnRewardCountdown;
        counter._Del += OnRewardCountdown;
        UITools.SetLabText(_View.closed_lab_UILabel, ClientTools.GetTimerCD(counter._EndTime - ClientTools.GetLocalTimeStamp()));
    }

    private void StartRewardTimer()
    {
        int allTime = GameManager.GetInstance().GetRewardAllCdTime();
        string name = GameManager.GetInstance().GetRewardTimerName();
        TimerManager.GetInstance().RemoveTimerDel(name, OnRewardCountdown);
        TimerManager.GetInstance().AddTimerCounter(name, GameManager.GetInstance().GetTime(allTime), OnRewardCountdown, CommonEnum.TimerType.Second, gameObject);
        GameManager.GetInstance().IsTimering = true;
        UITools.SetLabText(_View.closed_lab_UILabel, ClientTools.GetTimerCD(allTime));
    }

    private void OnRewardCountdown(int param, string owner)
    {
        if (this == null || gameObject == null)
        {
            return;
        }
        if (param <= 0)
        {
            GameManager.GetInstance().IsTimering = false;
            SetRewardBtn();
            return;
        }
        UITools.SetLabText(_View.closed_lab_UILabel, ClientTools.GetTimerCD(param));
    }

    /// <summary>
    /// Owned cars first. The carousel centres on the current car, or on the first card, and the
    /// centring callback selects it.
    /// </summary>
    private void SetCars()
    {
        UITools.SetCachedItemHide(_Items);
        List<CardInfo> list = CarManager.GetInstance().GetCardInfos();
        Transform target = null;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = UITools.GetOneCached(_Items, _View.ScrollView_Grid_UIGrid.gameObject, _View.Grid_item_Transform.gameObject);
            UICardItem item = go.GetComponent<UICardItem>();
            if (item == null)
            {
                item = go.AddComponent<UICardItem>();
            }
            item.SetData(list[i]);
            if (target == null || list[i].id == BattleManager.GetInstance()._CurCarId)
            {
                target = go.transform;
            }
        }
        UITools.GridReposition(_View.ScrollView_Grid_UIGrid);
        if (target != null)
        {
            _View.ScrollView_Grid_UICenterOnChild.CenterOn(target);
        }
        else
        {
            _SelectInfo = null;
            SetStartBtns();
        }
    }

    /// <summary>
    /// A tap on a card's box centres the box, so the card is looked up from the centred object
    /// upwards.
    /// </summary>
    private void OnCenterCallback(GameObject centeredObject)
    {
        if (centeredObject == null)
        {
            return;
        }
        UICardItem item = centeredObject.GetComponentInParent<UICardItem>();
        if (item == null)
        {
            return;
        }
        item.UpdateData();
        SelectCar(item.GetInfo());
    }

    /// <summary>
    /// Only an owned car becomes the car raced with; an unowned one keeps the last owned choice.
    /// </summary>
    private void SelectCar(CardInfo info)
    {
        _SelectInfo = info;
        if (_SelectInfo != null && _SelectInfo.IsHave())
        {
            BattleManager.GetInstance()._CurCarId = _SelectInfo.id;
        }
        SetStartBtns();
    }

    private void UpdateCars()
    {
        for (int i = 0; i < _Items.Count; i++)
        {
            UICardItem item = _Items[i].GetComponent<UICardItem>();
            if (item != null)
            {
                item.UpdateData();
            }
        }
        // UpdataCarsByInfo replaces the CardInfo object, so the selection is read again by id.
        if (_SelectInfo != null)
        {
            SelectCar(CarManager.GetInstance().GetCardInfoByID(_SelectInfo.id));
        }
    }

    /// <summary>
    /// An owned car shows the start button. Otherwise only the option matching the car's
    /// unlock_state is shown, with the car's value as price, count or target.
    /// </summary>
    private void SetStartBtns()
    {
        bool isHave = _SelectInfo != null && _SelectInfo.IsHave();
        UITools.setActive(_View.gamestart_have_Transform, isHave);
        UITools.setActive(_View.gamestart_nohave_Transform, !isHave);
        int state = _SelectInfo != null ? _SelectInfo.GetUnlockState() : -1;
        UITools.setActive(_View.nohave_no1_jinbi_UISprite, state == (int)CommonEnum.BuyCarType.GoldCoin);
        UITools.setActive(_View.nohave_no2_money_UISprite, state == (int)CommonEnum.BuyCarType.GooglePay);
        UITools.setActive(_View.nohave_no3_guanggao_UISprite, state == (int)CommonEnum.BuyCarType.Video);
        UITools.setActive(_View.nohave_no4_map_UISprite, state == (int)CommonEnum.CardState.PassLevel);
        UITools.setActive(_View.nohave_no5_duanwei_UISprite, state == (int)CommonEnum.BuyCarType.BattleTimeCount);
        UITools.setActive(_View.nohave_no6_pipeitime_UISprite, state == (int)CommonEnum.BuyCarType.PiPeiTimeCount);
        UITools.setActive(_View.nohave_no7_loaddays_UISprite, state == (int)CommonEnum.BuyCarType.LoadDays);
        if (isHave || _SelectInfo == null)
        {
            return;
        }
        int value = _SelectInfo.GetUnlockStateValue();
        string condition = GetConditionStr();
        if (state == (int)CommonEnum.BuyCarType.GoldCoin)
        {
            UITools.SetLabText(_View.no1_jinbi_lab_UILabel, value);
        }
        else if (state == (int)CommonEnum.BuyCarType.GooglePay)
        {
            UITools.SetLabText(_View.no2_money_lab1_UILabel, StringManager.GetInstance().GetValueEx("txt_goumai", "购买"));
            UITools.SetLabText(_View.no2_money_lab_UILabel, string.Format("{0}.00", value));
        }
        else if (state == (int)CommonEnum.BuyCarType.Video)
        {
            UITools.SetLabText(_View.no3_guanggao_lab1_UILabel, StringManager.GetInstance().GetValueEx("txt_guankanshipinjiesuo", "观看视频解锁"));
            UITools.SetLabText(_View.no3_guanggao_lab_UILabel, _SelectInfo.GetLeftGuangGaoTime());
        }
        else if (state == (int)CommonEnum.CardState.PassLevel)
        {
            MapInfo map = MapManager.GetInstance().GetMapInfoById(value);
            UITools.SetLabText(_View.no4_map_jiesuo_UILabel, condition);
            UITools.SetLabText(_View.no4_map_lab_UILabel, StringManager.GetInstance().GetValueEx("txt_qianwang", "前往"));
            UITools.SetLabText(_View.no4_map_star_UILabel, string.Format("{0}/3", map != null ? map.s : 0));
        }
        else if (state == (int)CommonEnum.BuyCarType.BattleTimeCount)
        {
            DuanWeiData duanWei = DuanWeiManager.GetInstance().GetDataById(value);
            UITools.SetLabText(_View.no5_duanwei_jiesuo_UILabel, condition);
            UITools.SetLabText(_View.no5_duanwei_lab_UILabel, duanWei != null ? duanWei.GetName() : "");
            UITools.setSpriteName(_View.no5_duanwei_icon_UISprite, duanWei != null ? duanWei.icon : "");
        }
        else if (state == (int)CommonEnum.BuyCarType.PiPeiTimeCount)
        {
            UITools.SetLabText(_View.no6_pipeitime_jiesuo_UILabel, condition);
            UITools.SetLabText(_View.no6_pipeitime_lab_UILabel, string.Format("{0}/{1}", PlayerManager.GetInstance().GetPiPeiTime(), value));
            UITools.SetLabText(_View.no6_pipeitime_desc_UILabel, StringManager.GetInstance().GetValueEx("txt_pipeichangci", "匹配场次"));
        }
        else if (state == (int)CommonEnum.BuyCarType.LoadDays)
        {
            UITools.SetLabText(_View.no7_loaddays_jiesuo_UILabel, condition);
            UITools.SetLabText(_View.no7_loaddays_lab_UILabel, string.Format("{0}/{1}", PlayerManager.GetInstance().GetLoadDays(), value));
            UITools.SetLabText(_View.no7_loaddays_desc_UILabel, StringManager.GetInstance().GetValueEx("txt_denglutianshu", "登录天数"));
        }
    }

    /// <summary>
    /// The unlock condition of the selected car for the level, rank, match and login options.
    /// </summary>
    private string GetConditionStr()
    {
        int state = _SelectInfo.GetUnlockState();
        int value = _SelectInfo.GetUnlockStateValue();
        if (state == (int)CommonEnum.CardState.PassLevel)
        {
            MapInfo map = MapManager.GetInstance().GetMapInfoById(value);
            return string.Format(StringManager.GetInstance().GetValueEx("txt_sanxingtongguanjiesuo", "三星通关第{0}关解锁"), map != null ? map.GetMapLevel() : value);
        }
        if (state == (int)CommonEnum.BuyCarType.BattleTimeCount)
        {
            DuanWeiData duanWei = DuanWeiManager.GetInstance().GetDataById(value);
            return string.Format(StringManager.GetInstance().GetValueEx("txt_duanweidadaojiesuo", "段位达到{0}解锁"), duanWei != null ? duanWei.GetName() : value.ToString());
        }
        if (state == (int)CommonEnum.BuyCarType.PiPeiTimeCount)
        {
            return string.Format(StringManager.GetInstance().GetValueEx("txt_pipeichangcijiesuo", "完成{0}场匹配赛解锁"), value);
        }
        if (state == (int)CommonEnum.BuyCarType.LoadDays)
        {
            return string.Format(StringManager.GetInstance().GetValueEx("txt_denglutianshujiesuo", "累计登录{0}天解锁"), value);
        }
        return "";
    }

    private void OnChuangGuanBtnClick()
    {
        BattleManager.GetInstance().GamePatternType = CommonEnum.GamePatternType.ChuangGuan;
        SetPattern();
    }

    private void OnPiPeiBtnClick()
    {
        BattleManager.GetInstance().GamePatternType = CommonEnum.GamePatternType.PiPei;
        SetPattern();
    }

    private void OnStartBtnClick()
    {
        if (BattleManager.GetInstance().GamePatternType == CommonEnum.GamePatternType.PiPei)
        {
            GameUIManager.GetInstance().ShowPanel("UIMatching");
        }
        else
        {
            GameUIManager.GetInstance().ShowPanel("UIMap");
        }
    }

    private void OnJinBiBtnClick()
    {
        if (_SelectInfo == null || _SelectInfo.IsHave())
        {
            return;
        }
        int value = _SelectInfo.GetUnlockStateValue();
        // IsEnough shows the "not enough" tip itself.
        if (!PlayerManager.GetInstance().IsEnough(value))
        {
            return;
        }
        PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() - value, false);
        CarManager.GetInstance().UpdataCarsByInfo(_SelectInfo.id, true, 0, true);
    }

    /// <summary>
    /// The car is given when the billing result for its product key arrives (OnUpdateGooglePaySucc).
    /// </summary>
    private void OnMoneyBtnClick()
    {
        if (_SelectInfo == null || _SelectInfo.IsHave())
        {
            return;
        }
        Camera.main.GetComponent<GooglePay>().BuyGoods(GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey(_SelectInfo.GetData()));
    }

    private void OnGuangGaoBtnClick()
    {
        if (_SelectInfo == null || _SelectInfo.IsHave())
        {
            return;
        }
        SDKManager.GetInstance().OnShowRewardAd_UICa_GetCar(OnCarRewardAdSucc);
    }

    /// <summary>
    /// Counts the ad; CarManager then raises every ad-unlock car's count, gives the cars that reach
    /// their value and raises OnBuyCarSucc, which redraws the options.
    /// </summary>
    private void OnCarRewardAdSucc()
    {
        PlayerManager.GetInstance().SetWatchVideosTime(false, 1);
    }

    /// <summary>
    /// Opens the level list on the car's level; UIMap opens its detail itself. Level races run in
    /// the ChuangGuan pattern.
    /// </summary>
    private void OnMapBtnClick()
    {
        if (_SelectInfo == null)
        {
            return;
        }
        BattleManager.GetInstance().GamePatternType = CommonEnum.GamePatternType.ChuangGuan;
        SetPattern();
        GameUIManager.GetInstance().ShowPanel("UIMap", _SelectInfo.GetUnlockStateValue());
    }

    private void OnConditionBtnClick()
    {
        if (_SelectInfo == null)
        {
            return;
        }
        ClientTools.ShowTips(GetConditionStr());
    }

    private void OnNoAdBtnClick()
    {
        GameUIManager.GetInstance().ShowPanel("UIRemoveGuangGao", new System.Action(SetTopBtns));
    }

    private void OnSetBtnClick()
    {
        GameUIManager.GetInstance().ShowPanel("UISet");
    }

    private void OnRewardBtnClick()
    {
        if (GameManager.GetInstance().IsTimering)
        {
            GameUIManager.GetInstance().ShowPanel("UIReward");
        }
        else
        {
            GameUIManager.GetInstance().ShowPanel("UIRewardShow");
        }
    }

    private void OnQianDaoBtnClick()
    {
        GameUIManager.GetInstance().ShowPanel("UIQianDao");
    }

    private void OnZhuanPanBtnClick()
    {
        GameUIManager.GetInstance().ShowPanel("UIZhuanPan");
    }

    private void OnAddMoneyBtnClick()
    {
        GameUIManager.GetInstance().ShowPanel("UIShop");
    }

    private void OnBuffBtnClick()
    {
        GameUIManager.GetInstance().ShowPanel("UIBuff");
    }

    private void OnGaiMingBtnClick()
    {
        GameUIManager.GetInstance().ShowPanel("UIPlayerName");
    }

    private void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // Unity's overloaded == also catches a destroyed panel; hidden panels ignore events.
        if (this == null || gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        if (e == null)
        {
            return;
        }
        switch (e.m_type)
        {
            case GameEventArgs.GameEventType.OnBuyGoldCoinSucc:
                UITools.SetLabText(_View.top_num_UILabel, PlayerManager.GetInstance().GetGoldCoinCount());
                break;
            case GameEventArgs.GameEventType.OnSetPlayerNameSucc:
                UITools.SetLabText(_View.bg_level_name_UILabel, PlayerManager.GetInstance().GetPlayerName());
                break;
            case GameEventArgs.GameEventType.OnUpdatePlayerExp:
                SetExp();
                SetStartBtns();
                break;
            case GameEventArgs.GameEventType.SetYuYanSucc:
                SetPlayerInfo();
                SetStartBtns();
                break;
            case GameEventArgs.GameEventType.OnBuyCarSucc:
                UpdateCars();
                break;
            case GameEventArgs.GameEventType.OnGetCarInfosSucc:
                SetCars();
                break;
            case GameEventArgs.GameEventType.GetRewardsSucc:
                // A reward was claimed: the next countdown starts while rewards remain today.
                if (PlayerManager.GetInstance().IsHaveRewards())
                {
                    StartRewardTimer();
                }
                SetRewardBtn();
                break;
            case GameEventArgs.GameEventType.RemoveRewardTimeSucc:
                if (e._Int > 0)
                {
                    UITools.SetLabText(_View.closed_lab_UILabel, ClientTools.GetTimerCD(e._Int));
                }
                break;
            case GameEventArgs.GameEventType.OnUpdateGooglePaySucc:
                OnGooglePaySucc(e._GooglePayReceiveMessageData);
                break;
        }
    }

    /// <summary>
    /// Gives the unowned money car whose product key was paid for.
    /// </summary>
    private void OnGooglePaySucc(GooglePayReceiveMessageData data)
    {
        if (data == null || string.IsNullOrEmpty(data.key))
        {
            return;
        }
        List<CardInfo> list = CarManager.GetInstance().GetCardInfos(false, true);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetUnlockState() == (int)CommonEnum.BuyCarType.GooglePay && GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey(list[i].GetData()) == data.key)
            {
                CarManager.GetInstance().UpdataCarsByInfo(list[i].id, true, 0, true);
                return;
            }
        }
    }
}
