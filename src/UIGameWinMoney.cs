/*
 * Shows a win popup that offers a doubled reward. OnShow loads the BattleData and its map info and
 * data, and SetData fills the gold amount, the title and the button texts. Accepting plays a
 * rewarded ad; its success callback adds the battle gold, saves locally and then follows the
 * decline path, which closes this panel and opens UIGameWin.
 */
using UnityEngine;

public class UIGameWinMoney : UIPanelBase
{
    private MapData _MapData;
    private MapInfo _MapInfo;
    private BattleData _BattleData;


   private UILabel _TitleLab;
    private UILabel _DescLab;
    private UILabel _noLab;
    private UILabel _rewardLab;

    private UILabel _MoneyLab;
    private UISprite _MoneyIcon;

    private UIEventListener btn_Reward;
    private UIEventListener _btn_no;


    void Awake()
    {
        _TitleLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/title");
        _DescLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/desc");
        _MoneyLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/money");
        _MoneyIcon = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/money/icon1");

        _noLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_no/lab");
        _rewardLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_reward/desc");

        _btn_no = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_no");
        btn_Reward = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_reward");

        UITools.AddOnclick(btn_Reward, OnShiPinBtnClick);
        UITools.AddOnclick(_btn_no, OnNoBtnClick);
    }

    public override void OnClose()
    {
    }

    public override void OnShow(params object[] paramsList)
    {

        // A missing BattleData, MapInfo or MapData returns before SetData, so the labels keep what
        // they showed before.
        _BattleData = BattleManager.GetInstance().BattleData;
        if (_BattleData == null)
        {
            return;
        }
        _MapInfo = MapManager.GetInstance().GetMapInfoById(_BattleData._mapId);
        if (_MapInfo == null)
        {
            return;
        }
        _MapData = MapManager.GetInstance().GetMapDataByID(_BattleData._mapId);
        if (_MapData == null)
        {
            return;
        }
        SetData();
    }

    void SetData()
    {
        UITools.SetLabText(_MoneyLab, _BattleData._calculation_GoldCoin);
        UITools.UpdataObjs(_MoneyIcon);

        string strDigLv = StringManager.GetInstance().GetValueEx("txt_dijiguan", "第{0}关");
        string strTiaoZhanShengLi = StringManager.GetInstance().GetValueEx("txt_tiaozhanshengli", "挑战胜利");
        string strNo = StringManager.GetInstance().GetValueEx("txt_noxiexie", "不，谢谢");
        // Unlike the three strings above, this one has no fallback text supplied.
        string strReward = StringManager.GetInstance().GetValue("txt_jianglichengyi2");

        // The map level fills the {0} placeholder, so level 3 with the fallback pattern gives 第3关.
        UITools.SetLabText(_TitleLab, string.Format(strDigLv, _MapInfo.GetMapLevel()));

        UITools.SetLabText(_DescLab, strTiaoZhanShengLi);
        UITools.SetLabText(_noLab, strNo);
        UITools.SetLabText(_rewardLab, strReward);

    }

    void OnShiPinBtnClick()
    {
        SDKManager.GetInstance().TryShowInterstitialAd("");
        SDKManager.GetInstance().OnShowRewardAd_UIGameWin_DoubleReward(onRewardSucc_SDK);
    }

    /// <summary>
    /// With 500 gold stored and 120 earned, the total becomes 620. Calling OnNoBtnClick afterwards
    /// moves on to UIGameWin the same way declining does.
    /// </summary>
    void onRewardSucc_SDK()
    {
        if (_BattleData != null)
        {
            PlayerManager.GetInstance().SetWatchVideosTime(true, 1, true);

            int coin = _BattleData._calculation_GoldCoin;
            PlayerManager.GetInstance().SetGoldCoinCount((PlayerManager.GetInstance().GetGoldCoinCount() + coin), false);
            PlayerManager.GetInstance().writeLocalArchive();
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_lingqushuangbeijianglichenggong", "领取双倍奖励成功！"));

            OnNoBtnClick();
        }
    }

    /// <summary>
    /// Closes this popup and opens the full result screen, which reads the same BattleData again.
    /// </summary>
    private void OnNoBtnClick()
    {
        CloseWithAni();
        GameUIManager.GetInstance().ShowPanel("UIGameWin");
    }
}
