/*
 * A purchase result reaches this panel as a game event. OnShow subscribes to SendEventManager's
 * change handler and OnClose unsubscribes, so only a shown panel reacts. The handler ignores
 * everything except a pay-success event whose key equals the key used for the purchase. The price
 * label is a config integer with ".00" appended.
 */
using UnityEngine;

/// <summary>
/// Remove-ads offer panel. The buy button opens the store purchase; a paid reply turns ads off,
/// saves, closes the panel and runs the callback given on show.
/// </summary>
public class UIRemoveGuangGao : UIPanelBase
{
    private UIRemoveGuangGaoView _View;
    private System.Action _Func;

    private void Awake()
    {
        _View = gameObject.AddComponent<UIRemoveGuangGaoView>();

        UITools.AddOnclick(_View.Anchor_btn_UIButton, OnBuyBtn);
        UITools.AddOnclick(_View.bg_btn_closed_UIEventListener, OnClosedBtn);
    }

    public override void OnShow(params object[] paramsList)
    {
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
        // The first parameter is cast to System.Action; with no parameters the callback is null,
        // and a value of another type makes the cast throw.
        _Func = paramsList != null && paramsList.Length > 0 ? (System.Action)paramsList[0] : null;
        SetData();
    }

    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }
    /// <summary>
    /// Sets the static texts and blanks only the price label, which SetData fills right after.
    /// </summary>
    private void Clear()
    {

        UITools.SetLabText(_View.bg_title_UILabel, StringManager.GetInstance().GetValue("txt_title_yichuguanggao"));
        UITools.SetLabText(_View.Anchor_desc_UILabel, StringManager.GetInstance().GetValue("txt_yichuguanggao_desc"));
        UITools.SetLabText(_View.btn_lab_UILabel, StringManager.GetInstance().GetValue("txt_zhixianxianzai"));
        UITools.SetLabText(_View.Anchor_lab_1_UILabel, StringManager.GetInstance().GetValueEx("txt_gengduodehuaxing", "更多的滑行"));
        UITools.SetLabText(_View.Anchor_lab_2_UILabel, StringManager.GetInstance().GetValueEx("txt_gengshaodeguanggao", "更少的广告"));
        UITools.ClearLab(_View.btn_num_UILabel);

    }
    private void SetData()
    {
        Clear();
        // Example: the default 18 shows as "18.00".
        UITools.SetLabText(_View.btn_num_UILabel, string.Format("{0}.00", ConstValueDataManager.GetInstance().GetIntValueEx("guanggaoprice", 18)));
    }
    private void OnBuyBtn()
    {
        // The GooglePay component is looked up on the main camera on each click.
        Camera.main.GetComponent<GooglePay>().BuyGoods(GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey((int)CommonEnum.XiaoMiType.NoAd));
    }
    private void OnClosedBtn()
    {
        CloseWithAni();
    }

    private void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // this == null uses Unity's destroyed-object comparison, so a handler still subscribed
        // after destruction returns early.
        if (this == null || gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        if (e == null || e.m_type != GameEventArgs.GameEventType.OnUpdateGooglePaySucc || e._GooglePayReceiveMessageData == null)
        {
            return;
        }
        if (e._GooglePayReceiveMessageData.key == GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey((int)CommonEnum.XiaoMiType.NoAd))
        {
            // Ads are switched off and saved before the panel closes and the callback runs.
            PlayerManager.GetInstance().GetPlayerData().isShowAd = false;
            PlayerManager.GetInstance().writeArchive();
            CloseWithAni();
            if (_Func != null)
            {
                _Func();
            }
        }
    }
}
