using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Rank tiers (json/DuanWei). A tier is reached at its exp; the tier for an exp total is the last
/// one whose exp it reaches.
/// </summary>
public class DuanWeiManager
{
    private static DuanWeiManager m_Manager;

    private SortedDictionary<int, DuanWeiData> _Dic = new SortedDictionary<int, DuanWeiData>();
    /// <summary>
    /// Ascending exp.
    /// </summary>
    private List<DuanWeiData> _Datas = new List<DuanWeiData>();

    public void InitDatas()
    {
        List<DuanWeiData> datas = TryInitDatas();
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                DuanWeiData data = datas[i];
                if (data != null && !_Dic.ContainsKey(data.id))
                {
                    _Dic.Add(data.id, data);
                    _Datas.Add(data);
                }
            }
        }
        _Datas.Sort((a, b) => a.exp.CompareTo(b.exp));
    }

    List<DuanWeiData> TryInitDatas()
    {
        TextAsset txtAsset = Resources.Load("json/DuanWei") as TextAsset;
        if (txtAsset != null)
        {
            string jsonData = txtAsset.text;
            if (!string.IsNullOrEmpty(jsonData))
            {
                return JsonMapper.ToObject<List<DuanWeiData>>(jsonData);
            }
        }
        return null;
    }

    /// <summary>
    /// Exp below the lowest tier still gives the lowest tier; null only when no tiers are loaded.
    /// </summary>
    public DuanWeiData GetDataByExp(int exp)
    {
        DuanWeiData result = null;
        for (int i = 0; i < _Datas.Count; i++)
        {
            if (result != null && exp < _Datas[i].exp)
            {
                break;
            }
            result = _Datas[i];
        }
        return result;
    }

    public DuanWeiData GetDataById(int id)
    {
        DuanWeiData data;
        _Dic.TryGetValue(id, out data);
        return data;
    }

    public static DuanWeiManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new DuanWeiManager();
        }
        return m_Manager;
    }
}

public class DuanWeiData
{
    public int id;//段位ID
    public string name;//段位名
    public string icon;//段位图标
    public int exp;//达到此段位所需经验

    public string GetName()
    {
        return StringManager.GetInstance().GetValue(name);
    }
}
