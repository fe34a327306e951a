/*
 * Loads shop entries from the JSON resource "json/Shop" into an ordered list and an id lookup, and
 * reports from PlayerManager's records how many times an entry was bought. InitDatas clears both
 * collections before reloading, so calling it again replaces earlier data. Every non-null entry
 * goes into _Datas, repeated ids included, while _Dic keeps the first entry for each id. The
 * shared instance is created on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
/// <summary>
/// 商城管理器。
/// </summary>
public class ShopManager{

    static ShopManager m_Manager;


    public List<ShopData> _Datas = new List<ShopData>();

    public SortedDictionary<int, ShopData> _Dic = new SortedDictionary<int, ShopData>();

    /// <summary>
    /// Returns _Num of the first player record whose _Id matches, or 0 when there are no records or
    /// none matches.
    /// </summary>
    public int GetBuyTime(int id)
    {
        List<ItemDataStruct> shops = PlayerManager.GetInstance().GetShops();
        if (shops != null && shops.Count > 0)
        {
            for (int i = 0; i < shops.Count; i++)
            {
                if (shops[i] != null && shops[i]._Id == id)
                {
                    return shops[i]._Num;
                }
            }
        }
        return 0;
    }
    public List<ShopData> GetDatas()
    {
        // Returns the live list itself, so changes made by callers show up here.
        return _Datas;
    }
    public void InitDatas()
    {
        _Datas.Clear();
        _Dic.Clear();
        List<ShopData> datas = TryInitDatas();
       
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {                
                if (datas[i] != null)
                {
                    ShopData data = datas[i];
                    if (!_Dic.ContainsKey(data.id))
                    {
                        _Dic.Add(data.id, data);
                    }
                    _Datas.Add(data);
                }
            }
        }
    }

    List<ShopData> TryInitDatas()
    {
        // Returns null when the asset is missing or its text is empty; otherwise LitJson maps JSON
        // keys onto ShopData's public fields.
        TextAsset shopJson = Resources.Load("json/Shop") as TextAsset;
        if (shopJson != null)
        {
            string text = shopJson.text;
            if (!string.IsNullOrEmpty(text))
            {
                return JsonMapper.ToObject<List<ShopData>>(text);
            }
        }
        return null;
    }
    /// <summary>
    /// 通过ID取得单个对象。
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ShopData GetDataById(int id)
    {
        if (_Dic.ContainsKey(id))
        {
            return _Dic[id];
        }
        return null;
    }

    public static ShopManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new ShopManager();
        }
        return m_Manager;
    }
}
