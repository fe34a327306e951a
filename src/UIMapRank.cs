/*
 * Ranking view for one map with two tabs, QuanGuo and QuanQiu, drawing the player's own rank and a
 * list of rows from PlayerRankManager. The host first calls AddListener, which sets the localized
 * labels, stores a callback and subscribes to game change events. It then calls SetData, which
 * stores the map id, layout positions and host name and selects the starting tab. Selecting a tab
 * decides whether to ask PlayerManager for server data, then redraws from the data already held. A
 * later rank-list-success event redraws again, and the host calls RemoveListener to unsubscribe.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMapRank : MonoBehaviour
{
    /// <summary>
    /// Currently selected tab. It starts as UnKnow, so no tab matches until SetData picks one.
    /// </summary>
    CommonEnum.RankType _RankType;
    int _mapId;
    /// <summary>
    /// Callback run at the end of each completed redraw in SetItems; UIMapInfo passes an empty one.
    /// </summary>
    CommonDelegate.VoidDelegate _Func;
    /// <summary>
    /// 调用组件的UI组件的名字
    /// </summary>
    string _uiName = "";
    /// <summary>
    /// Separate row caches for the layout with the player's own rank and the layout without it.
    /// Each layout's grid sits under a different parent, "have" or "nohave".
    /// </summary>
    List<GameObject> _Items_have = new List<GameObject>();
    List<GameObject> _Items_nohave = new List<GameObject>();
    Dictionary<CommonEnum.RankType, UIEventListener> _Btns = new Dictionary<CommonEnum.RankType, UIEventListener>();

    /// <summary>
    /// Position given to this whole object when the player has a rank entry; _NoHaveRankPos is used
    /// when not.
    /// </summary>
    Vector3 _HaveRankPos;
    Vector3 _NoHaveRankPos;
    PlayerRankData _MyData;
    Transform _MyRankTrans;
    UILabel _MyRank_RankLab;
    UILabel _MyRank_TimeLab;
    Transform _Item;
    UIEventListener _Btn_QuanGuo;
    UIEventListener _Btn_QuanQiu;
    void Awake()
    {
        _RankType = CommonEnum.RankType.UnKnow;
        _MyRankTrans = UITools.GetChildComponent<Transform>(gameObject, "myRank", false);
        _MyRank_RankLab = UITools.GetChildComponent<UILabel>(gameObject, "myRank/lab_rank", false);
        _MyRank_TimeLab = UITools.GetChildComponent<UILabel>(gameObject, "myRank/lab_time", false);
        _Item = UITools.GetChildComponent<Transform>(gameObject, "rankItem", false);
        UITools.setActive(_Item, false);
        _Btn_QuanGuo = UITools.GetChildComponent<UIEventListener>(gameObject, "btns/btn_quanguo", false);
        _Btn_QuanQiu = UITools.GetChildComponent<UIEventListener>(gameObject, "btns/btn_quanqiu", false);

        UITools.AddOnclick(_Btn_QuanGuo, OnRankQuanGuoBtnClick);
        UITools.AddOnclick(_Btn_QuanQiu, OnRankQuanQiuBtnClick);
        // Only these two types get buttons. A type outside them selects no tab, so both buttons
        // show their normal look.
        _Btns.Clear();
        _Btns.Add(CommonEnum.RankType.QuanGuo, _Btn_QuanGuo);
        _Btns.Add(CommonEnum.RankType.QuanQiu, _Btn_QuanQiu);

    }
    void SetLab()
    {
        // The same key fills both the normal and the pressed label of each tab, so the text
        // matches whichever child is shown.
        UILabel _QuanGuo_Com = UITools.GetChildComponent<UILabel>(gameObject, "btns/btn_quanguo/commom/lab", false);
        UILabel _QuanGuo_Press = UITools.GetChildComponent<UILabel>(gameObject, "btns/btn_quanguo/press/lab", false);
        UILabel _QuanQiu_Com = UITools.GetChildComponent<UILabel>(gameObject, "btns/btn_quanqiu/commom/lab", false);
        UILabel _QuanQiu_Press = UITools.GetChildComponent<UILabel>(gameObject, "btns/btn_quanqiu/press/lab", false);
        UILabel _rankLab = UITools.GetChildComponent<UILabel>(gameObject, "myRank/lab_rank", false);
        UILabel _timeLab = UITools.GetChildComponent<UILabel>(gameObject, "myRank/lab_time", false);

        UILabel _top_rank = UITools.GetChildComponent<UILabel>(gameObject, "lab_rank", false);
        UILabel _top_guojia = UITools.GetChildComponent<UILabel>(gameObject, "lab_guojia", false);
        UILabel _top_name = UITools.GetChildComponent<UILabel>(gameObject, "lab_name", false);
        UILabel _top_time = UITools.GetChildComponent<UILabel>(gameObject, "lab_time", false);

        UITools.SetLabText(_QuanGuo_Com, StringManager.GetInstance().GetValueEx("txt_quanguopaihang", "全国排名"));
        UITools.SetLabText(_QuanGuo_Press, StringManager.GetInstance().GetValueEx("txt_quanguopaihang", "全国排名"));
        UITools.SetLabText(_QuanQiu_Com, StringManager.GetInstance().GetValueEx("txt_quanqiupaihang", "全球排名"));
        UITools.SetLabText(_QuanQiu_Press, StringManager.GetInstance().GetValueEx("txt_quanqiupaihang", "全球排名"));

        UITools.SetLabText(_top_rank, StringManager.GetInstance().GetValueEx("txt_paiming", "排名"));
        UITools.SetLabText(_top_guojia, StringManager.GetInstance().GetValueEx("txt_guojia", "国家"));
        UITools.SetLabText(_top_name, StringManager.GetInstance().GetValueEx("txt_mingcheng", "名称"));
        UITools.SetLabText(_top_time, StringManager.GetInstance().GetValueEx("txt_shijian", "时间"));

       
        UILabel _noHaveDataLab = UITools.GetChildComponent<UILabel>(gameObject, "nohave/null/Label", false);
        UITools.SetLabText(_noHaveDataLab, StringManager.GetInstance().GetValueEx("txt_zanwushuju", "暂无数据"));
    }
    /// <summary>
    /// Each call adds one more subscription, which one RemoveListener call balances.
    /// </summary>
    public void AddListener(CommonDelegate.VoidDelegate func)
    {
        SetLab();
        _Func = func;
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
    }
    public void RemoveListener()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }
    void OnRankQuanGuoBtnClick()
    {
        SetRankType(CommonEnum.RankType.QuanGuo);
    }
    void OnRankQuanQiuBtnClick()
    {
        SetRankType(CommonEnum.RankType.QuanQiu);
    }
    /// <summary>
    /// type is cast straight to the enum. isFirst = true forces a full redraw even when that tab is
    /// already selected.
    /// </summary>
    public void SetData(int mapid, int type, Vector3 have, Vector3 nohave, string ui)
    {
        _uiName = ui;
        _HaveRankPos = have;
        _NoHaveRankPos = nohave;
        _mapId = mapid;
        SetRankType((CommonEnum.RankType)type, true);
    }
    /// <summary>
    /// Without isFirst, tapping the tab that is already selected does nothing.
    /// </summary>
    public void SetRankType(CommonEnum.RankType type, bool isFirst = false)
    {
        // The template row is hidden on every call, even when the tab is unchanged and the method
        // returns early.
        UITools.setActive(_Item, false);
        if (!isFirst)
        {
            if (_RankType == type)
            {
                return;
            }
        }
        _RankType = type;
        // Example: selecting QuanQiu shows press and hides commom on the QuanQiu button, and does
        // the opposite on QuanGuo.
        foreach (CommonEnum.RankType k in _Btns.Keys)
        {
            if (_Btns[k] != null)
            {
                Transform _Press = UITools.GetChildComponent<Transform>(_Btns[k].gameObject, "press", false);
                Transform _Com = UITools.GetChildComponent<Transform>(_Btns[k].gameObject, "commom", false);
                if (k == _RankType)
                {
                    UITools.setActive(_Press, true);
                    UITools.setActive(_Com, false);
                }
                else
                {
                    UITools.setActive(_Press, false);
                    UITools.setActive(_Com, true);
                }
            }
        }
        // In the win screen, data is requested only when no server reply has filled this map and
        // type; whatever is held is drawn at once.
        if (_uiName == "UIGameWin")
        {
            if (!PlayerRankManager.GetInstance().IsHaveRankByMapAndType(_mapId, (int)_RankType))
            {
                PlayerManager.GetInstance().onSendGetRankDatas(_mapId, (int)_RankType);
            }
            UpdataItems();
        }
        else
        {
            // Outside the win screen, held data is drawn at once in both branches. A server
            // request follows only when the manager reports that data is needed.
            if (PlayerRankManager.GetInstance().IsNeedGetData(_mapId, (int)_RankType))
            {
                UpdataItems();
                PlayerManager.GetInstance().onSendGetRankDatas(_mapId, (int)_RankType);
            }
            else
            {
                UpdataItems();
            }
        }
    }
    /// <summary>
    /// Picks one of two layouts by whether the player has a rank entry. With an entry it fills the
    /// own-rank labels, moves to _HaveRankPos and uses the "have" grid and cache; without one it
    /// uses the "nohave" ones. Rows are then drawn from list, skipping nulls. The empty-state
    /// object shows only when no row was drawn.
    /// </summary>
    void SetItems(PlayerRankData mydata, List<PlayerRankData> list)
    {
        _MyData = mydata;
        bool isMydata = (mydata != null);
        UITools.setActive(_MyRankTrans, isMydata);
        Transform haveTrans = UITools.GetChildComponent<Transform>(gameObject, "have", false);
        Transform noHaveTrans = UITools.GetChildComponent<Transform>(gameObject, "nohave", false);

        Transform itemTrans = _Item; 
        List<GameObject> _Items = _Items_nohave;
        Vector3 pos = _NoHaveRankPos;
        if (isMydata)
        {
            _Items = _Items_have;
            UITools.SetLabText(_MyRank_RankLab, string.Format("{0}:{1}", StringManager.GetInstance().GetValueEx("txt_wodepaiming", "我的排名"), mydata.GetRankStr()));
            UITools.SetLabText(_MyRank_TimeLab, string.Format("{0}:{1}", StringManager.GetInstance().GetValueEx("txt_wanchengshijian", "完成时间"), mydata.GetTimeStr()));
            pos = _HaveRankPos;
        }
        // Moves this component's own GameObject, not a child, to the chosen position.
        UITools.SetTransformPosition(gameObject, pos);
        UITools.setActive(haveTrans, isMydata);
        UITools.setActive(noHaveTrans, !isMydata);
        UITools.setActive(itemTrans, false);
        UIGrid _UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "have/ScrollView/Grid", false);
        UIScrollView _UIScrollView = UITools.GetChildComponent<UIScrollView>(gameObject, "have/ScrollView", false);
        Transform _NullTrans = UITools.GetChildComponent<Transform>(gameObject, "have/null", false);
        if (!isMydata)
        {
            _UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "nohave/ScrollView/Grid", false);
            _UIScrollView = UITools.GetChildComponent<UIScrollView>(gameObject, "nohave/ScrollView", false);
            _NullTrans = UITools.GetChildComponent<Transform>(gameObject, "nohave/null", false);
        }
        // A missing grid, template or scroll view returns here, before the callback, so _Func does
        // not run in that case.
        if (_UIGrid == null || itemTrans == null || _UIScrollView == null)
        {
            return;
        }
        UITools.HideAllItems(_Items);
        int itemsCount = 0;
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    itemsCount++;
                    GameObject go = UITools.GetOneCached(_Items, _UIGrid.gameObject, itemTrans.gameObject);
                    UITools.setActive(go, true);
                    UIMapRankItem script = go.GetComponent<UIMapRankItem>();
                    if (script == null)
                    {
                        script = go.AddComponent<UIMapRankItem>();
                    }
                    if (script != null)
                    {
                        script.SetData(list[i]);
                    }
                    // The grid is repositioned after each added row, not once after the loop.
                    UITools.GridReposition(_UIGrid);
                }
            }
        }
        UITools.setActive(_NullTrans, itemsCount == 0);
        UITools.ScrollResetPosition(_UIScrollView);
		
        // Runs after every completed redraw, including one with no rows.
        if (_Func != null)
        {
            _Func();
        }
    }
    void UpdataItems()
    {
        // Both caches are cleared first because SetItems hides only the cache of the layout it
        // chooses.
        UITools.HideAllItems(_Items_have);
        UITools.HideAllItems(_Items_nohave);
        PlayerRankDatas rankDatas = PlayerRankManager.GetInstance().GetRanksByMapIdAndRankType(_mapId, (int)_RankType);
        List<PlayerRankData> list = new List<PlayerRankData>();
        if (rankDatas != null)
        {
            list = rankDatas.rankArr;
        }
        list = ClientTools.onSort(list);
        // With no data for this map and tab, the list stays empty and there is no own rank, so the
        // "nohave" layout is drawn.
        PlayerRankData myRank = null;
        if (rankDatas != null)
        {
            myRank = rankDatas.myRank;
        }
        SetItems(myRank, list);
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
        if (e.m_type == GameEventArgs.GameEventType.OnGetRankListSucc)
        {
            // Any rank-list success redraws the current map and tab; the handler does not check
            // which map the reply was for.
            UpdataItems();
        }
    }
}
