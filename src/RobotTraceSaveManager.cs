/*
 * Keeps race traces used for robot and other-player runs. At construction it loads a JSON list
 * from Resources and groups it into lists by map id. Each save replaces the entry with the same id
 * in its map's list and then rewrites every map's traces to one JSON file. It also keeps snapshots
 * of the state before death by order id, and the traces of matched players numbered from order id
 * 2. Access goes through getInstance, which creates the single instance on first use.
 */
using LitJson;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class RobotTraceSaveManager
{
    private static RobotTraceSaveManager instance;

    private string DATA_FILE_PATH;

    /// <summary>
    /// 机器人数据缓存Map每个关卡都有多个数据
    /// </summary>
    private Dictionary<int, List<RobotTraceData>> dataDic;

    /// <summary>
    /// /死亡前连续状态数据
    /// </summary>
    private Dictionary<int, DieKeepData> dieBeforeData;
  
    /// <summary>
    /// 匹配进来的其他玩家的行为数据
    /// </summary>
    private Dictionary<int, MatchingPlayerData> matchingOtherDict;

    private RobotTraceSaveManager()
    {
        // The file is under Assets/Resources, so the save path and the
        // Resources.Load("json/RobotDataTrace") call below point at the same asset when running in
        // the editor.
        DATA_FILE_PATH = Application.dataPath + "/Resources/json/RobotDataTrace.json";

        dataDic = new Dictionary<int, List<RobotTraceData>>();

        TextAsset ta = Resources.Load("json/RobotDataTrace") as TextAsset;
        if (ta != null)
        {
            List<RobotTraceData> oldList = JsonMapper.ToObject<List<RobotTraceData>>(ta.text);
            // Groups traces by map id, keeping the file's order within each map.
            foreach (var dataItem in oldList)
            {
                List<RobotTraceData> mapList = null;
                dataDic.TryGetValue(dataItem.mapId, out mapList);
                if(mapList == null)
                {
                    mapList = new List<RobotTraceData>();
                    dataDic.Add(dataItem.mapId, mapList);
                }
                mapList.Add(dataItem);
            }
        }

        dieBeforeData = new Dictionary<int, DieKeepData>();
        matchingOtherDict = new Dictionary<int, MatchingPlayerData>(4);
    }

    public void putDieBeforeData(int orderId, DieKeepData data){
        // Replaces any earlier snapshot for the same order id.
        dieBeforeData[orderId] = data;
    }
    
    public DieKeepData getDieBeforeData(int orderId){
        DieKeepData data;
        // Returns the type's default value when no snapshot is stored for the order id.
        dieBeforeData.TryGetValue(orderId,out data);
        return data;
    }

    public static RobotTraceSaveManager getInstance()
    {
        if (instance == null)
        {
            instance = new RobotTraceSaveManager();
            return instance;
        }
        return instance;
    }

    /// <summary>
    /// 获取指定地图的机器人数据
    /// </summary>
    /// <param name="mapId"></param>
    /// <returns></returns>
    public List<RobotTraceData> getRobotTraceDataListByMapId(int mapId)
    {
        List<RobotTraceData> list;
        // Returns the cached list itself, or null for a map with no traces.
        dataDic.TryGetValue(mapId, out list);
        return list;
    }

    /// <summary>
    /// 取其他玩家数据
    /// </summary>
    public void setOtherPlayerOperateArr(MatchingPlayerData[] operateArr)
    {
        // Null or empty input returns early and keeps the previous matched players; otherwise the
        // old set is cleared first.
        if (operateArr == null || operateArr.Length == 0)
        {
             return;
        }
        // Matched players get order ids from 2 upward, e.g. three players get 2, 3 and 4.
        int orderId = 2;
        matchingOtherDict.Clear();
        foreach (MatchingPlayerData playerData in operateArr)
        {
            // Each player's operate string is parsed into a trace once here, so later lookups do
            // not parse again.
            RobotTraceData data = JsonMapper.ToObject<RobotTraceData>(playerData.GetOperate());
            playerData.data = data;
            matchingOtherDict.Add(orderId++, playerData);
        }
    }

    /// <summary>
    /// 取其他玩家数据
    /// </summary>
    public Dictionary<int, MatchingPlayerData> getOtherPlayerOperateDict(){
        return matchingOtherDict;
    }
  

    /// <summary>
    /// 取其他玩家机器人轨迹数据，只加载一次（一般用于玩家Enter时取数据）
    /// </summary>
    /// <returns>The matching player data by order id.</returns>
    public RobotTraceData getMatchingRobotTraceByOrderId(int orderId)
    {
       
        // Returns null when the order id is unknown or the player's trace did not parse.
        if(matchingOtherDict.ContainsKey(orderId))
        {
            if (matchingOtherDict[orderId].data == null)
            {
                return null;
            }
            return matchingOtherDict[orderId].data;
        }

        return null;
    }

    /// <summary>
    /// Saves the robot trace data.
    /// </summary>
    /// <param name="data">Data.</param>
    public void saveRobotTraceData(RobotTraceData data)
    {
        if (!File.Exists(DATA_FILE_PATH))
        {
            // Creates an empty file and closes the handle, so the file exists before the full
            // rewrite below.
            File.Create(DATA_FILE_PATH).Close();
        }

        List<RobotTraceData> list;
        dataDic.TryGetValue(data.mapId,out list);
        if(list == null)
        {
            list = new List<RobotTraceData>();
            dataDic.Add(data.mapId,list);
        }
        else
        {
            // The placeholder has id 0 and means "not found", so a stored trace with id 0 is never
            // removed and a new id-0 trace is added beside it.
            RobotTraceData sameIdData = new RobotTraceData();
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if(item.id == data.id)
                {
                    sameIdData = item;
                    break;
                }
            }
            if(sameIdData.id!=0)
            {
                list.Remove(sameIdData);
            }
        }

        // The new or replacing trace goes to the end of its map's list.
        list.Add(data);

        // Flattens every map's list in dictionary order; the whole file is rewritten on each save,
        // not just one map.
        var allData = new List<RobotTraceData>();
        foreach (var item in dataDic.Values)
        {
            allData = allData.Concat(item).ToList();
        }

        string json = JsonMapper.ToJson(allData);
        File.WriteAllText(DATA_FILE_PATH, json, System.Text.Encoding.UTF8);
        Debug.Log("保存机器人数据成功,Count:" + allData.Count);
    }


}

