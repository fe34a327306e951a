/*
 * Public handlers that start video playback, a login attempt, banner show and hide, and the
 * loading and showing of rewarded and interstitial ads. Ads go through two separate routes,
 * SDKManager and AdHelper. Every callback reports its outcome with ClientTools.ShowTips, and the
 * AdHelper handlers also append progress notes to _lab, so the label builds up a running log. The
 * show handlers check ObdetecAdManager readiness first, so the working order is a load call, then
 * its success note, then the matching show call.
 */
using GameCenter.Video;
using ObdetecDemo.Scripts;
using UnityEngine;

public class onTest : MonoBehaviour
{
    /// <summary>
    /// Used as an append-only log: each note reads the current text and writes it back with the new
    /// note added. Nothing here clears it, so it keeps growing.
    /// </summary>
    public UILabel _lab;

    public void onShowHuTui()
    {
        PlayerController.Instance.Play();
    }

    public void onHidHuTui()
    {
        PlayerController.Instance.StopPlay();
    }

    void onSucc()
    {
        ClientTools.ShowTips("插屏视频 - onSucc");
    }

    void onClick()
    {
        ClientTools.ShowTips("插屏视频 - onClick");
    }

    void onClosed()
    {
        ClientTools.ShowTips("插屏视频 - onClosed");
    }

    public void OnChaPingGuangGaoBtnClick()
    {
        // Only the closed callback is supplied here; the other two arguments are null.
        SDKManager.GetInstance().onShowInterstitialAd("InterstitialAd_UIGameLose_Menu", onClosed, null, null);
    }

    public void OnRewardGuangGaoBtnClick()
    {
        // Four callbacks are passed in this order: reward, success, click and close. Each one only
        // shows a tip.
        SDKManager.GetInstance().OnShowRewardAd_UIGameLose_FuHuo(onSucc_Reward, onSucc_FuHuo, onClick_FuHuo, onClosed_FuHuo);
    }

    void onSucc_Reward()
    {
        ClientTools.ShowTips("激励视频 - onReward");
    }

    void onSucc_FuHuo()
    {
        ClientTools.ShowTips("激励视频 - onSucc");
    }

    void onClick_FuHuo()
    {
        ClientTools.ShowTips("激励视频 - onClick");
    }

    void onClosed_FuHuo()
    {
        ClientTools.ShowTips("激励视频 - onClosed");
    }

    public void OnOuMengBtnClick()
    {
        SDKManager.GetInstance().TryLogin();
    }

    public void OnShowHengnFuBtnClick()
    {
        SDKManager.GetInstance().ShowBannerAd("", BannerAdPosition.BOTTOM);
    }

    public void OnHidHengnFuBtnClick()
    {
        SDKManager.GetInstance().onHindBannerAd("");
    }
    public void loadad()
    {
        // The start note is appended before the request, so a failure note always follows it in
        // the log.
        UITools.SetLabText(_lab, UITools.GetLabText(_lab) + " --》 加载激励视频.......");
        AdHelper.Instance.LoadReward(
            ()=>{
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》加载激励视频成功.");
                ClientTools.ShowTips("Load Reward AD succ");
            },
            ( string tips)=>{
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》加载激励视频失败." + tips);
                ClientTools.ShowTips("Load Reward AD failed，" + tips);
            }
            );
    }

    public void showad()
    {
        // Readiness is queried once for this log line and again for the branch below, so the
        // logged value and the decision come from two separate calls.
        UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》尝试显示激励视频，激励视频加载完成 = " + ObdetecAdManager.IsRewardAdReady().ToString());
        string placeID = "RewardAd_UIRewardShow_DoubleReward";
        if (ObdetecAdManager.IsRewardAdReady())
        {
            UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》 尝试激励视频");
            ClientTools.ShowTips("Load Reward AD successfully");
            // The four lambdas, in order, log the impression, the click, the close and the reward.
            AdHelper.Instance.ShowReward(placeID,
            ()=>{
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》 广告播放成功");
                ClientTools.ShowTips(" Reward Ad impression successfully");
            },
            ()=>{
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》 点击广告");
                ClientTools.ShowTips("Reward Ad was clicked");
            },
            ()=>{
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》 关闭广告");
                ClientTools.ShowTips(" Reward Ad was closed");
            },
            ()=>{
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》  领取奖励");
                ClientTools.ShowTips("Reward Ad got Reward");
            }
            );
        } 
        else
        {
            // No load is started on this branch and the label is not updated; loadad has to
            // succeed before a show can go ahead.
            ClientTools.ShowTips("Load Reward AD failed");
        }
    }

    public void showchaping()
    {
        UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》尝试显示插屏，插屏加载完成 = " + ObdetecAdManager.IsInterstitialAdReady().ToString());
        string placeID = "InterstitialAd_UIGameLose_Menu";
        // Same pattern as showad: the interstitial is shown only if it is already loaded, and
        // three lambdas log the impression, the click and the close.
        if (ObdetecAdManager.IsInterstitialAdReady())
        {
            UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》 尝试显示插屏");
            AdHelper.Instance.ShowInterstitial(placeID, () =>
            {
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》 插屏播放完成");
                ClientTools.ShowTips("Interstitial Ad impression successfully");
            }
            , () =>
            {
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》 点击了插屏的广告了");
                ClientTools.ShowTips("Interstitial Ad was clicked");
            }
            , () =>
            {
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》 关闭插屏");
                ClientTools.ShowTips("Interstitial Ad was closed");
            });
        }
        else
        {
            // As in showad, no load is started here; loadchaping must run first.
            ClientTools.ShowTips("Interstitial AD are not Ready");
        }
    }
    public void loadchaping()
    {
        UITools.SetLabText(_lab, UITools.GetLabText(_lab) + " --》 加载插屏.......");
        // Mirrors loadad for the interstitial format, with the same start, success and failure
        // notes.
        AdHelper.Instance.LoadInterstitialAd(
            () =>
            {
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》加载插屏成功.");
                ClientTools.ShowTips("Load Interstitial AD succ");
            },
            (string tips) =>
            {
                UITools.SetLabText(_lab, UITools.GetLabText(_lab) + "  --》加载插屏失败." + tips);
                ClientTools.ShowTips("Load Interstitial AD failed，" + tips);
            }
            );
    }
}
