/*
 * Lists every map as a grid item, picks the item to scroll to, and opens the map detail panel when
 * an item is clicked. OnShow reads an optional map id, subscribes to game change events, and
 * rebuilds the items through SetItems. If that id names a known map, OnShow then opens its detail
 * at once. OnClose unsubscribes. The highest playable map id is computed from the player's max map
 * id and handed to each item. It is recomputed when a map is opened by watching a video, and only
 * that map's item is redrawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMap : UIPanelBase
{
    private UIMapView _View = null;
    UILabel _starLab;
    UIScrollView _UIScrollView;
    UIGrid _UIGrid;
    UIEventListener _Item;
    List<GameObject> _Items = new List<GameObject>();
    List<MapInfo> _List = new List<MapInfo>();

    /// <summary>
    /// Map id MapManager returns for the player's max map id. UIMapItem draws the item with this id
    /// as playable even when it is not open.
    /// </summary>
    int _canMaxPlayId = 0;
    /// <summary>
    /// Map id passed to OnShow when MapManager knows it, else 0. When set, it decides both the
    /// scroll target and the detail panel opened on show.
    /// </summary>
    int _firstShowMapId = 0;
    void Awake()
    {
        _View = gameObject.AddComponent<UIMapView>();

        _starLab = _View.star_num_UILabel;
        _UIScrollView = _View.Anchor_ScrollView_UIScrollView;
        _UIGrid = _View.ScrollView_Grid_UIGrid;
        _Item = _View.Grid_item_UIEventListener;
        UITools.setActive(_Item, false);

        UITools.AddOnclick(_View.Anchor_btn_closed_UIEventListener, CloseWithAni);
    }
    void Clear()
    {

    }
    public override void OnShow(params object[] paramsList)
    {
        _firstShowMapId = 0;
        if (paramsList != null && paramsList.Length > 0)
        {
            // The first parameter is unboxed straight to int, so any other type there throws.
            int showId = (int)paramsList[0];
            if (MapManager.GetInstance().GetMapDataByID(showId) != null)
            {
                _firstShowMapId = showId;
            }
        }
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
        Clear();
        _List = MapManager.GetInstance().GetMapInfos();
        _canMaxPlayId = MapManager.GetInstance().GetCanPlayMapMaxIdByMaxOpenId(PlayerManager.GetInstance().GetMaxMapId());
        SetItems();
        if (_firstShowMapId > 0)
        {
            ClickItem(_firstShowMapId);
        }
    }
    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }
    void SetItems()
    {
        UITools.SetLabText(_starLab, MapManager.GetInstance().GetAllStar());
        UITools.SetCachedItemHide(_Items);
        // Index in _List of the item to scroll to: the requested map if one was given, otherwise
        // the highest playable map. It stays -1 when nothing matches.
        int curIndex = -1;
        int itemsCount = 0;
        if (_UIGrid != null && _Item != null)
        {
            for (int i = 0; i < _List.Count; i++)
            {
                if (_List[i] != null)
                {
                    GameObject go = UITools.GetOneCached(_Items, _UIGrid.gameObject, _Item.gameObject);
                    UIMapItem script = go.GetComponent<UIMapItem>();
                    if (script == null)
                    {
                        script = go.AddComponent<UIMapItem>();
                    }
                    if (script != null)
                    {
                        if (_firstShowMapId > 0)
                        {
                            if (_firstShowMapId == _List[i].id)
                            {
                                curIndex = i;
                            }
                        }
                        else if (_canMaxPlayId == _List[i].id)
                        {
                            curIndex = i;
                        }
                        script.SetData(_List[i], _canMaxPlayId, ClickItem);
                    }
                    itemsCount++;
                }
            }
        }
        UITools.GridReposition(_UIGrid);
        UITools.ScrollResetPosition(_UIScrollView);
        // Scrolling happens only from index 12 on. Example with 40 items: index 20 centers on item
        // 20. Index 35 is in the last 12 (35 >= 28), so it centers on item 30 (40 - 10) instead.
        if (curIndex >= 12)
        {
            if (curIndex >= itemsCount - 12)
            {
                UITools.CenterOn(_Items[itemsCount - 10].transform, _UIScrollView, 0, 0);
            }
            else
            {
                UITools.CenterOn(_Items[curIndex].transform, _UIScrollView, 0, 0);
            }
        }
        else
        {
            UITools.ScrollResetPosition(_UIScrollView);
        }
    }
    void ClickItem(int id)
    {
        // The detail panel gets the MapInfo and the battle manager's current car id, in that
        // order. UIMapInfo.OnShow reads them as parameters 0 and 1.
        GameUIManager.GetInstance().ShowPanel("UIMapInfo", MapManager.GetInstance().GetMapInfoById(id), BattleManager.GetInstance()._CurCarId);
    }

    void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // this == null uses Unity's overloaded comparison, which is true once the component is
        // destroyed, so late events on a destroyed or hidden panel are ignored.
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
            // Recomputed before redrawing so the updated item sees the new playable limit.
            _canMaxPlayId = MapManager.GetInstance().GetCanPlayMapMaxIdByMaxOpenId(PlayerManager.GetInstance().GetMaxMapId());
            if (_Items != null && _Items.Count > 0)
            {
                for (int i = 0; i < _Items.Count; i++)
                {
                    if (_List[i] != null)
                    {
                        UIMapItem mapItem = _Items[i].GetComponent<UIMapItem>();
                        // Only the item whose map id equals the event's _Int is redrawn, and the
                        // loop stops at the first match.
                        if (mapItem != null && mapItem.GetMapId() == e._Int)
                        {
                            mapItem.SetData(MapManager.GetInstance().GetMapInfoById(e._Int), _canMaxPlayId, ClickItem);
                            break;
                        }
                    }
                }
            }
        }
    }
}