/// <summary>
/// 机器人参赛数据
/// </summary>
public class RobotTraceData
{
    /// <summary>
    /// 序号
    /// </summary>
    public int id;

    /// <summary>
    /// 地图ID
    /// </summary>
    public int mapId;

    /// <summary>
    /// 小车ID
    /// </summary>
    public int carId;

    /// <summary>
    /// 复活次数
    /// </summary>
    public int revive;

    /// <summary>
    /// 完成时间
    /// </summary>
    public int costTime;

    /// <summary>
    /// 追踪数据
    /// </summary>
    public List<EventPart> traceList;

    /// <summary>
    /// 道具集合
    /// </summary>
    public string[] buffArr;

    /// <summary>
    /// 记录时间
    /// </summary>
    public int recordTime;

    /// <summary>
    /// Parameterless constructor used when JsonMapper builds traces from JSON.
    /// </summary>
    public RobotTraceData()
    {
        
    }

    public RobotTraceData(int id, int mapId, int carId, int revive, int costTime, List<EventPart> traceList, string[] buffArr, int recordTime)
    {
        this.id = id;
        this.mapId = mapId;
        this.carId = carId;
        this.revive = revive;
        this.costTime = costTime;
        this.traceList = traceList;
        this.buffArr = buffArr;
        this.recordTime = recordTime;
    }
}

/// <summary>
/// 每个操作事件
/// </summary>
public struct  EventPart
{
    /// <summary>
    /// 时间
    /// </summary>
    public int c;
    /// <summary>
    /// 类型
    /// </summary>
    public int t;
    /// <summary>
    /// 坐标X
    /// </summary>
    public string x;
    /// <summary>
    /// 坐标Z
    /// </summary>
    public string z;

    /// <summary>
    /// A struct constructor must assign every field, so the coordinates start as empty strings.
    /// </summary>
    public EventPart(int c,int t){
        this.c = c;
        this.t = t;
        this.x = "";
        this.z = "";
    }
}
