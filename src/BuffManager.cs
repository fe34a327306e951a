using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Buff levels (json/Buff) and the player's level of each buff type, bought with gold and saved in
/// PlayerData.buffs. Each level row names the next level's id; the first level of a type is its
/// lowest id.
/// </summary>
public class BuffManager
{
    private static BuffManager m_Manager;

    private SortedDictionary<int, BuffData> _Dic = new SortedDictionary<int, BuffData>();
    /// <summary>
    /// Buff type to its first level.
    /// </summary>
    private SortedDictionary<int, BuffData> _FirstDic = new SortedDictionary<int, BuffData>();
    /// <summary>
    /// One entry per buff type of the table, in type order.
    /// </summary>
    private List<BuffInfo> _Infos = new List<BuffInfo>();

    public void InitDatas()
    {
        List<BuffData> datas = TryInitDatas();
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                BuffData data = datas[i];
                if (data != null && !_Dic.ContainsKey(data.id))
                {
                    _Dic.Add(data.id, data);
                }
            }
        }
        foreach (BuffData data in _Dic.Values)
        {
            if (!_FirstDic.ContainsKey(data.type))
            {
                _FirstDic.Add(data.type, data);
            }
        }
    }

    List<BuffData> TryInitDatas()
    {
        TextAsset txtAsset = Resources.Load("json/Buff") as TextAsset;
        if (txtAsset != null)
        {
            string jsonData = txtAsset.text;
            if (!string.IsNullOrEmpty(jsonData))
            {
                return JsonMapper.ToObject<List<BuffData>>(jsonData);
            }
        }
        return null;
    }

    /// <summary>
    /// Takes the saved levels; a saved level that is not a level of its type counts as none. The
    /// rebuilt list becomes the one PlayerData saves.
    /// </summary>
    public void onUpdateInfosByLoading(List<BuffInfo> list)
    {
        _Infos = new List<BuffInfo>();
        foreach (int type in _FirstDic.Keys)
        {
            int id = 0;
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null && list[i].type == type)
                    {
                        BuffData data = GetDataById(list[i].id);
                        if (data != null && data.type == type)
                        {
                            id = data.id;
                        }
                        break;
                    }
                }
            }
            _Infos.Add(new BuffInfo(type, id));
        }
        PlayerManager.GetInstance().SetPlayBuffInfos(_Infos);
    }

    public List<BuffInfo> GetInfos()
    {
        return new List<BuffInfo>(_Infos);
    }

    public BuffInfo GetInfoByType(int type)
    {
        for (int i = 0; i < _Infos.Count; i++)
        {
            if (_Infos[i].type == type)
            {
                return _Infos[i];
            }
        }
        return null;
    }

    public BuffData GetOneDataByType(int type)
    {
        BuffData data;
        _FirstDic.TryGetValue(type, out data);
        return data;
    }

    public BuffData GetDataById(int id)
    {
        BuffData data;
        _Dic.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// Sets the level of a type and hands the list to PlayerData; the caller saves the archive.
    /// </summary>
    public void onUpdateOneInfo(int type, int id)
    {
        BuffInfo info = GetInfoByType(type);
        if (info == null)
        {
            info = new BuffInfo(type, id);
            _Infos.Add(info);
        }
        info.id = id;
        PlayerManager.GetInstance().SetPlayBuffInfos(_Infos);
        SendEventManager.GetInstance().OnUpdateBuffType(type);
    }

    public static BuffManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new BuffManager();
        }
        return m_Manager;
    }
}

/// <summary>
/// One level of a buff. value is what the level adds in a race (see BUFF_TYPE).
/// </summary>
public class BuffData
{
    public int id;//等级ID
    public int type;//BUFF类型
    public int next;//下一等级ID，0为满级
    public string name;//名称
    public string des;//描述
    public int money;//购买此等级的金币
    public float value;//加成值

    public string GetName()
    {
        return StringManager.GetInstance().GetValue(name);
    }

    public string GetDes()
    {
        return StringManager.GetInstance().GetValue(des);
    }

    public int GetMoney()
    {
        return money;
    }
}

/// <summary>
/// The player's level of one buff type; id 0 means not bought.
/// </summary>
public class BuffInfo
{
    public int type;
    public int id;

    public BuffInfo()
    {
    }

    public BuffInfo(int type, int id)
    {
        this.type = type;
        this.id = id;
    }

    public BuffData GetData()
    {
        return BuffManager.GetInstance().GetDataById(id);
    }
}
