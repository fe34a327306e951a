/*
 * Shows one matching entry and decides whether it can be entered. SetData asks the data whether
 * its map check and its DuanWei check pass, keeping the description that each check returns. These
 * two flags drive the description label, the mask and, through IsOpen, which item the list centers
 * on. OnBtnClick reuses the same flags to choose a tip to show or to call
 * MatchingManager.OnEnterMatchingPlayer with the entry id.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMatchingItem : MonoBehaviour
{
    private MatchingData _data;
    private bool _IsMapOpen;
    private bool _IsDuanWeiOpen;
    private string _mapdesc = "";
    private string _duanweidesc = "";
    private UILabel _namelab;
    private UILabel _desclab;
    private UILabel _menpiaolab;

    List<GameObject> _Items = new List<GameObject>();

    private UIGrid _UIGrid;
    private Transform _Item;


    private Transform _mask;
    private void Awake()
    {
        UITools.AddOnclick(transform, OnBtnClick);

        _namelab = UITools.GetChildComponent<UILabel>(gameObject, "name");
        _desclab = UITools.GetChildComponent<UILabel>(gameObject, "desc");
        _menpiaolab = UITools.GetChildComponent<UILabel>(gameObject, "menpiao");

        _mask = UITools.GetChildComponent<Transform>(gameObject, "mask");

        _UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Grid");
        _Item = UITools.GetChildComponent<Transform>(gameObject, "Grid/starItem");
        // The star child is only a template for the star copies, so it stays hidden.
        UITools.setActive(_Item, false);
    }

    /// <summary>
    /// ------------------------------------------------------------
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(MatchingData data)
    {
        if(data == null)
        {
            // A null entry returns before anything is stored, so the item keeps its previous data,
            // flags and labels.
            return;
        }
        _data = data;

        _IsMapOpen = _data.IsMapSucc(out _mapdesc);
        _IsDuanWeiOpen = data.IsDuanWeiSucc(out _duanweidesc);
        // The label shows the map description when the map check fails, and otherwise the DuanWei
        // description, whether or not that check passed.
        if (!_IsMapOpen)
        {
            UITools.SetLabText(_desclab, string.Format("{0}", _mapdesc));
        }
        else if (!_IsDuanWeiOpen)
        {
            UITools.SetLabText(_desclab, string.Format("{0}", _duanweidesc));
        }
        else
        {
            UITools.SetLabText(_desclab, string.Format("{0}", _duanweidesc));
        }
        UITools.SetLabText(_namelab, data.GetName());
        UITools.SetLabText(_menpiaolab, string.Format("{0}：{1}", StringManager.GetInstance().GetValueEx("txt_menpiao", "门票"), data.GetTicket()));
        UITools.SetUITexture(gameObject.GetComponent<UITexture>(), data.GetRes());

        bool isOpen = _IsMapOpen && _IsDuanWeiOpen;
        // The mask covers the item unless both checks pass, matching IsOpen.
        UITools.setActive(_mask, !isOpen);
        // Stars from an earlier SetData are hidden before the loop shows exactly star of them; a
        // star of 3 shows three, and zero or a negative value shows none.
        UITools.HideAllItems(_Items);

        int star = _data.GetStar();
        if (_UIGrid != null && _Item != null)
        {
            for (int i = 1; i <= star; i++)
            {
                UITools.setActive(UITools.GetOneCached(_Items, _UIGrid.gameObject, _Item.gameObject), true);
            }
        }
    }
    /// <summary>
    /// ------------------------------------------------------------
    /// 获取数据
    /// </summary>
    /// <returns></returns>
    public MatchingData GetData()
    {
        return _data;
    }

    /// <summary>
    /// ------------------------------------------------------------  
    /// 功能：按钮
    /// ------------------------------------------------------------
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        if (_data == null)
        {
            return;
        }
        var car = CarManager.GetInstance().GetCardInfoByID(BattleManager.GetInstance()._CurCarId);
        // The owned-car check comes before the map and DuanWei checks, so without an owned car
        // selected the player always sees the car tip first.
        if(car == null || !car._have)
        {
             //您需要先选择一辆已拥有的赛车
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_ninxuyaoxuanzeyigeyiyongyoudesaiche", "您需要先选择一辆已拥有的赛车"));
            return;
        }
        if (!_IsMapOpen)
        {
            ClientTools.ShowTips(_mapdesc);
            return;
        }
        if (!_IsDuanWeiOpen)
        {
            ClientTools.ShowTips(_duanweidesc);
            return;
        }
        // Reached only with an owned car and both checks passing.
        MatchingManager.GetInstance().OnEnterMatchingPlayer(_data.id);
    }

    public bool IsOpen()
    {
        if(_IsMapOpen && _IsDuanWeiOpen)
        {
            return true;
        }
        return false;
    }

}
