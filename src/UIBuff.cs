/*
 * Lists every buff from BuffManager in a recycling scroll view and keeps the entries current.
 * OnShow sets the title, subscribes to the shared game event and gives the buff infos to
 * LoopScrollView, which calls OnItemInit to bind a UIBuffItem to each widget and size it. An
 * OnUpdateBuffType event refreshes only the entry of that type. The mask and the close button
 * close the panel with its animation, and OnClose unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面
/// </summary>
public class UIBuff : UIPanelBase
{
    private List<Transform> _Items = new List<Transform>();
    private LoopScrollView _LoopScrollView;
    private UIScrollView _UIScrollView;
    private UIGrid _UIGrid;
    private Transform _Item;

    void Awake()
    {
        _LoopScrollView = UITools.GetChildComponent<LoopScrollView>(gameObject, "Anchor/ScrollView", false);
        // OnItemInit is registered before any data is given, so it is in place when SetData calls
        // Init.
        _LoopScrollView.InitCallback(OnItemInit, false);
        _UIScrollView = UITools.GetChildComponent<UIScrollView>(gameObject, "Anchor/ScrollView", false);
        _UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/ScrollView/Grid", false);
        _Item = UITools.GetChildComponent<Transform>(gameObject, "Anchor/ScrollView/Grid/item", false);
        UITools.setActive(_Item, false);

        UITools.AddOnclick(UITools.GetChildComponent< UIEventListener>(gameObject, "mask", false), CloseWithAni);
        UITools.AddOnclick(UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/bg/btn_closed", false), CloseWithAni);
    }

    void SetLab()
    {
        UILabel title_lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/bg/title", false);
        UITools.SetLabText(title_lab, StringManager.GetInstance().GetValueEx("txt_peiyangshengji", "培养升级"));
    }

    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }

    public override void OnShow(params object[] paramsList)
    {
        SetLab();
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
        SetData();
    }

    void SetData()
    {
        List<BuffInfo> datas = BuffManager.GetInstance().GetInfos();
        // LoopScrollView takes untyped data, so each BuffInfo is copied into a List<object>, and
        // OnItemInit casts it back.
        List<object> listParams = new List<object>();
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                listParams.Add(datas[i]);
            }
        }

        // Init is skipped when there are no buffs; the scroll position is reset either way.
        if (listParams != null && listParams.Count > 0 && _LoopScrollView != null)
        {
            _LoopScrollView.Init(listParams, false);
        }
        UITools.ScrollResetPosition(_UIScrollView);
    }

    void OnItemInit(LoopItemObject item, object data)
    {
        UIBuffItem script = item.widget.GetComponent<UIBuffItem>();
        if (script == null)
        {
            script = item.widget.gameObject.AddComponent<UIBuffItem>();
        }
        script.SetData(data as BuffInfo);
        // The widget height comes from the item script, so the entry is laid out at that height.
        item.widget.height = script.height;
    }

    /// <summary>
    /// Searches only the items LoopScrollView currently holds and stops at the first one whose buff
    /// type matches, rebinding it to fresh info from BuffManager; an entry the view does not hold
    /// is left alone.
    /// </summary>
    void UpdateOneItem(int type)
    {
        if (_LoopScrollView == null)
        {
            return;
        }
        List<LoopItemObject> list = _LoopScrollView.itemsList;
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    UIBuffItem script = list[i].widget.GetComponent<UIBuffItem>();
                    if (script == null)
                    {
                        continue;
                    }
                    // The item's buff type number, -1 while it holds no buff.
                    int itemType = script.GetBuffType();
                    if(itemType == type)
                    {
                        script.SetData(BuffManager.GetInstance().GetInfoByType(itemType));
                        break;
                    }
                }
            }
        }
    }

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
        if (e.m_type == GameEventArgs.GameEventType.OnUpdateBuffType)
        {
            UpdateOneItem(e._Int);
        }
    }
}
