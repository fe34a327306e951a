/*
 * Runs a countdown panel for a free coin reward. OnShow subscribes to game events, then either
 * hooks onto the named reward timer if it is still running or starts a new one. Each tick updates
 * the remaining time. At zero, the timer is removed, GameManager's IsTimering flag is cleared,
 * this panel closes and UIRewardShow opens. The button plays a rewarded ad that cuts the time; the
 * new total comes back through the RemoveRewardTimeSucc event and restarts the timer.
 */
using UnityEngine;

public class UIReward : UIPanelBase
{
    #region 
    private UILabel _MoneyLab;
    private UITexture _moneyIcon;
    private UILabel _TitleLab;

    private UILabel _CDTimeLab;
    private UILabel _BtnStrLab;

    private UIButton _Btn;
    private UIEventListener _ClosedBtn;

    private bool _IsTimer = false;

    /// <summary>
    /// Config-loaded values are static, so every instance sees the values read by the latest Awake.
    /// </summary>
    private static int ALL_TIME;
    private static int ONE_TIME;
    private static int REWARD_LIMIT_TIME;

    /// <summary>
    /// _removeTime is the amount one ad removes; _allTime is the time left, updated by each tick
    /// and by every ad cut.
    /// </summary>
    private int _removeTime;
    private int _allTime;

    private TimerCounter _TimerCounter;
    #endregion

    private void Awake()
    {
        REWARD_LIMIT_TIME = ConstValueDataManager.GetInstance().GetIntValueEx("reward_play_time", 5);
        ONE_TIME = ConstValueDataManager.GetInstance().GetIntValueEx("reward_removeonetime", 60);
        ALL_TIME = ConstValueDataManager.GetInstance().GetIntValueEx("reward_alltime", 120);

        _TitleLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/bg/title");


        _CDTimeLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/time");
        _BtnStrLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn/lab");
        _Btn = UITools.GetChildComponent<UIButton>(gameObject, "Anchor/btn");
        _ClosedBtn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/bg/btn_closed");
        _MoneyLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/moneynum");
        _moneyIcon = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/moneyicon");


        UITools.AddOnclick(_Btn, OnBtnClick);
        UITools.AddOnclick(_ClosedBtn, OnClosedBtnClick);
    }
    public override void OnShow(params object[] paramsList)
    {
        UITools.SetLabText(_MoneyLab, "+" + ConstValueDataManager.GetInstance().GetIntValueEx("reward_jinbi_count", 100));
        UITools.UpdataObjs(_moneyIcon);

        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;

        UITools.SetLabText(_TitleLab, StringManager.GetInstance().GetValue("txt_title_mianfeijiangli"));

        Clear();
        // _allTime is reset to the full duration here, but a running timer is kept, and its first
        // tick overwrites this with the real remaining time.
        _allTime = ALL_TIME;
        _removeTime = ONE_TIME;
        SetTimer();
        // The button text is a localized prefix followed by the cut amount, for example 60
        // formatted by ClientTools.GetTimer.
        UITools.SetLabText(_BtnStrLab, string.Format("{0}{1}", StringManager.GetInstance().GetValue("txt_yichu"), ClientTools.GetTimer(_removeTime)));
    }

    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }
    private void SetLab()
    {
    }
    private void Clear()
    {
        UITools.ClearLab(_CDTimeLab);
        UITools.ClearLab(_BtnStrLab);

        _IsTimer = false;

    }

    private void OnBtnClick()
    {
        // _IsTimer becomes true only on a tick with time left, so the button does nothing until
        // that first tick.
        if (!_IsTimer)
        {
            return;
        }
        SDKManager.GetInstance().OnShowRewardAd_UIReward_ReduceTime(onRewardSucc_SDK);
    }
    private void onRewardSucc_SDK()
    {
        PlayerManager.GetInstance().SetWatchVideosTime(false, 1, true);
        // Example: 100 left with a cut of 60 gives 40.
        _allTime -= _removeTime;
        // The timer itself is not touched here; OnGameChangeHandler restarts it when a
        // RemoveRewardTimeSucc event carries the new total in _Int.
        SendEventManager.GetInstance().OnRemoveRewardTimeSucc(_allTime);
        ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_guanklanshipinjianshaoshijianchenggong", "减少时间成功"));
    }
    private void OnClosedBtnClick()
    {
        CloseWithAni();
    }

    private void SetTimer()
    {
        // If the named timer is still running from an earlier show, this panel only hooks onto it
        // (once, however often it is shown) and keeps its remaining time.
        _TimerCounter = TimerManager.GetInstance().GetTimerCounter(GameManager.GetInstance().GetRewardTimerName());
        if (_TimerCounter != null)
        {
            _TimerCounter._Del -= OnFlushCountdown;
            _TimerCounter._Del += OnFlushCountdown;
            return;
        }
        AddTimeListener(_allTime);
    }
    private void AddTimeListener(int time)
    {
        // Registers under the shared reward timer name, owned by this gameObject, with ticks in
        // seconds; OnFlushCountdown receives the remaining value.
        TimerManager.GetInstance().AddTimerCounter(GameManager.GetInstance().GetRewardTimerName(), GameManager.GetInstance().GetTime(time), OnFlushCountdown, CommonEnum.TimerType.Second, gameObject);
    }
    private void OnFlushCountdown(int param, string owner)
    {
        _allTime = param;
        // At zero or below, the timer is removed by name before the panel closes, so a later show
        // starts a fresh one.
        if (param <= 0)
        {
            _IsTimer = false;
            TimerManager.GetInstance().RemoveTimer(GameManager.GetInstance().GetRewardTimerName());
            SetLab("");

            GameManager.GetInstance().IsTimering = false;
            CloseWithAni();
            GameUIManager.GetInstance().ShowPanel("UIRewardShow");

        }
        else
        {
            _IsTimer = true;
            SetLab(ClientTools.GetTimerCD(param));
        }
    }
    private void SetLab(string str)
    {
        UITools.SetLabText(_CDTimeLab, string.Format("{0} {1}", StringManager.GetInstance().GetValue("txt_shengyushijian"), str));
    }

    private void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        if (this == null || gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        if (e == null)
        {
            return;
        }
        if (e.m_type == GameEventArgs.GameEventType.RemoveRewardTimeSucc)
        {
            _allTime = e._Int;
            // The total from the event becomes both _allTime and the starting value of the new
            // timer.
            AddTimeListener(e._Int);
        }
    }
}
