/*
 * Relays game and payment notifications to whatever listens on the single _GameChangeHandler
 * event: each public method wraps an event type and an optional payload in GameEventArgs and
 * raises it synchronously, so handlers run in subscription order on the caller's thread. Each
 * raising method except OnUpdateGooglePaySucc checks for subscribers first and returns when there
 * are none, which also skips its side effects, such as the battle state change around guides or
 * the tips after a paid continue. OnUpdateGooglePaySucc decides by reply code and product key
 * whether to open membership panels, show a tip or raise the event.
 */
using System;
public class SendEventManager
{
    private static SendEventManager _Manager;
    /// <summary>
    /// One event carries all notification kinds; handlers tell them apart by the GameEventType
    /// inside GameEventArgs, and a handler that throws stops the ones after it.
    /// </summary>
    public event GameChangeHandler _GameChangeHandler;



    /// <summary>
    /// 发送谷歌支付状态  
    /// </summary>
    /// <param name="data"></param>
    public void OnUpdateGooglePaySucc(GooglePayReceiveMessageData data)
    {
        // A null reply is ignored without any tip.
        if (data == null)
        {
            return;
        }

        // Code 0 replies are split by product key: the membership key opens panels, any other key
        // is raised to subscribers.
        if (data.code == 0)
        {
            // The membership state reply is handled here and never reaches subscribers.
            if (data.key == GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey((int)CommonEnum.BuyWaysType.JiaoyiVip))
            {


                // When startTime is before endTime, the detail panel opens only if PlayerManager
                // allows the membership reward, and otherwise nothing is shown; when startTime
                // equals or follows endTime, UIHuiYuan opens with a callback that then opens the
                // detail panel.
                if (data.startTime < data.endTime)
                {
                    if (PlayerManager.GetInstance().IsCanGetVIPReward())
                    {
                        GameUIManager.GetInstance().ShowPanel(typeof(UIHuiYuanDetail).Name);
                        return;
                    }
                }
                else
                {
                    GameUIManager.GetInstance().ShowPanel(typeof(UIHuiYuan).Name, new Action(() =>
                    {
                        GameUIManager.GetInstance().ShowPanel(typeof(UIHuiYuanDetail).Name);
                    }));
                }


                return;
            }

            // For any other key with code 0 the whole reply is the payload, so handlers read the
            // product key from it.
            if (_GameChangeHandler == null)
            {
                return;
            }

            _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnUpdateGooglePaySucc, data));

