/*
 * Language and country picker. OnShow reads the bool parameter and records the player's current
 * id. SetItems then fills pooled item objects and centres the list on the current entry. The
 * centring callback maps the centred object back to its entry through _ItemDatas. Confirm compares
 * that entry with the recorded id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picker for the language (param true) or the country (param false). The centred entry is the
/// choice; confirm saves it, cancel changes nothing.
/// </summary>
public class UISetSelect : UIPanelBase
{
    private UISetSelectView _View;
    private List<GameObject> _Items = new List<GameObject>();
    /// <summary>
    /// The dictionary is keyed by pooled item object, so a reused object gets its new entry written
    /// on each SetItems call.
    /// </summary>
    private Dictionary<GameObject, CountryData> _ItemDatas = new Dictionary<GameObject, CountryData>();
    private bool _IsYuYan;
    private int _CurId;
    private CountryData _SelectData;

    private void Awake()
    {
        _View = gameObject.AddComponent<UISetSelectView>();
        UITools.setActive(_View.Grid_item_UIWidget, false);
        _View.ScrollView_Grid_UICenterOnChild.onCenter += OnCenterCallback;

        UITools.AddOnclick(_View.Anchor_btn_quxiao_UIEventListener, CloseWithAni);
        UITools.AddOnclick(_View.Anchor_btn_queding_UIEventListener, OnQueDingBtnClick);
    }

    public override void OnShow(params object[] paramsList)
    {
        // A missing or empty parameter list opens the country list.
        _IsYuYan = paramsList != null && paramsList.Length > 0 && (bool)paramsList[0];
        _CurId = _IsYuYan ? PlayerManager.GetInstance().GetPlayerLanguageId() : PlayerManager.GetInstance().GetPlayerCountryId();
        UITools.SetLabText(_View.btn_quxiao_Label_UILabel, StringManager.GetInstance().GetValueEx("txt_quxiao", "取消"));
        UITools.SetLabText(_View.btn_queding_Label_UILabel, StringManager.GetInstance().GetValueEx("txt_que__ding", "确  定"));
        SetItems();
    }

    /// <summary>
    /// One entry per language or country, centred on the player's current one.
    /// </summary>
    private void SetItems()
    {
        // The selection is cleared so that a choice from an earlier show can't be saved before the
        // centring callback reports the new one.
        _SelectData = null;
        UITools.SetCachedItemHide(_Items);
        List<CountryData> list = _IsYuYan ? PlayerManager.GetInstance().GetLanguagesDatas() : PlayerManager.GetInstance().GetCountryDatas();
        Transform target = null;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = UITools.GetOneCached(_Items, _View.ScrollView_Grid_UIGrid.gameObject, _View.Grid_item_UIWidget.gameObject);
            _ItemDatas[go] = list[i];
            UITools.SetLabText(UITools.GetChildComponent<UILabel>(go, "lab", false), list[i].GetNameByYuyanOrGuoJia(_IsYuYan));
            // The first entry is the fallback, and a later entry with the current id overrides it.
            // For ids 3, 5, 7 and current id 5, the list centres on the second entry; with no
            // match, it centres on the first.
            if (target == null || list[i].id == _CurId)
            {
                target = go.transform;
            }
        }
        UITools.GridReposition(_View.ScrollView_Grid_UIGrid);
        // With an empty list nothing is centred and _SelectData stays null, so confirm only closes
        // the panel.
        if (target != null)
        {
            _View.ScrollView_Grid_UICenterOnChild.CenterOn(target);
        }
    }

    private void OnCenterCallback(GameObject centeredObject)
    {
        // A centred object that isn't a known item leaves the previous selection unchanged.
        if (centeredObject != null && _ItemDatas.ContainsKey(centeredObject))
        {
            _SelectData = _ItemDatas[centeredObject];
        }
    }

    /// <summary>
    /// Saves a changed choice and raises SetYuYanSucc, on which the open screens relabel.
    /// </summary>
    private void OnQueDingBtnClick()
    {
        // With no selection, or with the current id selected again, nothing is saved and no event
        // is raised.
        if (_SelectData != null && _SelectData.id != _CurId)
        {
            if (_IsYuYan)
            {
                PlayerManager.GetInstance().SetLanguageId(_SelectData.id, true);
            }
            else
            {
                PlayerManager.GetInstance().SetCountryId(_SelectData.id, true);
            }
            // This is raised for a country change as well as a language change.
            SendEventManager.GetInstance().OnUpdataLanguage();
        }
        CloseWithAni();
    }
}
