/*
 * Event payload that carries a type tag plus optional values. Each constructor sets the type and
 * one value field, or a string with a flag, and leaves the other fields at their defaults. A
 * handler therefore has to read the field that matches the event type.
 */
using System;
using UnityEngine;


public class GameEventArgs : EventArgs
{
    /// <summary>
    /// Values are implicit ints counted from 0 in declaration order, so inserting a member
    /// renumbers every member after it; anything that keeps these as numbers would shift.
    /// </summary>
    public enum GameEventType
    {   
        OnUpdateBuffType,//更新BUFF
        SetYuYanSucc,//设置语言成功
        OnBuyCarSucc,//购买车成功        
        OnGetCarInfosSucc,//获得车辆消息成功。        
        OnBuyGoldCoinSucc,//买金币成功。       
        UpdateRunQunCount,//跑圈数量更新。
        CD_START,
        CD_End,
        GetRewardsSucc,
        RemoveRewardTimeSucc,
        OnSelectMapSucc,
        OnGoldCoinBuyGameContinueSucc,
        OnGuangGaoBuyGameContinueSucc,
        OnShowCarRank,
        OnRobotAgain,
        OnShowUIBattleTop,
        OnSetSceneBgTex,
        OnGuideStart,
        OnGuideEnd,
        OnUpdatePlayerExp,
        OnMapOpenWhatchTVSucc,
        OnEnterDriftZone,
        OnLeaveDriftZone,
        OnStartDrift,
        OnEndDrift,
        OnClickMapItem,
        UpdataRunDistanceAndRank,
        UpdataPiPeiRunDistanceAndRank,
        OnUpdatePerfectPiaoYiEffect,
        OnUpdateGameMoney,
        OnUpdateGameJiaSuDai,
        OnUpdateGameWanMeiPiaoYi,
        OnGamePause,
        OnGameContinue,
        OnGetRankListSucc,
        OnGetPiPeiPlayerListSucc,
        OnSetPlayerNameSucc,
        OnUpdateCarDriftAngle,
        UpdateFuHuoItemCount,
        OnUpdateGooglePaySucc,
    }
    public GameEventType m_type;
    public string _String;
    public float _float;

    public int _Int;
    public bool _bool;
    public CarController car;
    public RankData rank;
    public GooglePayReceiveMessageData _GooglePayReceiveMessageData;
    public GameEventArgs(GameEventType type, GooglePayReceiveMessageData data)
    {
        m_type = type;
        _GooglePayReceiveMessageData = data;
    }
    public GameEventArgs(GameEventType type)
    {
        m_type = type;
    }
    public GameEventArgs(GameEventType type,string str)
    {
        m_type = type;
        _String = str;
    }
    public GameEventArgs(GameEventType type, float value)
    {
        m_type = type;
        _float = value;
    }

    public GameEventArgs(GameEventType type, int value)
    {
        m_type = type;
        _Int =value;
    }
    public GameEventArgs(GameEventType type, CarController controller)
    {
        m_type = type;
        car = controller;
    }
    /// <summary>
    /// The only constructor that fills two value fields, _String and _bool.
    /// </summary>
    public GameEventArgs(GameEventType type, string str,bool flag)
    {
        _String = str;
        m_type = type;
        _bool = flag;
    }
    public GameEventArgs(GameEventType type, RankData data)
    {
        m_type = type;
        rank = data;
    }
}
