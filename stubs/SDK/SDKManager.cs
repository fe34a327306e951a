// Stand-in for the ad / analytics / sign-in SDK layer: no ad network here, so a rewarded ad reports the reward,
// success and closed at once, an interstitial reports shown and closed, and banners, analytics and sign-in only log.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum Gender
{
    FEMALE
}

public enum BannerAdPosition
{
    BOTTOM
}

public class SDKManager
{
    private static SDKManager m_Manager;

    public bool _IsTest;

    private int m_PlayTime;

    public static SDKManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new SDKManager();
        }
        return m_Manager;
    }

    public void LogByAdjust(string token)
    {
        Debug.Log("SDK adjust event: " + token);
    }

    public void LogLogin(string playerId, string grading)
    {
        Debug.Log(string.Format("SDK login: {0} grading {1}", playerId, grading));
    }

    public void LogRegister(string playerId, string channel, int age, Gender gender)
    {
        Debug.Log(string.Format("SDK register: {0} {1} {2} {3}", playerId, channel, age, gender));
    }

    public void LogQuestBegin(int mapId)
    {
        Debug.Log("SDK quest begin: " + mapId);
    }

    public void LogQuestCompleted(int mapId)
    {
        Debug.Log("SDK quest completed: " + mapId);
    }

    public void LogQuestFailed(int mapId)
    {
        Debug.Log("SDK quest failed: " + mapId);
    }

    public void UpdataPlayTime()
    {
        m_PlayTime++;
        Debug.Log("SDK play time: " + m_PlayTime);
    }

    public void SetMap(SortedDictionary<int, MapInfo> mapInfos)
    {
        Debug.Log("SDK map progress: " + mapInfos.Count + " maps");
    }

    public void TryLogin()
    {
        Debug.Log("SDK sign-in requested");
    }

    public void ShowBannerAd(string placement, BannerAdPosition position)
    {
        Debug.Log(string.Format("SDK banner shown: {0} at {1}", placement, position));
    }

    public void onHindBannerAd(string placement)
    {
        Debug.Log("SDK banner hidden: " + placement);
    }

    /// <summary>
    /// Players who bought "no ads" skip the interstitial; either way onDone runs.
    /// </summary>
    public void TryShowInterstitialAd(string placement, Action onDone = null)
    {
        PlayerData data = PlayerManager.GetInstance().GetPlayerData();
        if (data != null && data.IsHaveGuangGao())
        {
            onShowInterstitialAd(placement, onDone, null, null);
        }
        else if (onDone != null)
        {
            onDone();
        }
    }

    public void onShowInterstitialAd(string placement, Action onClosed, Action onSucc, Action onClick)
    {
        Debug.Log("SDK interstitial shown: " + placement);
        if (onSucc != null)
        {
            onSucc();
        }
        if (onClosed != null)
        {
            onClosed();
        }
    }

    public void OnTryShowUIStarRating(MapData mapData)
    {
        if (mapData == null || PlayerManager.GetInstance().IsStarRating() || !PlayerManager.GetInstance().IsCanShowUIStarRating())
        {
            return;
        }
        GameUIManager.GetInstance().ShowPanel(typeof(UIStarRating).Name);
        PlayerManager.GetInstance().SetStarRatingDate();
    }

    public void OnShowRewardAd_UIGameLose_FuHuo(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIGameLose_FuHuo, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UIGameWin_DoubleReward(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIGameWin_DoubleReward, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UIRewardShow_DoubleReward(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIRewardShow_DoubleReward, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UIMapInfo_OpenMap(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIMapInfo_OpenMap, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UIReward_ReduceTime(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIReward_ReduceTime, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UIGameMatchResult_Win_DoubleReward(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIGameMatchResult_Win_DoubleReward, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UIGameMatchResult_Fail_MianChuChengFa(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIGameMatchResult_Fail_MianChuChengFa, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UIZhuanPan_PlayBtn(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIZhuanPan_PlayBtn, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UIQianDao_DoubleReward(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIQianDao_DoubleReward, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UICa_GetCar(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UICa_GetCar, onReward, onSucc, onClosed);
    }

    public void OnShowRewardAd_UIShop_FreeCollection(Action onReward, Action onSucc = null, Action onClick = null, Action onClosed = null)
    {
        ShowRewardAd(StringDefine.RewardAd_UIShop_FreeCollection, onReward, onSucc, onClosed);
    }

    /// <summary>
    /// The video is taken as watched to the end: reward, then success, then closed.
    /// </summary>
    private void ShowRewardAd(string placement, Action onReward, Action onSucc, Action onClosed)
    {
        Debug.Log("SDK rewarded ad shown: " + placement);
        if (onReward != null)
        {
            onReward();
        }
        if (onSucc != null)
        {
            onSucc();
        }
        if (onClosed != null)
        {
            onClosed();
        }
    }
}
