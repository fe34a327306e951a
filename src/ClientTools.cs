using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Client helpers: tips, time stamps, parsing of the "a,b;c,d" config strings, sorting and display
/// texts.
/// </summary>
public static class ClientTools
{
    #region 提示
    /// <summary>
    /// Shows a floating tip. UITips translates the text, so a language key or a ready text both
    /// work.
    /// </summary>
    public static void ShowTips(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        GameUIManager.GetInstance().ShowPanel("UITips", str);
    }
    #endregion

    #region 时间
    private static readonly long s_StartTimeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (long)Time.realtimeSinceStartup;

    /// <summary>
    /// Unix time in seconds; it is saved (sign-in days, timers), so it is the clock at start-up plus
    /// the time since, which follows the game's frames.
    /// </summary>
    public static int GetLocalTimeStamp()
    {
        return (int)(s_StartTimeStamp + (long)Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Milliseconds since start-up, for in-game durations (boosts, invincibility, long press); it
    /// follows the game's frames.
    /// </summary>
    public static long GetCurMilliTime()
    {
        return (long)(Time.realtimeSinceStartup * 1000f);
    }

    /// <summary>
    /// Whether two Unix times fall on the same local calendar day.
    /// </summary>
    public static bool IsSameDay(int time1, int time2)
    {
        return DateTimeOffset.FromUnixTimeSeconds(time1).LocalDateTime.Date == DateTimeOffset.FromUnixTimeSeconds(time2).LocalDateTime.Date;
    }

    /// <summary>
    /// A duration in words: 90 gives "1分钟30秒", 60 gives "1分钟", 45 gives "45秒".
    /// </summary>
    public static string GetTimer(int second)
    {
        second = Math.Max(0, second);
        int min = second / 60;
        int sec = second % 60;
        string str = "";
        if (min > 0)
        {
            str = string.Format("{0}{1}", min, StringManager.GetInstance().GetValueEx("txt_fenzhong", "分钟"));
        }
        if (sec > 0 || min == 0)
        {
            str = string.Format("{0}{1}{2}", str, sec, StringManager.GetInstance().GetValueEx("txt_miao", "秒"));
        }
        return str;
    }

    /// <summary>
    /// A countdown: "mm:ss", or "hh:mm:ss" from one hour on.
    /// </summary>
    public static string GetTimerCD(int second)
    {
        second = Math.Max(0, second);
        int hour = second / 3600;
        int min = second % 3600 / 60;
        int sec = second % 60;
        if (hour > 0)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
        }
        return string.Format("{0:D2}:{1:D2}", min, sec);
    }

    /// <summary>
    /// A race time in milliseconds as seconds with two decimals: 41257 gives "41.26s".
    /// </summary>
    public static string GetCostTimeStr(int millisecond)
    {
        return string.Format("{0}s", GetFloatByTwoDecimalPlaces(millisecond / 1000f));
    }
    #endregion

    #region 解析配置
    /// <summary>
    /// Splits str by separator and drops empty parts; never null.
    /// </summary>
    public static List<string> GetStringListByString(string str, char separator)
    {
        List<string> list = new List<string>();
        if (string.IsNullOrEmpty(str))
        {
            return list;
        }
        string[] parts = str.Split(separator);
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i].Trim();
            if (part.Length > 0)
            {
                list.Add(part);
            }
        }
        return list;
    }

    /// <summary>
    /// The whole numbers in str split by separator; empty or bad parts are skipped. Never null.
    /// </summary>
    public static List<int> GetIntListByString(string str, char separator)
    {
        List<int> list = new List<int>();
        List<string> parts = GetStringListByString(str, separator);
        for (int i = 0; i < parts.Count; i++)
        {
            int value;
            if (int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                list.Add(value);
            }
        }
        return list;
    }

    /// <summary>
    /// "x,y,z" to a vector; missing or bad parts are 0.
    /// </summary>
    public static Vector3 GetVector3ByString(string str)
    {
        List<string> parts = GetStringListByString(str, ',');
        float x = parts.Count > 0 ? UITools.ParseFloat(parts[0]) : 0f;
        float y = parts.Count > 1 ? UITools.ParseFloat(parts[1]) : 0f;
        float z = parts.Count > 2 ? UITools.ParseFloat(parts[2]) : 0f;
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// "x,y,z;x,y,z;..." to vectors. A part that is not three numbers (e.g. the light intensity
    /// after the two light vectors) is skipped.
    /// </summary>
    public static List<Vector3> GetVector3ListByString(string str)
    {
        List<Vector3> list = new List<Vector3>();
        List<string> parts = GetStringListByString(str, ';');
        for (int i = 0; i < parts.Count; i++)
        {
            if (GetStringListByString(parts[i], ',').Count == 3)
            {
                list.Add(GetVector3ByString(parts[i]));
            }
        }
        return list;
    }

    /// <summary>
    /// The numbers of each ';' part of str, with parts shorter than count skipped.
    /// </summary>
    private static List<List<int>> GetIntRows(string str, int count)
    {
        List<List<int>> rows = new List<List<int>>();
        List<string> parts = GetStringListByString(str, ';');
        for (int i = 0; i < parts.Count; i++)
        {
            List<int> row = GetIntListByString(parts[i], ',');
            if (row.Count >= count)
            {
                rows.Add(row);
            }
        }
        return rows;
    }

    /// <summary>
    /// Sign-in rewards "type,num;type,num;...", one per day in order.
    /// </summary>
    public static List<QianDaoData> GetQianDaoDatas(string str)
    {
        List<QianDaoData> list = new List<QianDaoData>();
        foreach (List<int> row in GetIntRows(str, 2))
        {
            QianDaoData data = new QianDaoData();
            data.type = row[0];
            data.num = row[1];
            list.Add(data);
        }
        return list;
    }

    /// <summary>
    /// Wheel slots "type,num,min,max;...": the reward and the roll range (1..100) that picks it.
    /// </summary>
    public static List<TurntableRewardData> GetTurntableRewardDatasByStr(string str)
    {
        List<TurntableRewardData> list = new List<TurntableRewardData>();
        foreach (List<int> row in GetIntRows(str, 4))
        {
            TurntableRewardData data = new TurntableRewardData();
            data.type = row[0];
            data.num = row[1];
            data.min = row[2];
            data.max = row[3];
            list.Add(data);
        }
        return list;
    }

    /// <summary>
    /// A map's task rule "id,num;id,num;..." (1 finish, 2 gold, 3 boost pads, 4 perfect drifts).
    /// </summary>
    public static List<ItemDataStruct> GetItemDataStructs(string str)
    {
        List<ItemDataStruct> list = new List<ItemDataStruct>();
        foreach (List<int> row in GetIntRows(str, 2))
        {
            list.Add(new ItemDataStruct(row[0], row[1]));
        }
        return list;
    }

    /// <summary>
    /// "id,labKey;..." to entries by id; the flag sprite is "flag_{id}".
    /// </summary>
    public static Dictionary<int, CountryData> GetCountryDataDic(string str)
    {
        Dictionary<int, CountryData> dic = new Dictionary<int, CountryData>();
        List<string> parts = GetStringListByString(str, ';');
        for (int i = 0; i < parts.Count; i++)
        {
            List<string> items = GetStringListByString(parts[i], ',');
            int id;
            if (items.Count < 2 || !int.TryParse(items[0], out id) || dic.ContainsKey(id))
            {
                continue;
            }
            CountryData data = new CountryData();
            data.id = id;
            data.lab = items[1];
            data.flag = string.Format("flag_{0}", id);
            dic.Add(id, data);
        }
        return dic;
    }

    /// <summary>
    /// Drift angle bands from the config "drift_datas" as "min,max,res;...".
    /// </summary>
    public static List<DriftData> GetDriftDatas()
    {
        List<DriftData> list = new List<DriftData>();
        List<string> parts = GetStringListByString(ConstValueDataManager.GetInstance().GetStringValueEx("drift_datas", ""), ';');
        for (int i = 0; i < parts.Count; i++)
        {
            List<string> items = GetStringListByString(parts[i], ',');
            int min, max;
            if (items.Count >= 3 && int.TryParse(items[0], out min) && int.TryParse(items[1], out max))
            {
                list.Add(new DriftData(min, max, items[2]));
            }
        }
        return list;
    }
    #endregion

    #region 排序
    /// <summary>
    /// A new list in ascending key order; equal keys keep their order.
    /// </summary>
    private static List<T> SortBy<T>(List<T> list, Func<T, int> key)
    {
        if (list == null)
        {
            return null;
        }
        return list.OrderBy(key).ToList();
    }

    /// <summary>
    /// By current race rank.
    /// </summary>
    public static List<RankData> onSort(List<RankData> list)
    {
        return SortBy(list, x => x._rank);
    }

    /// <summary>
    /// Best time first.
    /// </summary>
    public static List<PlayerRankData> onSort(List<PlayerRankData> list)
    {
        return SortBy(list, x => x.costTime);
    }

    public static List<CardInfo> onSort(List<CardInfo> list)
    {
        return SortBy(list, x => x.id);
    }

    public static List<MapData> onSort(List<MapData> list)
    {
        return SortBy(list, x => x.id);
    }

    /// <summary>
    /// By day; days not yet numbered (0) keep the config order.
    /// </summary>
    public static List<QianDaoData> onSort(List<QianDaoData> list)
    {
        return SortBy(list, x => x.day);
    }
    #endregion

    #region 随机
    /// <summary>
    /// A whole number from min to max, both included.
    /// </summary>
    public static int GetRandomNumber(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }

    /// <summary>
    /// A random entry other than except; except itself only when nothing else is there.
    /// </summary>
    public static string GetRandomStr(List<string> list, string except)
    {
        if (list == null || list.Count == 0)
        {
            return except;
        }
        List<string> others = list.FindAll(x => x != except);
        if (others.Count == 0)
        {
            return except;
        }
        return others[UnityEngine.Random.Range(0, others.Count)];
    }
    #endregion

    #region 显示文本
    public static string getNumStr(int num)
    {
        return num.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Counts from 1000 on in thousands with at most two decimals, cut not rounded: 1000 gives
    /// "1K", 1250 gives "1.25K".
    /// </summary>
    public static string GetCountStrByK(int count)
    {
        if (Math.Abs(count) < 1000)
        {
            return count.ToString(CultureInfo.InvariantCulture);
        }
        decimal k = Math.Truncate(count / 10m) / 100m;
        return string.Format(CultureInfo.InvariantCulture, "{0:0.##}K", k);
    }

    /// <summary>
    /// Metres as kilometres with two decimals: 0 gives "0KM", 1234 gives "1.23KM".
    /// </summary>
    public static string GetDistanceStr(int meter)
    {
        return string.Format("{0}KM", GetFloatByTwoDecimalPlaces(meter / 1000f));
    }

    public static float GetFloatByTwoDecimalPlaces(float value)
    {
        return (float)Math.Round(value, 2, MidpointRounding.AwayFromZero);
    }

    public static float GetFloatByOneDecimalPlaces(float value)
    {
        return (float)Math.Round(value, 1, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// The goal text of a map task, e.g. "吃到10个金币" for id 2 and num 10.
    /// </summary>
    public static string GetMapTaskStr(ItemDataStruct data)
    {
        if (data == null)
        {
            return "";
        }
        string format;
        switch (data._Id)
        {
            case 1:
                format = StringManager.GetInstance().GetValueEx("txt_maptask_1", "完成比赛");
                break;
            case 2:
                format = StringManager.GetInstance().GetValueEx("txt_maptask_2", "吃到{0}个金币");
                break;
            case 3:
                format = StringManager.GetInstance().GetValueEx("txt_maptask_3", "经过{0}个加速带");
                break;
            case 4:
                format = StringManager.GetInstance().GetValueEx("txt_maptask_4", "完成{0}次完美漂移");
                break;
            default:
                return "";
        }
        return string.Format(format, data._Num);
    }

    /// <summary>
    /// Progress of a task as "cur/num"; an unknown value (below 0) counts as 0.
    /// </summary>
    public static string GetMapTaskValueStr(ItemDataStruct data, int cur)
    {
        if (data == null)
        {
            return "";
        }
        return string.Format("{0}/{1}", Math.Max(0, cur), data._Num);
    }
    #endregion

    #region 颜色
    /// <summary>
    /// The palette colour's name, used as its sprite, its box prefab and its material: colour id
    /// n gives "special_box_n"; 0 (no colour) gives the blank box "special_box_bg".
    /// </summary>
    public static string GetColorNameByType(int colorId)
    {
        if (colorId <= 0)
        {
            return "special_box_bg";
        }
        return string.Format("special_box_{0}", colorId);
    }

    /// <summary>
    /// Material name (Resources/Materials) of a colour id.
    /// </summary>
    public static string GetColorMaterial(int colorId)
    {
        return GetColorNameByType(colorId);
    }

    /// <summary>
    /// Material name of a box from its prefab key, the "special_box_n" part of the key.
    /// </summary>
    public static string GetColorMaterial(string key)
    {
        const string BOX = "special_box_";
        int start = key != null ? key.LastIndexOf(BOX) : -1;
        if (start < 0)
        {
            return GetColorNameByType(0);
        }
        int end = start + BOX.Length;
        while (end < key.Length && char.IsLetterOrDigit(key[end]))
        {
            end++;
        }
        return key.Substring(start, end - start);
    }
    #endregion

    #region 对象
    /// <summary>
    /// Like UITools.GetChildComponent, but a path that is not found is searched again by its last
    /// name at any depth (car models nest their wheels).
    /// </summary>
    public static T GetChildComponent<T>(GameObject go, string path, bool isLog = true) where T : Component
    {
        if (go == null || string.IsNullOrEmpty(path) || go.transform.Find(path) != null)
        {
            return UITools.GetChildComponent<T>(go, path, isLog);
        }
        string name = path.Substring(path.LastIndexOf('/') + 1);
        Transform[] all = go.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i] != go.transform && all[i].name == name)
            {
                return all[i].GetComponent<T>();
            }
        }
        return UITools.GetChildComponent<T>(go, path, isLog);
    }

    public static void SetObjectActive(GameObject go, bool active)
    {
        UITools.setActive(go, active);
    }
    #endregion
}
