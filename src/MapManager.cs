/*
 * Loads map definitions from the json/map resource and tracks each map's progress (stars, open
 * flag and watch time) in MapInfo records keyed by id. InitDatas must run first: it fills the id
 * table, the groups by belong_to and the runs of maps ending at a car-awarding map, which the
 * lookups here depend on. Progress arrives through the sign-in, star, watch-time and GM update
 * methods, which re-evaluate open flags and the max open id. The star, watch-time and GM paths
 * then hand the whole set to PlayerManager, while sign-in hands it to SDKManager.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

public class MapManager
{
    private static               MapManager m_Manager;

    /// <summary>
    /// Maps grouped by belong_to; maps with belong_to 0 are left out, so GetRandomMapIdByMatchId
    /// finds nothing for group 0.
    /// </summary>
    private SortedDictionary<int, List<MapData>> _DuanWeiMapDic = new SortedDictionary<int, List<MapData>>();
    /// <summary>
    /// Map definitions by id, iterated in ascending id order; on duplicate ids the first loaded
    /// entry is kept.
    /// </summary>
    private SortedDictionary<int, MapData>       _Dic           = new SortedDictionary<int, MapData>();

    /// <summary>
    /// Every loaded definition in file order, duplicates included; InitialMapInfos builds its
    /// default records from this list.
    /// </summary>
    private List<MapData> _MapDatas = new List<MapData>();


    /// <summary>
    /// Player progress by id; ascending key order makes the first value the lowest id, which
    /// GetFirstMapInfo and the index lookups rely on.
    /// </summary>
    private SortedDictionary<int, MapInfo> _MapInfos           = new SortedDictionary<int, MapInfo>();
    /// <summary>
    /// Consecutive runs of maps in id order, each ending at a map whose carid resolves to a card;
    /// built by CheckMapByCar and read by GetLockDesc.
    /// </summary>
    private List<List<MapData>> _MapLockCarList = new List<List<MapData>>();
    /// <summary>
    /// Map ids already handed out by GetRandomMapIdByMatchId, so repeated draws avoid them until
    /// ClearRandomMapIds.
    /// </summary>
    public  List<int> _TempRandomMapIds                        = new List<int>();



    /// <summary>
    /// Highest open map id as last computed; UpdataMaxMapId recounts it from the open flags, while
    /// the watch-time and GM paths set it directly.
    /// </summary>
    public  int                  _MaxMapId;


    /// <summary>
    /// Index is a position in the ascending-id order built by GetMapInfos; out-of-range indexes
    /// return null.
    /// </summary>
    public MapInfo GetDataByIndex(int index)
    {
        List<MapInfo> list = this.GetMapInfos();
        if (list == null)
        {
            return null;
        }
        if (index < 0 || index >= list.Count)
        {
            return null;
        }
        return list[index];
    }

    /// <summary>
    /// Linear search over the same ascending-id order GetDataByIndex uses, so the two are inverses;
    /// returns -1 when the id has no progress record.
    /// </summary>
    public int GetIndexById(int id)
    { 
        List<MapInfo> list=this.GetMapInfos();
        if(list!=null && list.Count>0)
        {
            for (int i = 0; i < list.Count; i++ )
            {
                if (list[i] != null)
                {
                    if (list[i].id == id)
                    {
                        return i;
                    }
                }
            }
        }       
        return -1;
    }

    /// <summary>
    /// Returns a new list each call, so callers can reorder or shrink it without touching the
    /// dictionary, though the MapInfo objects inside are shared.
    /// </summary>
    public List<MapInfo> GetMapInfos()
    {
        if (_MapInfos == null)
        {
            _MapInfos = new SortedDictionary<int, MapInfo>();
        }
        return new List<MapInfo>(_MapInfos.Values);

    }


    public MapInfo GetMapInfoById(int id)
    {
        if (_MapInfos.ContainsKey(id))
        {
            return _MapInfos[id];
        }
        return null;
    }

    //根据ID获得关卡星星
    public int GetStarById(int id)
    {
        MapInfo info = GetMapInfoById(id);
        if (info != null)
        {

            return info.s;      
        }
        return 0;
    }



    /// <summary>
    /// Lowest-id progress record, or null when none exist.
    /// </summary>
    public MapInfo GetFirstMapInfo()
    {
        List<MapInfo> list = new List<MapInfo>(_MapInfos.Values);
        if (list != null && list.Count > 0)
        {
            return list[0];
        }
        return null;
    }


    /// <summary>
    /// Call between rounds of draws to let GetRandomMapIdByMatchId hand out previously drawn maps
    /// again.
    /// </summary>
    public void ClearRandomMapIds()
    {
        if (_TempRandomMapIds == null)
        {
            _TempRandomMapIds = new List<int>();
        }
        _TempRandomMapIds.Clear();
    }

    /// <summary>
    /// Draws a random open map from group id, skipping excludeMapId and any map already drawn since
    /// ClearRandomMapIds. Example: the group holds 3, 4 and 5, map 4 was drawn and 5 is excluded,
    /// so 3 is returned and recorded if it is open. Returns -1 when the group is missing or nothing
    /// qualifies.
    /// </summary>
    public int GetRandomMapIdByMatchId(int id,int excludeMapId=0)
    {
        List<MapData> list = new List<MapData>();
        List<MapInfo> optionalList = new List<MapInfo>();
        if (_DuanWeiMapDic.ContainsKey(id))
        {
            list = _DuanWeiMapDic[id];
        }
        if (list != null && list.Count>0)
        {
           for(int i=0;i<list.Count;i++)
           {
               if(list[i]!=null)
               {
                   bool isHave = false;
                   if (_TempRandomMapIds != null && _TempRandomMapIds.Count > 0)
                   {
                       for (int j = 0; j < _TempRandomMapIds.Count; j++)
                       {
                           if (_TempRandomMapIds[j] == list[i].id)
                           {
                               isHave = true;
                               break;
                           }
                       }
                   }
                   if (!isHave&&excludeMapId!=list[i].id)
                   {
                       MapInfo info = GetMapInfoById(list[i].id);
                       // Only maps the player has opened become candidates.
                       if (info.IsOpen())
                       {
                           optionalList.Add(info);
                       }                  
                   }
               }
           }

           if (optionalList != null && optionalList.Count > 0)
           {
               int maxIndex = optionalList.Count - 1;
               // Integer Random.Range excludes its upper bound, so maxIndex + 1 makes every
               // candidate reachable.
               int randomIndex = UnityEngine.Random.Range(0, maxIndex + 1);
               MapInfo info = optionalList[randomIndex];
               bool isHave = false;
               if (_TempRandomMapIds != null && _TempRandomMapIds.Count > 0)
               {
                   for (int k = 0; k < _TempRandomMapIds.Count; k++)
                   {

                       if (_TempRandomMapIds[k] == info.id)
                       {
                           isHave = true;
                           break;
                       }
                   }
               }

               if (!isHave)
               {
                   // Recording the draw is what keeps later calls from returning the same map.
                   _TempRandomMapIds.Add(info.id);
               }
               return info.id;
           }
        
        }

        return -1;
    }

    /// <summary>
    /// Returns the map the player can play next. When id has a record with at least one star and
    /// its next_id is a defined map, that next map is returned; otherwise id itself. Example: id 5
    /// with 2 stars and next_id 6 defined gives 6. An id without a record falls back to the
    /// lowest-id map, or to -1 with an error log when there are no records.
    /// </summary>
    public int GetCanPlayMapMaxIdByMaxOpenId(int id)
    {
        int mapId = -1;
        MapInfo info = MapManager.GetInstance().GetMapInfoById(id);
        if (info == null)
        {
            MapInfo firstInfo = MapManager.GetInstance().GetFirstMapInfo();
            if (firstInfo == null)
            {
                Debug.LogError("没有填写关卡数据");
                return -1;
            }
            mapId = firstInfo.GetMapId();
        }
        else
        {
            mapId = id;

            if (info.s >= 1)
            {
                MapData mapData = MapManager.GetInstance().GetMapDataByID(id);
                if (mapData != null)
                {
                    int canPlayID = mapData.next_id;

                    if (MapManager.GetInstance().GetMapDataByID(canPlayID) != null)
                    {
                        mapId = canPlayID;
                    }
                }
            }
        }
        return mapId;
    }

    /// <summary>
    /// Builds the text saying how many more maps must be cleared to unlock the car at the end of
    /// the run containing id. Example: run [3, 4, 5] with map 5 closed and id 3 gives 3 - 1 - 0 =
    /// 2. Returns an empty string when id is in no run or the run's last map is already open.
    /// </summary>
    public string GetLockDesc(int id)
    {
        int index = -1;
        List<MapData> list = null;
        bool isLock = false;
        List<List<MapData>> lockList = new List<List<MapData>>(_MapLockCarList);
        if (lockList != null && lockList.Count > 0)
        {
            for (int i = 0; i < lockList.Count; i++)
            {
                bool found = false;
                List<MapData> run = lockList[i];
                if (run != null && run.Count>0)
                {
                    for(int j=0;j<run.Count;j++)
                    {
                        if (run[j] != null)
                        {
                            if (run[j].id ==id)
                            {
                                index = j;
                                found = true;
                                list = run;
                                isLock = true;
                                // The run counts as unlocked once its final, car-awarding map is
                                // open.
                                if (list != null && list.Count > 0 && MapManager.GetInstance().GetMapInfoById(list[list.Count - 1].id).IsOpen())
                                {
                                    isLock = false;
                                    break;
                                }
                                break;

                            }
                        
                        }
                    }
                
                }
                if (found)
                {
                    break;
                }
            }
        }

        if (isLock)
        {          
            return string.Format(StringManager.GetInstance().GetValue("txt_zaiyingxiayiguanjiesuocar"), ClientTools.getNumStr(list.Count - 1 - index));           
        }

        return "";
    }


    /// <summary>
    /// Builds a closed, zero-star, zero-time record for each loaded definition; the list is not
    /// stored here, so the caller decides where it goes.
    /// </summary>
    public List<MapInfo> InitialMapInfos()
    {
        List<MapInfo> list = new List<MapInfo>();

        if (_MapDatas != null && _MapDatas.Count > 0)
        {
            for (int i = 0; i < _MapDatas.Count; i++)
            {
                MapData data = _MapDatas[i];
                if (data != null)
                {
                    MapInfo info = new MapInfo(data.id, 0, 0);
                    info.io = false;
                    list.Add(info);
                }
            }
        }

        return list;
    }

    //签到开关解锁车处理关卡
    public void OnUpdataMaxMapIdBySignin(List<MapInfo> list,int chuangGuanMaxId)
    {
        _MaxMapId = chuangGuanMaxId;
        _MapInfos.Clear();
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                MapInfo info = list[i];
                if (info != null)
                {
                    if (GetMapDataByID(info.id) == null)
                    {
                        continue;
                    }
                    if (_MapInfos.ContainsKey(info.id))
                    {
                        _MapInfos[info.id] = info;
                    }
                    else
                    {
                        _MapInfos.Add(info.id, info);
                    }
                }
            }
        }
        List<MapData> datalist = new List<MapData>(_Dic.Values);
        if (datalist != null && datalist.Count > 0)
        {
            for (int j = 0; j < datalist.Count; j++)
            {
                if (datalist[j] != null)
                {
                    int id = datalist[j].id;
                    if (!_MapInfos.ContainsKey(id))
                    {
                        MapInfo newInfo = new MapInfo(id, 0, 0);                        
                        _MapInfos.Add(newInfo.id, newInfo);
                    }
                }
            }
        }

        // The lowest-id map is forced open so the player has a playable map whenever any map is
        // defined.
        MapInfo firstInfo = GetFirstMapInfo();
        if (firstInfo != null && !firstInfo.IsOpen())
        {
            _MapInfos[firstInfo.id].io = true;
        }

        // The max id is recomputed from what is open, so a passed chuangGuanMaxId that disagrees
        // with the open state is replaced.
        UpdataMaxMapId(false);//用于防止后台修改玩家数据
        // The sign-in path hands the rebuilt dictionary itself to SDKManager and does not save
        // through PlayerManager.
        SDKManager.GetInstance().SetMap(_MapInfos);
    }

    /// <summary>
    /// Adds time to the map's accumulated wt and re-evaluates its open flag against the star total;
    /// an unknown id gets a new record and an error log. Example: wt 2 plus time 1 reaches the
    /// default requirement of 3, which opens the map.
    /// </summary>
    public void OnUpdataMapInfoByIdAndTime(int newId,int time,bool issave=true)
    {
      if (_MapInfos.ContainsKey(newId))
      {
         _MapInfos[newId].UpdataMapOpenByWatchTVTime(_MapInfos[newId].wt + time, GetAllStar());
      }
      else
      {
          MapInfo info = new MapInfo(newId, 0, 0);
          info.UpdataMapOpenByWatchTVTime(time, GetAllStar());
          _MapInfos.Add(newId, info);
          Debug.LogError("数据错误");
      }
      if (_MapInfos.ContainsKey(newId))
      {
          MapInfo info = _MapInfos[newId];
          if (info != null)
          {
              // Only raises _MaxMapId here, without the full recount that UpdataMaxMapId does.
              if (info.IsOpen() && newId > _MaxMapId)
              {
                  _MaxMapId = newId;
              }
          }
      }
      // Saves every record and the max id, then notifies SendEventManager of the map that was
      // updated.
      PlayerManager.GetInstance().SetMapInfosAndMaxMapId(new List<MapInfo>(_MapInfos.Values), _MaxMapId, issave);
      SendEventManager.GetInstance().OnMapOpenWhatchTVSucc(newId);
    }

    /// <summary>
    /// Once a map is open with 3 stars, grants each unowned card whose unlock rule is PassLevel and
    /// whose value names this map.
    /// </summary>
    private void UpdataCarIdByOpenMap(int id)
    {
        MapInfo info = GetMapInfoById(id);

        if (info == null)
        {
            return;
        }

        if (info.IsOpen() && info.s >= 3)
        {
            foreach (CardData card in CarManager.GetInstance()._CardDatasDic.Values)
            {
                if (card != null)
                {

                    if (!CarManager.GetInstance().GetCardInfoByID(card.id).IsHave())
                    {
                        if (card.unlock_state == (int)CommonEnum.CardState.PassLevel)
                        {
                            if (card.value == id)
                            {
                                CarManager.GetInstance().UpdataCarsByInfo(card.id, true, 0, true, true);
                            }
                        }
                    }
                }
            }
        }       
    }

    /// <summary>
    /// Records a better star count and cascades the open state; a star count not above the stored
    /// one returns at once with nothing saved. Example: stored 1 and new 3 updates the record and
    /// may grant its car. It then opens following maps and recomputes the max id before saving.
    /// </summary>
    public void OnUpdataMapInfoByIdAndStar(int newId,int star,bool issave=false)
    {
        if (_MapInfos.ContainsKey(newId))
        {
            int oldStar = _MapInfos[newId].s;
            if (star > oldStar)
            {
                _MapInfos[newId].s = star;
                // GetAllStar sums only open maps, so the new stars count toward this map's own
                // threshold only if it was already open.
                _MapInfos[newId].UpdataMapOpen(GetAllStar());
                UpdataCarIdByOpenMap(newId);
            }
            else
            {
                return;
            }
        }
        else
        {
            MapInfo info=new MapInfo(newId,star,0);
            // The new record is not yet in the dictionary here, so its own stars are missing from
            // the total it is checked against.
            info.UpdataMapOpen(GetAllStar());
            _MapInfos.Add(newId, info);
            UpdataCarIdByOpenMap(newId);
        }
        // Order matters: the next map is opened by star total first, then the sweep re-checks each
        // open starred map's successor, and only then is the max id recounted from the updated
        // flags.
        UpdataNextMapOpen(newId,GetAllStar());
        OnCheckMapOpen();
        UpdataMaxMapId(false);
        PlayerManager.GetInstance().SetMapInfosAndMaxMapId(new List<MapInfo>(_MapInfos.Values), _MaxMapId,issave);  

    }

    /// <summary>
    /// One pass in ascending id order: for each open map with at least one star, its closed
    /// successor is re-evaluated by star total or watch time.
    /// </summary>
    private void OnCheckMapOpen()
    {
        int allStar = GetAllStar();
        if (_MapInfos != null && _MapInfos.Keys.Count > 0)
        {
            foreach (MapInfo info in _MapInfos.Values)
            {
                if (info != null)
                {
                    MapData mapData = info.GetData();
                    if (mapData != null)
                    {
                        if (info.IsOpen() && info.s >= 1)
                        {
                            int id = mapData.next_id;
                            MapInfo nextInfo = GetMapInfoById(id);
                            if (nextInfo != null)
                            {
                                if (!nextInfo.IsOpen())
                                {
                                    nextInfo.UpdataMapOpen(allStar);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the map after mapid when the star total reaches its open_star. Unlike
    /// MapInfo.UpdataMapOpen, it ignores watch time and never closes a map. A missing definition, a
    /// missing record or an already open successor leaves everything unchanged.
    /// </summary>
    private void UpdataNextMapOpen(int mapid,int allstar)
    {
        
        MapData data = GetInstance().GetMapDataByID(mapid);
        
        if (data == null)
        {
            return;
        }
        int next = data.next_id;
        MapData nextData = GetInstance().GetMapDataByID(next);
        
        if (nextData == null)
        {
            return;
        }

        MapInfo nextInfo = GetInstance().GetMapInfoById(next);
        if (nextInfo != null)
        {
            if (nextInfo.io)
            {
                return;
            }
        }

        if (allstar >= nextData.open_star)
        {
            if (_MapInfos.ContainsKey(next))
            {
                _MapInfos[next].io = true;
            }
        }

    }

    /// <summary>
    /// Recounts _MaxMapId as the largest open id above 0, leaving 0 when none is open. Example:
    /// open ids 1, 2 and 4 give 4, since keys come in ascending order and the last open one wins.
    /// It saves only when issave is set and the new value is above 0.
    /// </summary>
    private void UpdataMaxMapId(bool issave)
    {
        _MaxMapId = 0;
        int newMaxMapId=0;
        foreach (int  key in _MapInfos.Keys)
        {
            if (_MapInfos[key] != null)
            {
                if (_MapInfos[key].IsOpen())
                {
                    if (key > _MaxMapId)
                    {
                        newMaxMapId = key;
                    }
                }
            }
        }
        if (newMaxMapId >_MaxMapId)
        {
            _MaxMapId = newMaxMapId;
            if (issave)
            {
                PlayerManager.GetInstance().SetMapInfosAndMaxMapId(GetMapInfos(), _MaxMapId, true);
            }
        }
    }

    /// <summary>
    /// Sets progress directly: every record with id up to mapid gets 3 stars and opens, later ones
    /// get 0 stars and close, and all watch times reset. _MaxMapId is assigned before the
    /// definition check, so it holds mapid even when an undefined mapid returns early.
    /// </summary>
    public void OnUpdataMapInfoByGM(int mapid,bool issave)
    {
        _MaxMapId = mapid;
        
         if (GetInstance().GetMapDataByID(mapid) == null)
         {
             return;
         }
         foreach (int key in _MapInfos.Keys)
         {

             if (key <= mapid)
             {
                 _MapInfos[key].s = 3;
                 _MapInfos[key].io = true;
             }
             else
             {
                 _MapInfos[key].s = 0;
                 _MapInfos[key].io = false;
             }  
             _MapInfos[key].wt = 0;
         }      

        PlayerManager.GetInstance().SetMapInfosAndMaxMapId(new List<MapInfo>(_MapInfos.Values), _MaxMapId,issave);  
    }
    

    /// <summary>
    /// Total stars over open maps only; stars on closed maps do not count.
    /// </summary>
    public int GetAllStar()
    {
        int allStar = 0;
        List<MapInfo> infoList = this.GetMapInfos();
        if (infoList != null && infoList.Count > 0)
        {
            for (int i = 0; i < infoList.Count; i++)
            {
                if (infoList[i] != null)
                {
                    if (infoList[i].IsOpen())
                    {
                        allStar += infoList[i].s;
                    }
                    
                }
            }
        }
        return allStar;
    }

    /// <summary>
    /// Returns the definitions from zero-based position index to the end, in ClientTools.onSort
    /// order; an index past the end gives an empty list.
    /// </summary>
    public List<MapData > GetMapDatasByFirstIndex(int index)
    {
        List<MapData> list = new List<MapData>();
        List<MapData> tempList = new List<MapData>(_Dic.Values);
        tempList = ClientTools.onSort(tempList);

        if (tempList != null)
        {
            for (int i = index; index <= i && i <= tempList.Count - 1; i++)
            {
                list.Add(tempList[i]);
            }
        }

        return list;
    }

    /// <summary>
    /// Index is one-based here: 1 returns the first definition in ClientTools.onSort order, and 0
    /// or anything past the count returns null.
    /// </summary>
    public MapData GetMapByIndex(int index)
    {

        List<MapData> tempList = new List<MapData>(_Dic.Values);
        tempList = ClientTools.onSort(tempList);
        if (tempList != null)
        {
            int listIndex= index - 1;
            if (0 <= listIndex && listIndex <= tempList.Count - 1)
            {
                return tempList[listIndex];
            }
        }
        return null;
    }

    public MapData GetMapDataByID(int key)
    {
        if(_Dic.ContainsKey(key))
        {
            MapData data=_Dic[key];
            if(data!=null)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Loads the definitions into the id table, the belong_to groups and the flat list, then builds
    /// the car runs; call this before any lookup. Calling it again appends to the flat list and
    /// groups, while the id table keeps its first entries.
    /// </summary>
    public void InitDatas()
    {
        List<MapData> datas = TryInitDatas();

        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i] != null)
                {
                    MapData data = datas[i];
                    if (!_Dic.ContainsKey(data.id))
                    {
                        _Dic.Add(data.id, data);
                    }

                    if (data.belong_to != 0)
                    {
                        if (!_DuanWeiMapDic.ContainsKey(data.belong_to))
                        {
                            List<MapData> newList=new List<MapData>();
                            newList.Add(data);
                            _DuanWeiMapDic.Add(data.belong_to, newList);
                        }
                        else
                        {
                            _DuanWeiMapDic[data.belong_to].Add(data);
                        }
                    }
                    _MapDatas.Add(data);
                }
            }
        }

        // Runs are built from the car data CarManager resolves at the moment this is called.
        CheckMapByCar();
    }
    /// <summary>
    /// Walks definitions in ascending id order, collecting maps into a run and closing it at each
    /// map whose carid CarManager resolves. Example: ids 1 to 5 with cars on 2 and 5 give runs [1,
    /// 2] and [3, 4, 5]. Maps after the last car map join no run.
    /// </summary>
    void CheckMapByCar()
    {
        List<List<MapData>> runs = new List<List<MapData>>();
        List<MapData> run = new List<MapData>();
        List<MapData> maps = new List<MapData>(_Dic.Values);
        if (maps != null && maps.Count > 0)
        {
            for (int i = 0; i < maps.Count; i++)
            {
                if (maps[i] != null)
                {
                   int carId= maps[i].carid;
                   CardData carData = CarManager.GetInstance().GetDataById(carId);
                   run.Add(maps[i]);
                   if (carData != null)
                   {
                       runs.Add(run);
                       run = new List<MapData>();
                   }
                }
            }
        } 
        _MapLockCarList.Clear();
        _MapLockCarList.AddRange(runs);
    }




    /// <summary>
    /// Returns null when the json/map resource is missing or its text is empty.
    /// </summary>
    List<MapData> TryInitDatas()
    {
        TextAsset txtAsset = Resources.Load("json/map") as TextAsset;
        if (txtAsset != null)
        {
            string jsonData = txtAsset.text;
            if (!string.IsNullOrEmpty(jsonData))
            {
                return JsonMapper.ToObject<List<MapData>>(jsonData);
            }
        }
        return null;
    }

    public void Clear()
    { 
      
    }

    
    public static MapManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new MapManager();
        }
        return m_Manager;
    }



  
  
}



/// <summary>
/// Per-player progress for one map: stars, open flag and accumulated wt, with lookups of its
/// definition through MapManager.
/// </summary>
public class MapInfo
{
   public int id;//地图ID
   public bool io;//是否开放
   public int s;//获得星星数量
   public int wt;//解锁地图所需要的观看视频时间

   public MapInfo()
   {
       
   }
   public MapInfo(int id,int star,int time=0)
   {
       this.id = id;
       s = star;
       wt = time;
       io = false;
   }
   /// <summary>
   /// Opens the map when it is defined and either the star total reaches open_star or wt reaches
   /// the configured requirement (default 3); otherwise it closes the map, so this can also close
   /// one that was open. Example: open_star 10, total 7 and wt 3 opens; wt 2 closes.
   /// </summary>
   public void UpdataMapOpen(int allstar)
   {
       
       MapData data = GetData();
       if (data == null)
       {
           io = false;
           return;
       }

       if (allstar >= data.open_star)
       {
          
           io = true;
           return;
       }
       int needtime = GetNeedTime();
       if (wt >= needtime)
       {
           io = true;
           return;
       }

       io = false;

   }
   /// <summary>
   /// Replaces wt rather than adding to it, so callers pass the new total.
   /// </summary>
   public void UpdataMapOpenByWatchTVTime(int time,int allstar)
  {
      wt = time;
      UpdataMapOpen(allstar);
  }
   public bool IsOpen()
   {
       return io;
   }

   public MapData GetData()
   {
       return MapManager.GetInstance().GetMapDataByID(id);
   }
   public string GetResName()
   {
       MapData data = GetData();
       if (data != null)
       {
           return data.res;
       }

       return "";

   }

   public int GetMapLevel()
   {
       MapData data = GetData();
       if (data != null)
       {
           return data.num;
       }

       return -1;

   }

   public int GetMapId()
   {
       return id;
   }

   public int GetTotalLength()
   {
       MapData data = GetData();
       if (data != null)
       {
           return data.total_length;
       }
       return 0;
   }

   public string GetTotalLengthStr()
   {
       return ClientTools.GetDistanceStr(GetTotalLength());
   }  

   public string GetMusicName()
   {
       MapData data = GetData();
       if (data != null)
       {
           return data.music;
       }
       // Without a definition, the configured default track name is used, with an empty string as
       // its default.
       return ConstValueDataManager.GetInstance().GetStringValueEx("txt_default_play_music","");
   }



   public string GetBg()
   {
       MapData data = GetData();
       if (data != null)
       {
           return data.bg;
       }
       return "";
   }

   private int     GetNeedTime()
   {
       return ConstValueDataManager.GetInstance().GetIntValueEx("map_open_watchTV_time", 3);

   }

   /// <summary>
   /// Shows how many more views remain, the requirement minus wt, e.g. 3 - 1 = 2.
   /// </summary>
   public string GetWatchTVstr()
   { 
       int needtime = GetNeedTime();

       return string.Format(StringManager.GetInstance().GetValueEx("txt_guankanncishipinjiesuo", "观看{0}次视频解锁"), needtime - wt); 
   }

   public int GetCarId()
   {
       MapData data = GetData();
       if (data != null)
       {
           return data.carid;
       }
       return -1;
   }
   

}







/// <summary>
/// Static definition of one map loaded from json; each position string parses into a vector list
/// whose first entry is a position and second a rotation.
/// </summary>
public class MapData
{
    public int id;//地图唯一标识
    public int num;//地图的等级
    public string res;//prefab地图的资源地址
    public string sky;//天空盒id
    public string winsky;//结算天空盒id
    public string car1;//车1 的位置
    public string car2;//车2 的位置
    public string car3;//车3 的位置
    public string car4;//车4 的位置
    public string car5;//车5 的位置
    public string camera_pos_rotate;//摄像机位置和角度
    public int total_length;//总长度
    public int carid;//车的id
    public string music;//音乐名
    public string fog;//雾
    public string bg;//背景
    public string star;//获取星星规则
    public int belong_to;//属于什么段位 0为普通，1为新手 2为吃鸡
    public int money;//金币
    public string des;//描述
    public int open_star;//开启解锁的星星数量
    public int next_id;//下一关的ID

    /// <summary>
    /// Needs at least two parsed vectors; otherwise the position falls back to Vector3.zero.
    /// </summary>
    public Vector3 GetCameraPos()
    {
        List<Vector3> list=ClientTools.GetVector3ListByString(camera_pos_rotate);
        if(list!=null&&list.Count>=2)
        {
          return list[0];  
        }        
        return Vector3.zero;
    }
    /// <summary>
    /// The rotation fallback is Vector3.one, unlike the zero position fallback.
    /// </summary>
    public Vector3 GetCameraRot()
    {
        List<Vector3> list = ClientTools.GetVector3ListByString(camera_pos_rotate);
        if (list != null && list.Count >= 2)
        {
            return list[1];
        }
        return Vector3.one;

    }
    /// <summary>
    /// Reads car1 only; the fallback is Vector3.one for both this position reader and the rotation
    /// reader.
    /// </summary>
    public Vector3 GetCarPos()
    {
        List<Vector3> list = ClientTools.GetVector3ListByString(car1);
        if (list != null && list.Count >= 2)
        {
            return list[0];
        }
        return Vector3.one;

    }
    public Vector3 GetCarRot()
    {
        List<Vector3> list = ClientTools.GetVector3ListByString(car1);
        if (list != null && list.Count >= 2)
        {
            return list[1];
        }
        return Vector3.one;
    }
    /// <summary>
    /// Keys 1 to 5 match car1 to car5; a slot is left out when its string parses to fewer than two
    /// vectors, so the dictionary may hold fewer than five entries.
    /// </summary>
    public Dictionary<int,CarPosRotData> GetCarPosRotDatas()
    {
        Dictionary<int, CarPosRotData> dic=new Dictionary<int, CarPosRotData>();
        List<Vector3> car1List = ClientTools.GetVector3ListByString(car1);
        List<Vector3> car2List = ClientTools.GetVector3ListByString(car2);
        List<Vector3> car3List = ClientTools.GetVector3ListByString(car3);
        List<Vector3> car4List = ClientTools.GetVector3ListByString(car4);
        List<Vector3> car5List = ClientTools.GetVector3ListByString(car5);

       CarPosRotData data;
       if (car1List != null && car1List.Count >= 2)
       {
           data = new CarPosRotData(car1List[0], car1List[1]);
           dic.Add(1,data);
       }
       if (car2List != null && car2List.Count >= 2)
       {
           data = new CarPosRotData(car2List[0], car2List[1]);
           dic.Add(2, data);
       }
       if (car3List != null && car3List.Count >= 2)
       {
           data = new CarPosRotData(car3List[0], car3List[1]);
           dic.Add(3, data);
       }
       if (car4List != null && car4List.Count >= 2)
       {
           data = new CarPosRotData(car4List[0], car4List[1]);
           dic.Add(4, data);
       }
       if (car5List != null && car5List.Count >= 2)
       {
           data = new CarPosRotData(car5List[0], car5List[1]);
           dic.Add(5, data);
       }
       return dic;

    }



    public string GetDesc()
    { 
    
        // des is a string key resolved through StringManager, not display text.
        return StringManager.GetInstance().GetValue(des);
    }

    /// <summary>
    /// The star string is parsed into item structures through ClientTools.
    /// </summary>
    public List<ItemDataStruct> GetTaskList()
  {
      return ClientTools.GetItemDataStructs(star);
  }

   public  int GetOpenStar()
{
    return open_star;
}


}


/// <summary>
/// A position and rotation pair for one car slot.
/// </summary>
public class CarPosRotData
{
    public Vector3 _Pos;
    public Vector3 _Rot;
    public CarPosRotData()
    { 
    
    }
    public CarPosRotData(Vector3 p,Vector3 r)
    {
        _Pos=p;
        _Rot=r;
    }
}
