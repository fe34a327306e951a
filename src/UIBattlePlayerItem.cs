/*
 * Draws one rank row of the PiPei HUD. Awake caches the rank sprite and the country and name
 * labels, and SetData redraws them from a RankData; UpdateRank reuses SetData.
 */
using UnityEngine;

/// <summary>
/// 比赛管理界面
/// </summary>
public class UIBattlePlayerItem : MonoBehaviour
{
    void Awake()
    {
        _rankSprite = UITools.GetChildComponent<UISprite>(gameObject, "rank", false);
        _guojialab = UITools.GetChildComponent<UILabel>(gameObject, "guojia", false);
        _namelab = UITools.GetChildComponent<UILabel>(gameObject, "name", false);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(RankData data)
    {
        if (data == null)
        {
            return;
        }
        _data = data;

        // The local player's row uses the _me sprite variant and color FFF04E: rank 3 gives
        // rank_num_3_me, while other rows get rank_num_3 with FFFFFF.
        bool isSelf = _data._ismySelf;
        string color = "";
        string sprite = string.Format("rank_num_{0}", data.GetRank());
        if (isSelf)
        {
            color = "FFF04E";
            sprite = string.Format("{0}_me", sprite);
        }
        else
        {
            color = "FFFFFF";
            sprite = string.Format("{0}", sprite);
        }
        UITools.setSpriteName(_rankSprite, sprite, true);
        UITools.SetLabText(_namelab, string.Format("[{0}]{1}[-]", color, data.GetName()));
        UITools.SetLabText(_guojialab, string.Format("[{0}]{1}[-]", color, data.GetCountryName()));
    }

    public void UpdateRank(RankData data)
    {
        SetData(data);
    }

    public RankData GetData()
    {
        return _data;
    }

    /// <summary>
    /// Returns -1 until SetData has received non-null data.
    /// </summary>
    public int GetOrderId()
    {
        if(_data != null)
        {
            return _data._orderId;
        }
        return -1;
    }

    private RankData _data = null;

    private UISprite _rankSprite;
    private UILabel _guojialab;
    private UILabel _namelab;

}
