using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gold shop: one entry per ShopData. An entry with a store product key is bought through Google
/// Play; the entry without one is free after a rewarded ad.
/// </summary>
public class UIShop : UIPanelBase
{
    private UILabel _TitleLab;
    private UIEventListener _ClosedBtn;
    private UIGrid _UIGrid;
    private Transform _Item;
    private List<GameObject> _Items = new List<GameObject>();
    private Dictionary<GameObject, ShopData> _ItemDatas = new Dictionary<GameObject, ShopData>();
    private ShopData _FreeData;

    private void Awake()
    {
        _TitleLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/bg/title");
        _ClosedBtn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/bg/btn_closed");
        _UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/ScrollView/Grid");
        _Item = UITools.GetChildComponent<Transform>(gameObject, "Anchor/ScrollView/Grid/item");
        UITools.setActive(_Item, false);

        UITools.AddOnclick(_ClosedBtn, CloseWithAni);
    }

    public override void OnShow(params object[] paramsList)
    {
        // Paired with the removal in OnClose.
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
        UITools.SetLabText(_TitleLab, StringManager.GetInstance().GetValueEx("txt_shangcheng", "商城"));
        SetItems();
    }

    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }

    private void SetItems()
    {
        UITools.SetCachedItemHide(_Items);
        List<ShopData> list = ShopManager.GetInstance().GetDatas();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = UITools.GetOneCached(_Items, _UIGrid.gameObject, _Item.gameObject);
            // Pooled entries keep their listener, so it is added only when the entry is new.
            if (!_ItemDatas.ContainsKey(go))
            {
                UITools.AddOnclick(go.transform, OnItemClick);
            }
            _ItemDatas[go] = list[i];
            bool isFree = IsFree(list[i]);
            UITools.SetLabText(UITools.GetChildComponent<UILabel>(go, "num", false), "+" + ClientTools.GetCountStrByK(list[i].num));
            UITools.SetLabText(UITools.GetChildComponent<UILabel>(go, "btn/lab", false), isFree ? StringManager.GetInstance().GetValueEx("txt_mianfei", "免费") : list[i].price);
            UITools.setActive(UITools.GetChildComponent<Transform>(go, "btn/tv", false), isFree);
        }
        UITools.GridReposition(_UIGrid);
    }

    private bool IsFree(ShopData data)
    {
        return string.IsNullOrEmpty(GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey(data));
    }

    private void OnItemClick(GameObject go)
    {
        ShopData data;
        if (!_ItemDatas.TryGetValue(go, out data))
        {
            return;
        }
        if (IsFree(data))
        {
            _FreeData = data;
            SDKManager.GetInstance().OnShowRewardAd_UIShop_FreeCollection(OnFreeAdSucc);
            return;
        }
        // The gold is added when the billing result for this key arrives.
        Camera.main.GetComponent<GooglePay>().BuyGoods(GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey(data));
    }

    private void OnFreeAdSucc()
    {
        PlayerManager.GetInstance().SetWatchVideosTime(false, 1, true);
        AddGoods(_FreeData);
    }

    /// <summary>
    /// Adds the entry's gold and counts the purchase in the archive.
    /// </summary>
    private void AddGoods(ShopData data)
    {
        if (data == null)
        {
            return;
        }
        PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() + data.num, false);
        PlayerManager.GetInstance().SetShops(data.id, 1);
        ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_goumaichenggong", "购买成功！"));
    }

    private void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // Unity's overloaded == also catches a destroyed panel; hidden panels ignore events.
        if (this == null || gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        if (e == null || e.m_type != GameEventArgs.GameEventType.OnUpdateGooglePaySucc || e._GooglePayReceiveMessageData == null)
        {
            return;
        }
        List<ShopData> list = ShopManager.GetInstance().GetDatas();
        for (int i = 0; i < list.Count; i++)
        {
            if (!IsFree(list[i]) && GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey(list[i]) == e._GooglePayReceiveMessageData.key)
            {
                AddGoods(list[i]);
                return;
            }
        }
    }
}
