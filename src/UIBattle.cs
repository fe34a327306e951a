/*
 * Drives the in-race HUD in two modes: on show it reads the current map and battle data, then
 * shows either the ChuangGuan block (level, counters measured against the map's task targets, best
 * time) or the PiPei block (rank rows), and subscribes to the shared game event that OnClose
 * removes. From then on, events from SendEventManager push the updates: distance and progress,
 * counter changes, the drift button's state, the perfect-drift number effect and rank refreshes.
 * Pressing and releasing the drift button reports drift start and end back through
 * SendEventManager, and the pause and continue buttons switch the battle type. Awake must run
 * before OnShow, because it caches the view's widgets and creates the three effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 比赛管理界面
/// </summary>
public class UIBattle : UIPanelBase
{
	/// <summary>
	/// View component that is the source of every cached widget field below; it is added in Awake,
	/// and the mode setup reads its anchors and buttons directly.
	/// </summary>
	private UIBattleView _View;
	/// <summary>
	/// Mode read from BattleManager on each show; it decides which HUD block, distance label and
	/// slider are used, and whether the pause button can appear.
	/// </summary>
	private CommonEnum.GamePatternType _GamePatternType;

	void Awake()
	{
		_View = gameObject.AddComponent<UIBattleView>();

		_UIGrid = _View.pipei_Grid_UIGrid;
		_ItemTrans = _View.Grid_rankitem_Transform;
		// The row template stays hidden; SetPiPei obtains visible rows through
		// UITools.GetOneCached with this template and the _Items list.
		UITools.setActive(_ItemTrans, false);

		_defenLab = _View.chuangguan_lab_defen_num_UILabel;
		_distanceLab = _View.top_distance_UILabel;
		_slider = _View.top_slider_UISlider;
		_levelLab = _View.top_level_UILabel;
		_moneyLab = _View.jinbi_num_UILabel;
		_jiasudaiLab = _View.jiasudai_num_UILabel;
		_wanmeipiaoyiLab = _View.piaoyi_num_UILabel;
		_PiaoYiOpenTrans = _View.piaoyi_piaoyi_UIEventListener;
		_PiaoYiClosedTrans = _View.piaoyi_piaoyi_closed_UITexture;
		
		_distanceLab_pp = _View.pipeiTop_distance_UILabel;
		_slider_pp = _View.pipeiTop_pipeiSlider_UISlider;
		_levelLab_pp = _View.pipeiTop_level_UILabel;

		// The press handler is attached only when the open-state drift button exists; OnPress
		// receives both the press and the release.
		if (_PiaoYiOpenTrans != null)
		{
			_PiaoYiOpenTrans.onPress = OnPress;
		}

		// Effects are created after the drift button is looked up, because two of them are
		// parented under it.
		InitEffect();

		UITools.AddOnclick(_View.Anchor_btn_pause_UIEventListener, this.OnGamePauseBtnClick);
		UITools.AddOnclick(_View.Anchor_btn_continue_UIEventListener, this.OnGameContinueBtnClick);
        // The drift button position is read from config key effect_ui_piaoyibtn_pos, with (0,
        // -478, 0) passed as the fallback value.
        UITools.SetTransformPosition(_View.Anchor_piaoyi_Transform, ConstValueDataManager.GetInstance().GetVector3ValueEx("effect_ui_piaoyibtn_pos", new Vector3(0f, -478f, 0f)));
	}

	/// <summary>
	/// Instantiates the three drift effects from Resources and leaves each one hidden. Later the
	/// normal and long-press glows are switched by SetLongPressActive, and the perfect effect is
	/// switched by ShowEffectPerfect and HidEffect.
	/// </summary>
	void InitEffect()
	{
		_NormalEffectObj = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_button_piaoyi_a"))) as GameObject;
		if (_NormalEffectObj != null)
		{
			// Parented under the drift button, so the glow follows that button and hides with it.
			UITools.setTransParent(_NormalEffectObj.transform, _PiaoYiOpenTrans.transform, true);
			UITools.SetTransformPosition(_NormalEffectObj, Vector3.zero);
			UITools.SetTransformScale(_NormalEffectObj, Vector3.one);
			UITools.setActive(_NormalEffectObj, false);
		}

		_PerfectEffectObj = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_perfect"))) as GameObject;
		if (_PerfectEffectObj != null)
		{
			UITools.setEffectScaleScript(_PerfectEffectObj);

			// The perfect effect hangs on the panel anchor instead, so it stays visible when the
			// drift button is swapped for its closed texture.
			UITools.setTransParent(_PerfectEffectObj.transform, _View.UIBattle_Anchor_Transform.transform, true);
			UITools.SetTransformPosition(_PerfectEffectObj, Vector3.zero);
			UITools.SetTransformScale(_PerfectEffectObj, Vector3.one);
			UITools.setActive(_PerfectEffectObj, false);
		}

		_LongPressEffectObj = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_button_piaoyi_b"))) as GameObject;
		if (_LongPressEffectObj != null)
		{
			UITools.setTransParent(_LongPressEffectObj.transform, _PiaoYiOpenTrans.transform, true);
			UITools.SetTransformPosition(_LongPressEffectObj, Vector3.zero);
			UITools.SetTransformScale(_LongPressEffectObj, Vector3.one);
			UITools.setActive(_LongPressEffectObj, false);
		}
	}

    /// <summary>
    /// Resets the ChuangGuan distance label, its slider and the map length; SetData calls this
    /// first and then sets the length again.
    /// </summary>
    void Clear()
    {
        UITools.SetLabText(_distanceLab, "0KM");
        UITools.SetSlider(_slider, 0);


        _MapTotalLength = 0;
    }

    /// <summary>
    /// Reads the mode, the battle data, the map info and the map data in that order. If any is
    /// missing it returns before subscribing, so the panel stays unfilled and no event updates
    /// arrive.
    /// </summary>
    public override void OnShow(params object[] paramsList)
    {
        _GamePatternType = BattleManager.GetInstance().GamePatternType;
        BattleData data = BattleManager.GetInstance().BattleData;
        if (data == null || data._MapInfo == null)
        {
            return;
        }
        _MapInfo = MapManager.GetInstance().GetMapInfoById(data._mapId);
        if (_MapInfo == null)
        {
            return;
        }
        _MapData = MapManager.GetInstance().GetMapDataByID(data._mapId);
        if (_MapData == null)
        {
            return;
        }
        _List = _MapData.GetTaskList();
        // One subscription per show, removed in OnClose; each OnShow must be paired with an
        // OnClose, or the handler would run twice for each event.
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
        SetBtnActive();
        SetData();
    }

    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }

    void SetData()
	{
        Clear();
		// Exactly one of the two HUD blocks is shown, matching the mode.
		UITools.setActive(_View.Anchor_pipei_Transform, (_GamePatternType == CommonEnum.GamePatternType.PiPei));
		UITools.setActive(_View.Anchor_chuangguan_Transform, (_GamePatternType == CommonEnum.GamePatternType.ChuangGuan));

        // The map length is the divisor for the progress fraction in UpdateDistance, so it must be
        // set before the UpdateDistance(0, 0) calls in both setup methods.
        _MapTotalLength = _MapInfo.GetTotalLength();
        
		// Any mode other than ChuangGuan takes the PiPei path.
		if (_GamePatternType == CommonEnum.GamePatternType.ChuangGuan)
		{
			SetChuangGuan();
		}
		else
		{
			SetPiPei();
		}
	}

	void SetPiPei()
	{
        UITools.SetLabText(_levelLab_pp, _MapInfo.GetMapLevel());
        UpdateDistance(0, 0);
        List<RankData> list_rankdata = BattleManager.GetInstance().getRankList();
        // Pooled rows are hidden and reused instead of destroyed, so the rank list can be rebuilt
        // on every show; the rows are keyed afresh by order id.
        UITools.HideAllItems(_Items);
        _DicItems.Clear();
        if (list_rankdata != null && list_rankdata.Count > 0 && _UIGrid != null && _ItemTrans != null)
        {
            for (int i = 0; i < list_rankdata.Count; i++)
            {
                if (list_rankdata[i] != null)
                {
                    // Takes a row through the pool with the template; the UIBattlePlayerItem
                    // script is added only when the row lacks one.
                    GameObject item = UITools.GetOneCached(_Items, _UIGrid.gameObject, _ItemTrans.gameObject);
                    UITools.setActive(item, true);
                    UIBattlePlayerItem script = item.GetComponent<UIBattlePlayerItem>();
                    if (script == null)
                    {
                        script = item.AddComponent<UIBattlePlayerItem>();
                    }
                    // Component.name renames the row's GameObject to its rank number before the
                    // grid is repositioned.
                    script.name = list_rankdata[i]._rank.ToString();
                    // Order ids must be unique within the rank list: Dictionary.Add throws on a
                    // duplicate key, which ends the loop and leaves the later rows unset.
                    _DicItems.Add(list_rankdata[i]._orderId, script);
                    if (script != null)
                    {
                        script.SetData(list_rankdata[i]);
                    }
                }
            }
        }
        // The reposition runs even when no rows were built, so the grid layout matches the rows
        // that are now hidden.
        UITools.GridReposition(_UIGrid);
    }

    /// <summary>
    /// Refreshes the rows SetPiPei built, in place. Each row's order id is looked up again in
    /// BattleManager, and the row is renamed and redrawn with the new rank. A row whose id returns
    /// no data keeps its old content, and no rows are added or removed here.
    /// </summary>
    void UpdateItems(int tid)
    {
        foreach (var orderId in _DicItems.Keys)
        {
            UIBattlePlayerItem script = _DicItems[orderId];
            if (script != null)
            {
                RankData data = BattleManager.GetInstance().GetRankDataById(orderId);
                if (data != null)
                {
                    script.name = data._rank.ToString();
                    script.UpdateRank(data);
                }
            }
        }
        UITools.GridReposition(_UIGrid);
    }

    /// <summary>
    /// Shows the three counter groups and re-lays out their grid, then fills in the level, the
    /// three x/total counters, a zeroed distance and the best time.
    /// </summary>
    void SetChuangGuan()
	{
		UITools.setActive(_View.Grid_jiasudai_Transform, true);
		UITools.setActive(_View.Grid_piaoyi_Transform, true);
		UITools.setActive(_View.chuangguan_jinbi_Transform, true);
		UITools.GridReposition(_View.chuangguan_Grid_UIGrid);

        UITools.SetLabText(_levelLab, _MapInfo.GetMapLevel());

        UpdateMoney();
        UpdateJiaSuDai();
        UpdateWanMeiPiaoYi();
        UpdateDistance(0, 0);
        UILabel label_zuijia = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/chuangguan/lab_zuijia", false);
        // The best time is stored per map id; zero or below means none is recorded, so the label
        // is hidden.
        int time = PlayerPrefsManager.GetInstance().GetBestCarTrackCostTimeByMap(_MapInfo.id);
        if (time <= 0)
        {
            UITools.setActive(label_zuijia, false);
        }
        else
        {
            UITools.setActive(label_zuijia, true);
            UITools.SetLabText(label_zuijia, string.Format("({0})", ClientTools.GetCostTimeStr(time)));
        }
    }

    /// <summary>
    /// Each of the three counter updaters reads the live BattleData and formats it against a map
    /// task: this one passes task id 3 with _jiasudaiNum, UpdateWanMeiPiaoYi passes 4 and
    /// UpdateMoney passes 2.
    /// </summary>
    private void UpdateJiaSuDai()
    {
        BattleData data = BattleManager.GetInstance().BattleData;
        if (data == null)
        {
            return;
        }
        UITools.SetLabText(_jiasudaiLab, GetCalculationStr(3, data._jiasudaiNum));
    }

    private void UpdateWanMeiPiaoYi()
    {
        BattleData data = BattleManager.GetInstance().BattleData;
        if (data == null)
        {
            return;
        }
        
        UITools.SetLabText(_wanmeipiaoyiLab, GetCalculationStr(4, data._wanMeiPiaoYiNum));
    }

    private void UpdateMoney()
    {
        BattleData data = BattleManager.GetInstance().BattleData;
        if (data == null)
        {
            return;
        }
        UITools.SetLabText(_moneyLab, GetCalculationStr(2, data._money));
    }

    /// <summary>
    /// Takes a distance and an elapsed time in milliseconds and picks the current mode's label and
    /// slider. It reports the distance, its formatted string, the progress fraction and the time to
    /// BattleManager, then sets the slider. The label receives the time in seconds, not the
    /// distance.
    /// </summary>
    private void UpdateDistance( int juli, int time)
    {
        UILabel dislab = null;
        UISprite slider = null;
        if (_GamePatternType == CommonEnum.GamePatternType.ChuangGuan)
        {
           dislab = _distanceLab;
           slider = _slider;
        }else{
            dislab = _distanceLab_pp;
            slider = _slider_pp;
        }

        // Progress is rounded to two decimals: juli 1234 on a 5000 map gives 0.2468, times 100 is
        // 24.68, which rounds to 25 and divides back to 0.25.
        float per = Mathf.Round((float)juli / (float)_MapTotalLength * 100 ) / 100;
        // With a zero map length the float division above yields infinity or NaN, so the fraction
        // is forced to 0 afterwards.
        if (_MapTotalLength == 0)
        {
            per = 0;
        }

        string juli_str = ClientTools.GetDistanceStr(juli);
        BattleManager.GetInstance().OnUpdataDistance(juli, juli_str, per, time);
        UITools.SetSlider(slider, per);

        // Milliseconds become seconds: 12345 turns into 12.345, which goes through
        // ClientTools.GetFloatByTwoDecimalPlaces and is shown with an s suffix.
        float f_time = (float)time / 1000;
        f_time = ClientTools.GetFloatByTwoDecimalPlaces(f_time);
        UITools.SetLabText(dislab, string.Format("{0}s", f_time));
    }

    /// <summary>
    /// Ignores events once the component is destroyed (Unity's overloaded null check) or its object
    /// is inactive; otherwise it dispatches on the event type.
    /// </summary>
    private void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        if (this == null || gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        if (e == null)
        {
            return;
        }
        // Entering a drift zone enables the open drift button and resets its glow to the normal
        // effect; leaving it swaps in the closed texture.
        if (e.m_type == GameEventArgs.GameEventType.OnEnterDriftZone){
			SetLongPressActive(false);
			UITools.setActive(_PiaoYiOpenTrans, true);
			UITools.setActive(_PiaoYiClosedTrans, false);
        }
        else if (e.m_type == GameEventArgs.GameEventType.OnLeaveDriftZone){
			UITools.setActive(_PiaoYiOpenTrans, false);
			UITools.setActive(_PiaoYiClosedTrans, true);
        }
        else if (e.m_type == GameEventArgs.GameEventType.UpdataRunDistanceAndRank)
        {
            if(e.rank == null)
            {
                return;
            }
            // The rank's float distance is floored to whole units before the progress is computed.
            UpdateDistance(Mathf.FloorToInt(e.rank._distance), e.rank._costTime);
        }
        else if (e.m_type == GameEventArgs.GameEventType.OnShowUIBattleTop)
        {
            // Top-bar refresh: the counters are read again and the distance and time are reset to
            // zero.
            UpdateMoney();
            UpdateDistance(0, 0);
            UpdateJiaSuDai();
            UpdateWanMeiPiaoYi();
        }
		else if (e.m_type == GameEventArgs.GameEventType.OnUpdatePerfectPiaoYiEffect)
		{
			// e._Int is the number shown by the effect; the BattleManager flag is set even when
			// that number is 0 or below and no effect appears.
			ShowEffectPerfect(e._Int);
			BattleManager.GetInstance().WanMeiPiaoYi = true;
		}
		else if (e.m_type == GameEventArgs.GameEventType.OnUpdateGameMoney)
		{
            // Money events carry an order id; only the local player's id refreshes the counter.
            if(e._Int == BattleManager.GetInstance().GetMyorderId())
            {
                UpdateMoney();
            }
		}
		else if (e.m_type == GameEventArgs.GameEventType.OnUpdateGameJiaSuDai)
		{
			UpdateJiaSuDai();
		}
		else if (e.m_type == GameEventArgs.GameEventType.OnUpdateGameWanMeiPiaoYi)
		{
			UpdateWanMeiPiaoYi();
        }
        else if (e.m_type == GameEventArgs.GameEventType.UpdataPiPeiRunDistanceAndRank)
        {
            UpdateItems(e._Int);
        }
    }

	/// <summary>
	/// Shows the perfect effect with a one- or two-digit number and hides it after two seconds.
	/// Each call first stops the pending HidEffect by name, so repeated perfects restart the timer
	/// and the effect is not hidden early. This works only because HidEffect is started by the same
	/// string name.
	/// </summary>
	void ShowEffectPerfect(int num)
	{
		if (num <= 0)
		{
			return;
		}
		StopCoroutine("HidEffect");
		UITools.setActive(_PerfectEffectObj, false);

		int showNum_ge = 0;
		int showNum_shi = 0;
		int digitCount = 0;
		// Example: 7 shows only num1 with 7; 27 shows num1 with 2 and num2 with 7.
		if (num >= 1 && num <= 9)
		{
			digitCount = 1;
			showNum_ge = num;
		}
		else
		{
			digitCount = 2;
			showNum_ge = num % 10;
			showNum_shi = num / 10;
		}

		Transform objNum1 = UITools.GetChildComponent<Transform>(_PerfectEffectObj, "num1", false);
		Transform objNum2 = UITools.GetChildComponent<Transform>(_PerfectEffectObj, "num2", false);

		UITools.setActive(objNum1, (digitCount >= 1));
		UITools.setActive(objNum2, (digitCount >= 2));

		if (digitCount == 1)
		{
			UITools.SetParticleSystemMaterialTransFromAndChild(objNum1, showNum_ge);
		}
		else if (digitCount == 2)
		{
			UITools.SetParticleSystemMaterialTransFromAndChild(objNum1, showNum_shi);
			UITools.SetParticleSystemMaterialTransFromAndChild(objNum2, showNum_ge);
		}
		UITools.setActive(_PerfectEffectObj, true);
		StartCoroutine("HidEffect");
	}

	IEnumerator HidEffect()
	{
		// WaitForSeconds counts scaled time, so the delay follows Time.timeScale.
		yield return new WaitForSeconds(2);
		UITools.setActive(_PerfectEffectObj, false);
	}

	/// <summary>
	/// Drift button handler: a press shows the long-press glow and asks to start a drift; a release
	/// restores the normal glow and asks to end it.
	/// </summary>
	void OnPress(GameObject go, bool state)
    {
		SetLongPressActive(state);
		if (state)
		{
			SendEventManager.GetInstance().OnTryStartDrift();
		}
		else
		{
			SendEventManager.GetInstance().OnTryEndDrift();
		}
	}

	/// <summary>
	/// The two glows are kept opposite, so exactly one of them is on.
	/// </summary>
	void SetLongPressActive(bool active)
	{
		UITools.setActive(_LongPressEffectObj, active);
		UITools.setActive(_NormalEffectObj, !active);
	}

	/// <summary>
	/// Row pool shared with UITools.GetOneCached and HideAllItems; its objects persist across
	/// shows.
	/// </summary>
	private List<GameObject> _Items = new List<GameObject>();
    /// <summary>
    /// Rank rows keyed by racer order id, rebuilt in SetPiPei and walked by UpdateItems.
    /// </summary>
    private Dictionary<int, UIBattlePlayerItem> _DicItems = new Dictionary<int, UIBattlePlayerItem>();
    private UILabel _defenLab;
    private UILabel _distanceLab;
    private UISprite _slider;
    private UILabel _levelLab;
    private UILabel _moneyLab;
	private UILabel _jiasudaiLab;
	private UILabel _wanmeipiaoyiLab;

    private UIGrid _UIGrid;
    private Transform _ItemTrans;

    private UILabel _distanceLab_pp;
    private UISprite _slider_pp;
    private UILabel _levelLab_pp;

	private GameObject _PerfectEffectObj = null;
	private GameObject _NormalEffectObj = null;
	private GameObject _LongPressEffectObj = null;

	private UIEventListener _PiaoYiOpenTrans = null;
	private UITexture _PiaoYiClosedTrans = null;

    /// <summary>
    /// Task targets of the current map: an entry's _Id is matched against the type passed to
    /// GetCalculationStr, and its _Num is the target.
    /// </summary>
    private List<ItemDataStruct> _List = new List<ItemDataStruct>();

    /// <summary>
    /// NGUI color codes used in the counter text; both hold the same value, so reached and
    /// unreached counts render in the same color.
    /// </summary>
    private string color_lv = "FFFFFF";
    private string color_red = "FFFFFF";

    /// <summary>
    /// Map length, in the units of the distance passed to UpdateDistance; it is 0 until SetData
    /// runs.
    /// </summary>
    private int _MapTotalLength = 0;
    private MapData _MapData = null;
    private MapInfo _MapInfo = null;

    /// <summary>
    /// Formats a counter as plain cur when no map task has this type id; otherwise it builds NGUI
    /// color-tagged cur/total, using the first matching task. Example: type 2, cur 30, target 50
    /// gives [FFFFFF]30[-][FFFFFF]/50, while cur 50 gives [FFFFFF]50/50 under a single tag.
    /// </summary>
    private string GetCalculationStr(int type, int cur)
    {
        int total = -1;
        if (_List != null && _List.Count > 0)
        {
            for (int i = 0; i < _List.Count; i++)
            {
                if (_List[i] != null)
                {
                    if (_List[i]._Id == type)
                    {
                        total = _List[i]._Num;
                        break;
                    }
                }
            }
        }

        if(total == -1)
        {
            return string.Format("{0}", cur);
        }

        if (cur >= total)
        {
            return string.Format("[{2}]{0}/{1}", cur, total, color_lv);
        }
        return string.Format("[{2}]{0}[-][{3}]/{1}", cur, total, color_red, color_lv);
    }

    #region 游戏中暂停
    /// <summary>
    /// In PiPei both buttons stay hidden. Otherwise pause shows unless the battle is already
    /// paused, and continue is never shown from here.
    /// </summary>
    private void SetBtnActive()
    {
        if (_GamePatternType == CommonEnum.GamePatternType.PiPei)
        {
            UITools.setActive(_View.Anchor_btn_pause_UIEventListener, false);
            UITools.setActive(_View.Anchor_btn_continue_UIEventListener, false);
        }
        else
        {
            UITools.setActive(_View.Anchor_btn_pause_UIEventListener, (BattleManager.GetInstance().BattleType != CommonEnum.BattleType.GamePause));
            UITools.setActive(_View.Anchor_btn_continue_UIEventListener, false);
        }
    }
    /// <summary>
    /// 点击暂停按钮调用
    /// </summary>
    private void OnGamePauseBtnClick()
    {
        // During the GameCdTime state, pausing is refused with a localized tip; otherwise the
        // pause panel opens.
        if (BattleManager.GetInstance().BattleType == CommonEnum.BattleType.GameCdTime)
        {
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_daoshijiwufazanting", "倒计时中无法暂停，请稍后再试。"));
        }
        else
        {
            GameUIManager.GetInstance().ShowPanel("UIGamePause");
        }
    }
    private void OnGameContinueBtnClick()
    {
        // The battle type is set back to play before SetBtnActive, so the pause button reappears;
        // then listeners are told the game continues.
        BattleManager.GetInstance().SetBattleType(CommonEnum.BattleType.GamePlay);
        SetBtnActive();
        SendEventManager.GetInstance().OnGameContinue();
    }
    #endregion
}
