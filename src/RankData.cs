/*
 * Holds one racer's result row: identity taken from a MatchingPlayerData, placement, finish
 * distance and time, and reward counts. The update methods overwrite fields, except
 * UpdateGoldCoin, which adds. The buff methods scale gold or experience in place, and the getters
 * turn values into display text or look up flag, country name and icon through managers.
 */
using UnityEngine;

public class RankData
{
    //玩家相关
    //当前排名
    public int _rank;
    //原始排名
    public int _orderId;
    //是否是本人
    public bool _ismySelf;
    public string _playername;
    public int _countryId;
    public int _duanweiid;
    public int _useCarId;
    //完成时间距离
    public float _distance;
    public int _costTime;
    //奖励
    public int _goldcoin;
    public int _star;
    public int _wanmeipiaoyi;
    public int _jiasudai;
    public int _exp;//经验值

    public float moneyBuff; //buff增幅
    public float expBuff;

    public RankData()
    {
    }
    /// <summary>
    /// Rewards, distance, time and buffs start at zero; _exp is not set here and keeps its default
    /// of zero.
    /// </summary>
    public RankData(int rank, int id, bool isMyself, MatchingPlayerData data)
    {
        _rank = rank;
        _orderId = id;
        _ismySelf = isMyself;
        _playername = data.GetName();
        _countryId = data.country;
        _duanweiid = data.grading;
        _useCarId = data.GetCarId();
        _distance = 0;
        _costTime = 0;
        _goldcoin = 0;
        _star = 0;
        _wanmeipiaoyi = 0;
        _jiasudai = 0;

        moneyBuff = 0;
        expBuff = 0;
    }

    public void UpdateMoneyBuff()
    {
        // Adds the buff as a fraction of the current gold, truncated toward zero. For example,
        // moneyBuff 0.25 on 130 gold adds 32, giving 162; a second call would compound and add 40
        // more.
        float add = moneyBuff * _goldcoin;
        _goldcoin += (int)add;
    }

    public void UpdateExpBuff()
    {
        // Same rule for experience: expBuff 0.1 on 55 adds 5.5, truncated to 5.
        float add = expBuff * _exp;
        _exp += (int)add;
    }

    public void UpdateData(float dis, int time)
    {
        _distance = dis;
        _costTime = time;
    }
    public void UpdataRank(int rank)
    {
        _rank = rank;
    }

    public void UpdateGoldCoin(int add)
    {
        _goldcoin += add;
    }

    public void UpdateWanMeiPiaoYi(int num)
    {
        _wanmeipiaoyi = num;
    }

    public void UpdateJiaSuDai(int num)
    {
        _jiasudai = num;
    }
    public void UpdateStar(int star)
    {
        _star = star;
    }
    #region 获取信息
    public string GetName()
    {
        return _playername;
    }
    public string GetCountryRes()
    {
        return PlayerManager.GetInstance().GetFlag(_countryId);
    }
    public string GetCountryName()
    {
        return PlayerManager.GetInstance().GetCountryNameById(_countryId);
    }

    /// <summary>
    /// The rank icon of the rank id _duanweiid; a missing entry gives an empty icon name.
    /// </summary>
    public string GetDuanWeiRes()
    {
        DuanWeiData data = DuanWeiManager.GetInstance().GetDataById(_duanweiid);
        if (data != null)
            return data.icon;
        return "";
    }

    public string GetRankTex()
    {
        return string.Format("{0}", _rank);
    }
    public int GetRank()
    {
        return _rank;
    }
    public string GetExp()
    {
        // Positive values get a plus sign and zero or negative values print as they are, so 40
        // shows "+40" and 0 shows "0".
        if (_exp > 0)
            return string.Format("+{0}", _exp);
        else
            return string.Format("{0}", _exp);
    }

    public int menpiao() //用这个
    {
        // Returns the tiket value of the match whose id is the current match id, not a value of
        // this row, or 0 when no data is found.
        int curfubenid = BattleManager.GetInstance()._CurMatchId;
        MatchingData data = MatchingManager.GetInstance().GetDataById(curfubenid);
        if (data != null)
        {
            return data.tiket;
        }
        return 0;
    }
    public string GetGoldCoin()
    {
        int goldnum = _goldcoin;
        if (goldnum > 0)
            return string.Format("+{0}", goldnum);
        else
            return string.Format("{0}", goldnum);

    }
    #endregion
}
