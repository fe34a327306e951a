/// <summary>
/// A racer in a match: a real player's recorded run from the server (operate is the packed
/// RobotTraceData JSON), or the local player.
/// </summary>
public class MatchingPlayerData
{
    public string name;
    public int country;
    /// <summary>
    /// DuanWei (rank tier) id.
    /// </summary>
    public int grading;
    public int useCarId;
    public string operate;
    /// <summary>
    /// The unpacked run, set by RobotTraceSaveManager.
    /// </summary>
    public RobotTraceData data;

    public MatchingPlayerData()
    {
    }

    // The callers pass a cost time of 0; nothing reads it, so it is not kept.
    public MatchingPlayerData(string name, int country, int grading, int costTime, int useCarId, string operate, RobotTraceData data = null)
    {
        this.name = name;
        this.country = country;
        this.grading = grading;
        this.useCarId = useCarId;
        this.operate = operate;
        this.data = data;
    }

    public string GetName()
    {
        return name;
    }

    public int GetCarId()
    {
        return useCarId;
    }

    /// <summary>
    /// The RobotTraceData JSON (inverse of ZipHelper.GetStringByDataset, as uploaded).
    /// </summary>
    public string GetOperate()
    {
        return ZipHelper.GetDatasetByString(operate);
    }

    public string GetCountryRes()
    {
        return PlayerManager.GetInstance().GetFlag(country);
    }

    public string GetDuanWeiRes()
    {
        DuanWeiData tier = DuanWeiManager.GetInstance().GetDataById(grading);
        if (tier != null)
        {
            return tier.icon;
        }
        return "";
    }
}

/// <summary>
/// Reply data of FlyCar:GetRealPlayerOperateList.
/// </summary>
public class MatchingPlayerDatas
{
    public MatchingPlayerData[] otherOperateArr;
}
