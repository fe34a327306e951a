/*
 * Lists the matching maps as a horizontally centered scroll of items. OnShow pulls the data list
 * from MatchingManager, and SetData fills one UIMatchingItem for each non-null entry and then
 * centers the grid on a chosen item. UICenterOnChild then reports the centered child to
 * OnCenterCallback, which shows that item at full alpha and dims the rest. The close button runs
 * CloseWithAni.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 匹配地图界面
/// </summary>
public class UIMatching : UIPanelBase
{
    private UIMatchingView _View;
    private UIScrollView _UIScrollView;
    private UIGrid _UIGrid;
    private UIEventListener _ItemTrans;

    List<GameObject> _Items = new List<GameObject>();

    List<MatchingData> _List = new List<MatchingData>();
    private UICenterOnChild _UICenterOnChild;

    private void Awake()
    {
        _View = gameObject.AddComponent<UIMatchingView>();
        UITools.AddOnclick(_View.Anchor_btn_closed_UIEventListener, OnClosedBtnClick);

        _UIScrollView = _View.Anchor_ScrollView_UIScrollView;

        _UIGrid = _View.ScrollView_Grid_UIGrid;

        _ItemTrans = _View.Grid_item_UIEventListener;

        // The grid item is only the template that item copies are made from, so it stays hidden.
        UITools.setActive(_ItemTrans, false);

        _UICenterOnChild = UITools.GetChildComponent<UICenterOnChild>(gameObject, "Anchor/ScrollView/Grid");
        // The highlight is recomputed each time the grid settles on a child, whether that comes
        // from dragging or from CenterOn in SetData.
        _UICenterOnChild.onCenter += OnCenterCallback;
    }

    private void OnCenterCallback(GameObject centeredObject)
    {
        if(_Items == null)
        {
            _Items = new List<GameObject>();
        }
        for (int i = 0; i < _Items.Count; i++)
        {
            if (_Items[i] == null)
                continue;
            var tex = _Items[i].GetComponent<UITexture>();
            if (tex == null)
                continue;
            // 127/255 is about half alpha, used for every item except the centered one; items
            // without a UITexture are left as they are.
            var color = new Color(1,1,1,127.0f/ 255.0f);
            if (_Items[i] == centeredObject)
            {
                color = new Color(1,1,1,1);
            }
            tex.color = color;
        }
    }

    // 界面显示，OnShow() 会自动触发
    public override void OnShow(params object[] paramsList)
    {
        _List = MatchingManager.GetInstance().GetDatas();
        SetData();
    }

    // 界面关闭, OnClose()会自动触发
    public override void OnClose()
    {
    }

    /// <summary>
    /// ------------------------------------------------------------
    /// 设置数据
    /// </summary>

    private void SetData()
    {
        // Items from an earlier show are hidden first, so those beyond the length of the new list
        // stay hidden.
        UITools.HideAllItems(_Items);

        Transform targetTrans = null;
        if (_List != null && _List.Count > 0)
        {
            if (_UIGrid != null && _ItemTrans != null)
            {
                for (int i = 0; i < _List.Count; i++)
                {
                    if (_List[i] != null)
                    {
                        GameObject itemObj = UITools.GetOneCached(_Items, _UIGrid.gameObject, _ItemTrans.gameObject);
                        UITools.setActive(itemObj, true);
                        UIMatchingItem item = itemObj.GetComponent<UIMatchingItem>();
                        if (item == null)
                        {
                            item = itemObj.AddComponent<UIMatchingItem>();
                        }
                        if (item != null)
                        {
                            item.SetData(_List[i]);
                        }

                        // The target starts as the first item and is replaced by each later item
                        // whose IsOpen is true, so the last open item wins. With entries open,
                        // open, locked the grid centers on the second; if no later entry is open,
                        // it centers on the first.
                        if(i == 0)
                        {
                            targetTrans = itemObj.transform;
                        }
                        else
                        {
                            if (item.IsOpen())
                            {
                                targetTrans = itemObj.transform;
                            }
                        }
                    }
                }
            }
        }

        // The grid is repositioned before CenterOn, so the items are laid out in their final
        // places before one is centered.
        UITools.GridReposition(_UIGrid);

        _UICenterOnChild.CenterOn(targetTrans);

    }

    /// <summary>
    /// ------------------------------------------------------------  
    /// 功能：关闭按鈕，点击则隐藏当前界面
    /// ------------------------------------------------------------
    /// </summary>
    private void OnClosedBtnClick()
    {
        CloseWithAni();
    }

}
