/*
 * Provides one day's tile for the reward grid, plus the plain record it displays. Awake finds the
 * tile's parts by child path and makes the whole tile clickable. SetData stores the click
 * callback, then UpdataData shows the day sprite, the part for the reward type, and the styling
 * for the claim state. Clicks that arrive before any data has been set are ignored.
 */
using NTFrame;
using UnityEngine;

public class UIQianDaoItem : MonoBehaviour
{
    #region 
    private Transform _moneyTrans;
    private Transform _carTrans;
    private Transform _itemTrans;

    private UISprite _money_icon;
    private UILabel _money_num;

    private UISprite _item_icon;
    private UILabel _item_num;

    private UITexture _car_tex;
    private UISprite _lab;
    private UISprite _bg;
    private Transform _yesGetTrans;

    private QianDaoData _Data;

    private CommonDelegate.VoidDelegate _Func;

    private bool _IsCanPlay = false;
    #endregion

    private void Awake()
    {
        _moneyTrans = UITools.GetChildComponent<Transform>(gameObject, "money");
        _carTrans = UITools.GetChildComponent<Transform>(gameObject, "car");
        _itemTrans = UITools.GetChildComponent<Transform>(gameObject, "item");
        _item_num = UITools.GetChildComponent<UILabel>(gameObject, "item/num");
        _item_icon = UITools.GetChildComponent<UISprite>(gameObject, "item/icon");
        _money_num = UITools.GetChildComponent<UILabel>(gameObject, "money/num");
        _money_icon = UITools.GetChildComponent<UISprite>(gameObject, "money/icon");
        
        _car_tex = UITools.GetChildComponent<UITexture>(gameObject, "car/tex");
        _lab = UITools.GetChildComponent<UISprite>(gameObject, "lab");
        _bg = gameObject.GetComponent<UISprite>();
        _yesGetTrans = UITools.GetChildComponent<Transform>(gameObject, "yesget");


        // The tile's own transform is the click target, so a hit anywhere on it calls OnBtnClick.
        UITools.AddOnclick(transform, OnBtnClick);
    }

    public void UpdataData(QianDaoData data)
    {
        if (data == null)
        {
            return;
        }
        // A reference is kept, so state changes the panel makes on the same object appear at the
        // next UpdataData call.
        _Data = data;

        // The day label is a sprite picked by name; day 3 selects "qiandao_tianshu_3".
        UITools.setSpriteName(_lab, string.Format("qiandao_tianshu_{0}", _Data.day));
        // Exactly one reward part is shown for types 1, 2 and 3; any other type hides all three.
        UITools.setActive(_moneyTrans, _Data.type == 1);
        UITools.setActive(_carTrans, _Data.type == 2);
        UITools.setActive(_itemTrans, _Data.type == 3);
        if (_Data.type == 3)
        {
            UITools.SetLabText(_item_num, ClientTools.GetCountStrByK(_Data.num));
            UITools.setSpriteName(_item_icon, "icon_fuhuo");
        }
        else if (_Data.type == 2)
        {
            // For type 2, num goes to RenderManager for this texture instead of being shown as a
            // count.
            RenderManager.GetInstance().SetRenderTex(_car_tex, _Data.num, 500);
        }
        else if (_Data.type == 1)
        {
            UITools.SetLabText(_money_num, ClientTools.GetCountStrByK(_Data.num));
            UITools.setSpriteName(_money_icon, "money");
        }

        // Not-yet days draw at 40% opacity and the other states at full opacity; only claimed days
        // show the yesget mark.
        Color color = new Color(1f, 1f, 1f, 1f);
        if (_Data.state == CommonEnum.RewardType.NotGet)
        {
            color = new Color(1f, 1f, 1f, 0.4f);
        }
        
        UITools.SetColor(_bg, color);
        
        UITools.setActive(_yesGetTrans, _Data.state == CommonEnum.RewardType.YesGet);
    }
    public void SetData(QianDaoData data, CommonDelegate.VoidDelegate func)
    {
        _Func = func;
        UpdataData(data);
    }

    private void OnBtnClick(GameObject go)
    {
        if (_Data == null)
        {
            return;
        }
        if (_Func != null)
        {
            _Func();
        }
    }
    public QianDaoData GetQianDaoData()
    {
        return _Data;
    }
    public int GetDay()
    {
        if (_Data != null)
        {
            return _Data.day;
        }
        // -1 means no data has been set; real days start at 1, so -1 never matches one.
        return -1;
    }

}

/// <summary>
/// Filled by the panel. type selects the reward (1 coins, 2 handled by CarManager, 3 FuHuo items),
/// num is its amount, day is the 1-based slot, and state is the claim state.
/// </summary>
public class QianDaoData
{
    public int type;
    public int num;
    public int day;
    public CommonEnum.RewardType state;
}
