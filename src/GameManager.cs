/*
 * Lazily created singleton that reads reward settings from ConstValueDataManager, falling back to
 * 120 for the cooldown and 100 for the coin count. It also exposes the player's language id as a
 * LanguageType and a timer flag that starts true.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager m_Manager = null;

    private bool _isTimer = true;

    // 获得奖励相关
    // 三次广告结束时间
    public int GetRewardAllCdTime()
    {
        return ConstValueDataManager.GetInstance().GetIntValueEx("reward_alltime", 120);
    }

    public CommonEnum.LanguageType GetLanguageType()
    {
        return (CommonEnum.LanguageType)PlayerManager.GetInstance().GetPlayerLanguageId();
    }

    public string GetRewardTimerName()
    {
        return "reward_timer";
    }

    public int GetRewardGoldCoinCount()
    {
        return ConstValueDataManager.GetInstance().GetIntValueEx("reward_jinbi_count", 100);
    }

    public bool IsTimering
    {
        get
        {
            return _isTimer;
        }

        set
        {
            _isTimer = value;
        }
    }

    /// <summary>
    /// Adds the offset to the current local timestamp, e.g. 120 becomes now plus 120.
    /// </summary>
    public int GetTime(int end)
    {
        return end + ClientTools.GetLocalTimeStamp();
    }

    public static GameManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new GameManager();
        }
        return m_Manager;
    }
}
