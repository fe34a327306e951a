using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Match tiers (json/Matching). A tier's maps are the maps whose belong_to is the tier id
/// (MapManager.GetRandomMapIdByMatchId); its prizes are listed by finishing rank.
/// </summary>
public class MatchingManager
{
    private static MatchingManager m_Manager;

    private SortedDictionary<int, MatchingData> _Dic = new SortedDictionary<int, MatchingData>();

    /// <summary>
    /// Players of the last matchmaking reply; replaced by a new list on every reply.
    /// </summary>
    public List<MatchingPlayerData> _Players = new List<MatchingPlayerData>();

    public void InitDatas()
    {
        List<MatchingData> datas = TryInitDatas();
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                MatchingData data = datas[i];
                if (data != null && !_Dic.ContainsKey(data.id))
                {
                    _Dic.Add(data.id, data);
                }
            }
        }
    }

    List<MatchingData> TryInitDatas()
    {
        TextAsset txtAsset = Resources.Load("json/Matching") as TextAsset;
        if (txtAsset != null)
        {
            string jsonData = txtAsset.text;
            if (!string.IsNullOrEmpty(jsonData))
            {
                return JsonMapper.ToObject<List<MatchingData>>(jsonData);
            }
        }
        return null;
    }

    /// <summary>
    /// Tiers in ascending id order.
    /// </summary>
    public List<MatchingData> GetDatas()
    {
        return new List<MatchingData>(_Dic.Values);
    }

    public MatchingData GetDataById(int id)
    {
        MatchingData data;
        _Dic.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// Entry i is the prize of rank i+1: _Id gold, _Num exp (negative for the losing ranks).
    /// </summary>
    public List<ItemDataStruct> GetPrizeDatas(int id)
    {
        MatchingData data = GetDataById(id);
        if (data != null)
        {
            return data.prize;
        }
        return null;
    }

    public void SetMatchingPlayers(IEnumerable<MatchingPlayerData> players)
    {
        _Players = players != null ? new List<MatchingPlayerData>(players) : new List<MatchingPlayerData>();
        SendEventManager.GetInstance().OnGetPiPeiPlayerListSucc();
    }

    /// <summary>
    /// The player needs the tier's ticket in gold; the ticket is what the losing ranks' prizes take.
    /// Picks an open map of the tier and opens the waiting room, which starts the race when full.
    /// </summary>
    public void OnEnterMatchingPlayer(int id)
    {
        MatchingData data = GetDataById(id);
        if (data == null)
        {
            return;
        }
        if (!PlayerManager.GetInstance().IsEnough(data.tiket, true))
        {
            return;
        }
        MapManager.GetInstance().ClearRandomMapIds();
        int mapId = MapManager.GetInstance().GetRandomMapIdByMatchId(id);
        if (MapManager.GetInstance().GetMapDataByID(mapId) == null)
        {
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_pipeimeiyouditu", "暂无可匹配的赛道"));
            return;
        }
        BattleManager.GetInstance()._CurMatchId = id;
        BattleManager.GetInstance().GamePatternType = CommonEnum.GamePatternType.PiPei;
        _Players = new List<MatchingPlayerData>();
        GameUIManager.GetInstance().ShowPanel("UIMatchingPlayer", mapId, data, new CommonDelegate.IntDelegate(OnMatchingSucc));
    }

    private void OnMatchingSucc(int mapId)
    {
        GameUIManager.GetInstance().ClosePanel("UIMatchingPlayer");
        if (ScenesManager.GetInstance()._CurSceneType != CommonEnum.SceneType.GamePlay)
        {
            GameUIManager.GetInstance().ClosePanel("UIMatching");
            GameUIManager.GetInstance().ClosePanel("UIMainMenu");
        }
        BattleManager.GetInstance().OnMatchingGameStart(mapId, BattleManager.GetInstance()._CurCarId);
    }

    public static MatchingManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new MatchingManager();
        }
        return m_Manager;
    }
}

public class MatchingData
{
    public int id;//匹配场ID，即地图的belong_to
    public string name;//名称
    public string res;//卡片图片
    public int tiket;//门票（金币）
    public int star;//难度星级
    public int mapid;//需要闯关模式开启的地图，0为不需要
    public int duanwei;//需要的最低段位ID，0为不需要
    public int min_grading;//匹配对手的段位范围
    public int max_grading;
    public List<ItemDataStruct> prize;//按名次的奖励：_Id金币，_Num经验

    public string GetName()
    {
        return StringManager.GetInstance().GetValue(name);
    }

    public int GetTicket()
    {
        return tiket;
    }

    public string GetRes()
    {
        return res;
    }

    public int GetStar()
    {
        return star;
    }

    /// <summary>
    /// The required map must be open in the single-player mode; desc tells which level opens it.
    /// </summary>
    public bool IsMapSucc(out string desc)
    {
        desc = "";
        MapData mapData = MapManager.GetInstance().GetMapDataByID(mapid);
        if (mapid <= 0 || mapData == null)
        {
            return true;
        }
        MapInfo info = MapManager.GetInstance().GetMapInfoById(mapid);
        if (info != null && info.IsOpen())
        {
            return true;
        }
        desc = string.Format(StringManager.GetInstance().GetValueEx("txt_pipeiditusuo", "闯关模式开启第{0}关后解锁"), mapData.num);
        return false;
    }

    /// <summary>
    /// desc states the rank requirement whether or not the player meets it.
    /// </summary>
    public bool IsDuanWeiSucc(out string desc)
    {
        DuanWeiData need = DuanWeiManager.GetInstance().GetDataById(duanwei);
        if (need == null)
        {
            desc = StringManager.GetInstance().GetValueEx("txt_pipeisuoyouduanwei", "所有段位均可参加");
            return true;
        }
        desc = string.Format(StringManager.GetInstance().GetValueEx("txt_pipeiduanweiyaoqiu", "段位要求：{0}"), need.GetName());
        return PlayerManager.GetInstance().GetDuanWeiId() >= need.id;
    }

    /// <summary>
    /// _Id and _Num are the lowest and highest rank ids of the opponents asked for.
    /// </summary>
    public ItemDataStruct GetLimitData()
    {
        return new ItemDataStruct(min_grading, max_grading);
    }
}