            return;
        }
        // Code 4 only shows a localized tip; subscribers hear nothing.
        if (data.code == 4)
        {
            ClientTools.ShowTips(StringManager.GetInstance().GetValue("txt_code_qiaoxiao"));
            return;
        }


        // Code 6 reaches subscribers only for the JieBi key and under the same
        // OnUpdateGooglePaySucc type as code 0, so a handler can tell the two apart only through
        // data.code. Example: code 6 with the JieBi key raises the event, while code 6 with the
        // membership key shows "receive fail code:6".
        if (data.code == 6)
        {

            if (data.key == GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey((int)CommonEnum.BuyWaysType.JieBi))
            {

                if (_GameChangeHandler == null)
                {
                    return;
                }

                _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnUpdateGooglePaySucc, data));
                return;
            }

            ClientTools.ShowTips(string.Format("receive fail code:{0}", data.code));
            return;
        }

        // Every code other than 0, 4 and 6 ends here with the raw code in the tip.
        ClientTools.ShowTips(string.Format("receive fail code:{0}", data.code));
        return;
    }
    public void OnUpdatePlayerExp()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnUpdatePlayerExp));
    }

    public void OnGuideStart()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }
        // Battle state is set to false before subscribers hear of the guide start, so handlers
        // already see it changed; with no subscribers it is not changed at all.
        BattleManager.GetInstance().OnGameState(false);
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnGuideStart));
    }

    public void OnGuideEnd()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }
        // The reverse of OnGuideStart: state set to true first, then subscribers told.
        BattleManager.GetInstance().OnGameState(true);
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnGuideEnd));
    }

    public void OnShowEffectPerfect(int num)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        // num is the payload under OnUpdatePerfectPiaoYiEffect, a type name that differs from this
        // method's.
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnUpdatePerfectPiaoYiEffect, num));
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    public void OnShowUIBattleTop()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnShowUIBattleTop));
    }

    /// <summary>
    /// 刷新跑局时间
    /// </summary>
    public void OnUpdataGameRunCount(int time)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.UpdateRunQunCount, time));
    }


    /// <summary>
    /// 刷新跑局排行榜&距离
    /// </summary>
    public void UpdataPiPeiRunDistanceAndRank(int id)
    {
        if (_GameChangeHandler == null)
        {

            return;
        }
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.UpdataPiPeiRunDistanceAndRank, id));
    }
    public void OnUpdataRunDistanceAndRank(RankData data)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }
        if (data == null)
        {
            return;
        }
        // Only rank entries flagged as the local player's are raised; other entries and null data
        // are dropped silently.
        if (data._ismySelf)
        {
            _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.UpdataRunDistanceAndRank, data));
        }

    }

    public void OnUpdateFuHuoItemCount()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.UpdateFuHuoItemCount));
    }

    //刷新游戏语言触发事件
    public void OnUpdataLanguage()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.SetYuYanSucc));
    }


    /// <summary>
    /// With no argument, -1 is sent as the payload, so handlers receive -1 rather than a car id.
    /// </summary>
    public void OnBuyCarSucc(int carid = -1)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnBuyCarSucc, carid));
    }


    public void OnGetRewardSucc()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        //发送当日领取的vipcoin更新请求
        PlayerManager.GetInstance().SetRewardCount((int)CommonEnum.RewardCountType.VipCoin);

        // SetRewardCount runs before the event and is skipped entirely when nobody is subscribed.
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.GetRewardsSucc));
    }

    /// <summary>
    /// 金币购买继续
    /// </summary>
    public void OnGoldCoinBuyGameContinueSucc()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        // Subscribers are told before the success tip appears; OnGuangGaoBuyGameContinueSucc uses
        // the opposite order.
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnGoldCoinBuyGameContinueSucc));
        ClientTools.ShowTips(StringManager.GetInstance().GetValue("txt_jinmbifuhuochengggong"));
    }

    /// <summary>
    /// 广告购买继续
    /// </summary>
    public void OnGuangGaoBuyGameContinueSucc()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        // Tip first, then event; neither happens when nobody is subscribed.
        ClientTools.ShowTips(StringManager.GetInstance().GetValue("txt_guanggaofuhuochengggong"));
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnGuangGaoBuyGameContinueSucc));
    }

    public void OnMoneyCount()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        // Raised under the OnBuyGoldCoinSucc type, which is what handlers match on.
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnBuyGoldCoinSucc));
    }

    public void OnUpdateBuffType(int type)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnUpdateBuffType, type));
    }

    public void OnGetCarInfoSucc(int carid = -1)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnGetCarInfosSucc));
    }

    public void OnRemoveRewardTimeSucc(int time)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.RemoveRewardTimeSucc, time));
    }

    public void OnEnterDriftZone()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnEnterDriftZone));
    }

    public void OnLeaveDriftZone()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnLeaveDriftZone));
    }

    public void OnTryStartDrift()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        // No drift state is kept here: calls are forwarded as OnStartDrift and OnEndDrift whether
        // or not OnEnterDriftZone came first.
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnStartDrift));
    }

    public void OnTryEndDrift()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnEndDrift));
    }

    public void OnGameCDStart()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.CD_START));
    }

    public void OnGameCDEnd()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.CD_End));
    }

    /// <summary>
    /// The default empty string is still raised as the payload.
    /// </summary>
    public void OnSetSceneBgTex(string data = "")
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnSetSceneBgTex, data));
    }

    public void OnSelectMapSucc(int id)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnSelectMapSucc, id));
    }

    public void OnUpdataRank(int id)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        // Raised under the OnShowCarRank type with id as payload.
        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnShowCarRank, id));
    }


    public void robotAgain(int orderId)
    {
        // This and the next four methods use Invoke after a non-null test, which behaves the same
        // as the early-return style above.
        if (_GameChangeHandler != null)
        {
            _GameChangeHandler.Invoke(this, new GameEventArgs(GameEventArgs.GameEventType.OnRobotAgain, orderId));
        }
    }


    public void OnGetRankListSucc()
    {

        if (_GameChangeHandler != null)
        {
            _GameChangeHandler.Invoke(this, new GameEventArgs(GameEventArgs.GameEventType.OnGetRankListSucc));
        }
    }

    public void OnGetPiPeiPlayerListSucc()
    {
        if (_GameChangeHandler != null)
        {
            _GameChangeHandler.Invoke(this, new GameEventArgs(GameEventArgs.GameEventType.OnGetPiPeiPlayerListSucc));
        }
    }

    public void OnSetPlayerNameSucc()
    {
        if (_GameChangeHandler != null)
        {
            _GameChangeHandler.Invoke(this, new GameEventArgs(GameEventArgs.GameEventType.OnSetPlayerNameSucc));
        }
    }

    public void OnMapOpenWhatchTVSucc(int mapId)
    {
        if (_GameChangeHandler != null)
        {
            _GameChangeHandler.Invoke(this, new GameEventArgs(GameEventArgs.GameEventType.OnMapOpenWhatchTVSucc, mapId));
        }
    }

    public void OnClickMapItem(int id)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnClickMapItem, id));
    }


    public void OnUpdateGameMoney(int orderid)
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnUpdateGameMoney, orderid));
    }

    public void OnUpdateGameJiaSuDai()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnUpdateGameJiaSuDai));
    }

    public void OnUpdateGameWanMeiPiaoYi()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnUpdateGameWanMeiPiaoYi));
    }

    public void OnGamePause()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnGamePause));
    }

    public void OnGameContinue()
    {
        if (_GameChangeHandler == null)
        {
            return;
        }

        _GameChangeHandler(this, new GameEventArgs(GameEventArgs.GameEventType.OnGameContinue));
    }


    /// <summary>
    /// Creates the shared instance on first call; since a default public constructor also exists,
    /// events only connect senders and subscribers that both use this instance.
    /// </summary>
    public static SendEventManager GetInstance()
    {
        if (_Manager == null)
        {
            _Manager = new SendEventManager();
        }
        return _Manager;
    }
}
