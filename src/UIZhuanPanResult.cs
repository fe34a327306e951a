/*
 * Shows the reward won on a turntable. Awake caches the reward slots and spawns a hidden win
 * effect. OnShow takes the reward data and a close callback, hides every slot and shows the
 * effect; half a second later it reveals only the slot that matches the reward type. A click on
 * the mask runs the callback and closes the panel with its animation, and missing parameters or
 * null data close it at once.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIZhuanPanResult : UIPanelBase
{
    Transform _effectParentTrans;
    GameObject _WinLabEffectObj;
    TurntableRewardData _data;
    Action _closedFunc;
    Transform _moneyTrans;
    Transform _itemTrans;
    Transform _carTrans;
    UILabel _item_num;
    UISprite _item_icon;
    UILabel _money_num;
    UISprite _money_icon;
    UITexture _car_tex;
    /// <summary>
    /// 初始化获取子控件
    /// </summary>
    void Awake()
    {
        _effectParentTrans = UITools.GetChildComponent<Transform>(gameObject, "Anchor/effect", false);
        // The effect prefab is instantiated once per panel and placed under Anchor/effect with
        // zero position, zero rotation and unit scale; if loading fails, the field stays null.
        _WinLabEffectObj = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_ui_zhuanpan_a"))) as GameObject;
        if (_WinLabEffectObj != null)
        {
            _WinLabEffectObj.transform.SetParent(_effectParentTrans.transform);
            UITools.setActive(_WinLabEffectObj, false);
            UITools.SetTransformPosition(_WinLabEffectObj, Vector3.zero);
            UITools.SetTransformRotation(_WinLabEffectObj, Vector3.zero);
            UITools.SetTransformScale(_WinLabEffectObj, Vector3.one);
            _WinLabEffectObj.name = "effect_ui_zhuanpan_a";
            UITools.setActive(_WinLabEffectObj, false);
        }
        _moneyTrans = UITools.GetChildComponent<Transform>(gameObject, "Anchor/reward/money", false);
        _carTrans = UITools.GetChildComponent<Transform>(gameObject, "Anchor/reward/car", false);
        _itemTrans = UITools.GetChildComponent<Transform>(gameObject, "Anchor/reward/item", false);
        _item_num = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/reward/item/num", false);
        _item_icon = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/reward/item/icon", false);
        _money_num = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/reward/money/num", false);
        _money_icon = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/reward/money/icon", false);
        _car_tex = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/reward/car/tex", false);
        // The mask child's click is wired to onClosed, the panel's dismiss path.
        UITools.AddOnclick(UITools.GetChildComponent<UIEventListener>(gameObject, "mask", false), onClosed);
    }

    public override void OnClose()
    {
    }
    void onClosed()
    {
        // The callback runs before the close animation starts; when OnShow returns early on short
        // parameters, it is whatever an earlier OnShow stored, or null.
        if (_closedFunc != null)
        {
            _closedFunc();
        }
        CloseWithAni();
    }
    public override void OnShow(params object[] paramsList)
    {
        UITools.setActive(_moneyTrans.gameObject, false);
        UITools.setActive(_carTrans.gameObject, false);
        UITools.setActive(_itemTrans.gameObject, false);
        UITools.setActive(_WinLabEffectObj, false);
        // paramsList[0] must be a TurntableRewardData and paramsList[1] an Action; extra entries
        // are ignored.
        if (paramsList == null || paramsList.Length < 2)
        {
            onClosed();
            return;
        }
        _data = (TurntableRewardData)paramsList[0];
        _closedFunc = (Action)paramsList[1];
        if (_data == null)
        {
            onClosed();
            return;
        }
        UITools.setActive(_WinLabEffectObj, true);
        Shaderutility.ChangeQueue(_effectParentTrans.gameObject, 3025);
        StartCoroutine("ShowData");
    }
    IEnumerator ShowData()
    {
        // The reward slots stay hidden for 0.5 seconds while the win effect is already visible.
        yield return new WaitForSeconds(0.5f);
        StopCoroutine("ShowData");
        SetData();
    }
    void SetData()
    {
        if(_data==null)
        {
            UITools.setActive(_moneyTrans.gameObject, false);
            UITools.setActive(_carTrans.gameObject, false);
            UITools.setActive(_itemTrans.gameObject, false);
            return;
        }
        // type 1 selects money, 2 the car and 3 the item; any other value leaves all three hidden.
        UITools.setActive(_moneyTrans, _data.type == 1);
        UITools.setActive(_carTrans, _data.type == 2);
        UITools.setActive(_itemTrans, _data.type == 3);
        if (_data.type==3)
        {
            UITools.SetLabText(_item_num, ClientTools.GetCountStrByK(_data.num));
            UITools.setSpriteName(_item_icon, "icon_fuhuo", true);
        }
        else if (_data.type == 2)
        {
            // For a car, num is passed to RenderManager to fill the texture instead of being shown
            // as a count.
            RenderManager.GetInstance().SetRenderTex(_car_tex, _data.num, 500);
        }
        else if(_data.type==1)
        {
            UITools.SetLabText(_money_num, ClientTools.GetCountStrByK(_data.num));
            UITools.setSpriteName(_money_icon, "money", true);
        }
    }
}
