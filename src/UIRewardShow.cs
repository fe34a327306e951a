/*
 * Runs the claim panel for the timed free reward, which UIReward opens when its countdown ends.
 * The amount shown comes from config, while the amount granted comes from GameManager. The plain
 * button adds that reward to the coin count. The double button plays a rewarded ad and, on
 * success, adds twice the reward. Both paths signal OnGetRewardSucc and close the panel; the close
 * button alone grants nothing.
 */
using UnityEngine;

public class UIRewardShow : UIPanelBase
{
    #region 
    private UILabel _TitleLab;

    private UILabel _MoneyLab;
    private UITexture _moneyIcon;
    private UILabel _DoubleBtnLab;
    private UIEventListener _DoubleBtn;
    private UILabel _ShoujiBtnLab;
    private UIEventListener _ShouJiBtn; 
    private UIEventListener _ClosedBtn;

    #endregion

    private void Awake()
    {
        _TitleLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/bg/title");
        _MoneyLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/moneynum");
        _moneyIcon = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/moneyicon");
        _DoubleBtnLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_double/lab");
        _DoubleBtn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_double");
        _ShoujiBtnLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_time/lab");
        _ShouJiBtn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_time");
        _ClosedBtn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/bg/btn_closed");

        UITools.AddOnclick(_DoubleBtn, OnDoubleBtnClick);
        UITools.AddOnclick(_ShouJiBtn, OnBtnClick);
        UITools.AddOnclick(_ClosedBtn, OnClosedBtnClick);
    }
    /// <summary>
    /// Sets the static texts and blanks the amount label, which OnShow fills afterwards.
    /// </summary>
    private void Clear()
    {
        UITools.SetLabText(_TitleLab, StringManager.GetInstance().GetValue("txt_title_mianfeijiangli"));
        UITools.SetLabText(_DoubleBtnLab, StringManager.GetInstance().GetValue("txt_shuangbei"));
        UITools.SetLabText(_ShoujiBtnLab, StringManager.GetInstance().GetValue("txt_shouji"));
        UITools.ClearLab(_MoneyLab);
    }
    public override void OnShow(params object[] paramsList)
    {
        Clear();

        UITools.SetLabText(_MoneyLab, "+" + ConstValueDataManager.GetInstance().GetIntValueEx("reward_jinbi_count", 100));
        UITools.UpdataObjs(_moneyIcon);

    }
    public override void OnClose()
    {
        
    }
    private void OnBtnClick()
    {
        // New count is current plus reward; 500 coins with a reward of 100 gives 600.
        PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() + GameManager.GetInstance().GetRewardGoldCoinCount(), false);
        SendEventManager.GetInstance().OnGetRewardSucc();
        CloseWithAni();
    }
    private void OnDoubleBtnClick()
    {
        SDKManager.GetInstance().OnShowRewardAd_UIRewardShow_DoubleReward(onRewardSucc_SDK);
    }
    private void onRewardSucc_SDK()
    {
        // The ad watch is recorded first, then coins, then the event; the tip appears after the
        // panel starts closing.
        PlayerManager.GetInstance().SetWatchVideosTime(false, 1, true);
        // Example: a reward of 100 adds 200 here.
        PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() + (GameManager.GetInstance().GetRewardGoldCoinCount() * 2), false);
        SendEventManager.GetInstance().OnGetRewardSucc();
        CloseWithAni();
        ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_lingqushuangbeijinglichegngong", "领取双倍奖励成功"));
    }
    private void OnClosedBtnClick()
    {
        CloseWithAni();
    }
}
