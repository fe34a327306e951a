/*
 * Keeps the local player's settings and race records in Unity PlayerPrefs, keeps GM-tool templates
 * as JSON files under the project data folder, and keeps leaderboards in memory. Settings and
 * records are stored as JSON strings or ints under keys made of a player id plus a suffix;
 * templates are cached in a static list that is read from disk on first use. PlayerPrefsManager
 * and PlayerRankManager are singletons created on the first GetInstance call. The rank manager
 * holds boards by map id and then country id, with 0 for the global board. It merges server
 * replies with the player's own times and marks which boards a server reply has filled.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class PlayerPrefsManager           //本地数据储存管理类    
{
    /// <summary>
    /// Singleton instance; GetInstance creates it on first use and returns the same object after
    /// that.
    /// </summary>
    private static PlayerPrefsManager m_Manager;

    /// <summary>
    /// 上一次用过的小车id，切换场景时用
    /// </summary>
    public int _oldCarId = 0;

    /// <summary>
    /// Cached list of templates; filled once from disk by getTemplateList and then only updated in
    /// memory and by saveTemplateFile, never reloaded.
    /// </summary>
    static List<GMToolsSaveDataDic> templateLs;

    public static PlayerPrefsManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new PlayerPrefsManager();
        }
        return m_Manager;
    }
    /// <summary>
    /// 清理缓存
    /// </summary>
    public void Clear()
    {
        // Removes every PlayerPrefs key, including player data, best times, music and sound flags
        // and operation settings; the template cache and the rank dictionaries are not touched.
        PlayerPrefs.DeleteAll();

    }
    /// <summary>
    /// 获取玩家数据
    /// </summary>
    /// <returns></returns>
    public PlayerData GetPlayerData()
    {
        // Player data is keyed by the bare default player id, the same key SavePlayerData writes.
        string playerId = PlayerManager.GetInstance().GetDefaultPlayerId();
        return JsonMapper.ToObject<PlayerData>(PlayerPrefs.GetString(playerId));
    }

    /// <summary>
    /// 获取指定地图的最佳操作追踪
    /// </summary>
    /// <param name="mapId"></param>
    /// <returns></returns>
    public RobotTraceData GetBestCarTrackByMap(int mapId)
    {
        // Reads the JSON stored under "bestTrack:" plus the map id, e.g. "bestTrack:3" for map 3.
        return JsonMapper.ToObject<RobotTraceData>(PlayerPrefs.GetString("bestTrack:" + mapId));
    }

    /// <summary>
    /// 获取指定地图花费最短时间
    /// </summary>
    /// <param name="mapId"></param> 
    /// <returns></returns>
    public int GetBestCarTrackCostTimeByMap(int mapId)
    {
        // The key has no separator, e.g. "bestCostTime3"; GetInt returns 0 when the key is
        // missing, and callers treat 0 as "no record yet".
        return PlayerPrefs.GetInt("bestCostTime" + mapId);
    }

    /// <summary>
    /// 保存玩家数据
    /// </summary>
    /// <param name="data"></param>
    public void SavePlayerData(PlayerData data)
    {
        string playerId = PlayerManager.GetInstance().GetDefaultPlayerId();
        string json = "";
        // A null argument is not skipped: an empty string is written over the existing player
        // data.
        if (data != null)
        {
            json = JsonMapper.ToJson(data);
        }
        PlayerPrefs.SetString(playerId, json);

    }

    /// <summary>
    ///  保存指定地图最佳操作追踪
    /// </summary>
    private void SaveBestCarTrackByMap(RobotTraceData data, string json)
    {
        string key = "bestTrack:" + data.mapId;
        // This is the value GetBestCarTrackCostTimeByMap reads back, so it sets the time later
        // runs must beat.
        PlayerPrefs.SetInt("bestCostTime" + data.mapId, data.costTime);
        // Passes true with the placeholder text "empty"; SaveNewlyCarTrackByMap passes false with
        // the real JSON.
        PlayerManager.GetInstance().updateOperateRecord(true,data,"empty");
        Debug.Log("存储操作追踪为最佳记录数据：" + data.mapId);
    }

    /// <summary>
    /// 保存指定地图最新操作追踪
    /// </summary>
    public void SaveNewlyCarTrackByMap(RobotTraceData data)
    {
        string key = "newlyTrack:" + data.mapId;
        string json = JsonMapper.ToJson(data);

        // A stored time of 0 means nothing is saved yet. Example: stored 12000 and a new costTime
        // of 11500 replaces the best; 12500, or an equal 12000, does not.
        int cost = GetBestCarTrackCostTimeByMap(data.mapId);
        //如果没有存储过，则新生成一个记录
        if (cost == 0)
        {
            SaveBestCarTrackByMap(data, json);
        }
        else if (data.costTime < cost)
        { //如果本次操作比最佳操作还快，则替换一下
            SaveBestCarTrackByMap(data, json);
        }
        // Runs whether or not the best was replaced, so a new best produces two
        // updateOperateRecord calls, first with true and then with false.
        PlayerManager.GetInstance().updateOperateRecord(false, data, json);
        Debug.Log("存储操作追踪为最最新记录数据：" + data.mapId);
    }

    /// <summary>
    /// 保存游戏音乐状态
    /// </summary>
    /// <param name="open"></param>
    public void OnSaveGameMusicState(bool open)
    {
        string playerId = PlayerManager.GetInstance().GetDefaultPlayerId();
        // Key is the default player id followed by "music", e.g. "p1" gives "p1music".
        string key = string.Format("{0}{1}", playerId, "music");
        int type = 0;
        if (!open)
        {
            type = -1; //关闭
        }
        // 0 means on and -1 means off; IsCanPlayBgMusic only checks for -1.
        PlayerPrefs.SetInt(key, type);
    }

    public bool IsCanPlayBgMusic()
    {
        string playerId = PlayerManager.GetInstance().GetDefaultPlayerId();
        string key = string.Format("{0}{1}", playerId, "music");
        // A missing key returns 0, so music is on for a player who has never saved the setting.
        if (PlayerPrefs.GetInt(key) == -1)
        {
            return false;
        }
        return true;
    }
    public OperationData onGetOperationData()
    {
        // Uses GetPlayerId, unlike the music key, which uses GetDefaultPlayerId.
        string playerId = PlayerManager.GetInstance().GetPlayerId();
        string key = string.Format("{0}{1}", playerId, "caozuo_data");
        string json = PlayerPrefs.GetString(key);
        OperationData data = null;
     
        // An empty or missing string is not parsed; it goes straight to the default below.
        if (!string.IsNullOrEmpty(json))
        {
            data = JsonMapper.ToObject<OperationData>(json);
        }
        if (data == null)
        {
            // With no config entry: 0.003 times 10 gives 0.03, which is then passed through
            // ClientTools.GetFloatByTwoDecimalPlaces.
            float rightScale = ConstValueDataManager.GetInstance().GetFloatValueEx("rightScale", 0.003f);
            rightScale = rightScale * 10;
            rightScale = ClientTools.GetFloatByTwoDecimalPlaces(rightScale);
            int initType = ConstValueDataManager.GetInstance().GetIntValueEx("initial_caozuotype", (int)CommonEnum.OperationType.HuaDong);
            // Only the tap mode (2) is kept from config; any other value falls back to swiping (1).
            if (initType != (int)CommonEnum.OperationType.Click)
            {
                initType = (int)CommonEnum.OperationType.HuaDong;
            }

            // The default is only returned, never written; it is stored only when
            // onSaveOperationData is called. The coefficient is kept as a string and read back
            // through OperationData.GetFloat.
            data = new OperationData(initType, rightScale.ToString());
        }
        return data;
    }

    public void onSaveOperationData(OperationData data)
    {
        string playerId = PlayerManager.GetInstance().GetPlayerId();
        string key = string.Format("{0}{1}", playerId, "caozuo_data");
        // Overwrites the whole stored value with the JSON of the given object, under the same key
        // onGetOperationData reads.
        string json = JsonMapper.ToJson(data);
        PlayerPrefs.SetString(key, json);
    }

    /// <summary>
    /// 保存游戏音效状态
    /// </summary>
    /// <param name="open"></param>
    public void OnSaveGameYiXiaoState(bool open)
    {
        string playerId = PlayerManager.GetInstance().GetPlayerId();
        // Uses the same 0 for on and -1 for off convention as the music flag, under the suffix
        // "yinxiao".
        string key = string.Format("{0}{1}", playerId, "yinxiao");
        int type = 0;
        if (!open)
        {
            type = -1; //关闭
        }
        PlayerPrefs.SetInt(key, type);
    }

    public bool OnGetGameYiXiaoState()
    {
        string playerId = PlayerManager.GetInstance().GetPlayerId();
        string key = string.Format("{0}{1}", playerId, "yinxiao");
        // A missing key reads as 0, so sound effects are on by default.
        if (PlayerPrefs.GetInt(key) == -1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// GM工具保存的数据
    /// </summary>
    /// <returns></returns>
    public GMToolsSaveDataDic GetGMToolsDatas()
    {
        // Keyed by the device's unique identifier rather than a player id, so every player on the
        // device reads the same entry.
        string playerId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
        string key = string.Format("{0}{1}", playerId, "GMTools1");
        GMToolsSaveDataDic savedatadic = JsonMapper.ToObject<GMToolsSaveDataDic>(PlayerPrefs.GetString(key));

        return savedatadic;
    }

    /// <summary>
    /// 保存GM界面变量
    /// </summary>
    public void OnSaveGMDatas(string leftjsonname, string rightjsonname)
    {

        // Returns without saving when the panel is not open or is not a UIGMTools.
        UIPanelBase panel = GameUIManager.GetInstance().GetPanel("UIGMTools");
        if (panel != null)
        {
            UIGMTools gmTools = panel as UIGMTools;
            if (gmTools == null)
            {
                return;
            }
            Dictionary<CommonEnum.DirectionType, List<GMToolsData>> dic = UIGMToolsManager.GetInstance()._Dic;

            List<GMToolsSaveData> leftsaves = new List<GMToolsSaveData>();
            List<GMToolsSaveData> rightsaves = new List<GMToolsSaveData>();

            // Entries under Left go to the left list tagged with the left type; entries under
            // every other direction go to the right list tagged with the right type.
            foreach (CommonEnum.DirectionType key in dic.Keys)
            {
                GMToolsSaveData data;
                if (key == CommonEnum.DirectionType.Left)
                {
                    data = new GMToolsSaveData((int)gmTools._leftType, dic[key]);
                    leftsaves.Add(data);
                }
                else
                {
                    data = new GMToolsSaveData((int)gmTools._rightType, dic[key]);
                    rightsaves.Add(data);
                }
            }

            // Both sides are saved with the same colour id.
            int colorid = gmTools._ColorId;

            int leftwidth = gmTools.GetInput_Width(CommonEnum.DirectionType.Left);
            int leftheight = gmTools.GetInput_Height(CommonEnum.DirectionType.Left);
            int leftconst = gmTools.GetInput_ConstTime(CommonEnum.DirectionType.Left);
            float leftbili = gmTools.GetInput_BiLi(CommonEnum.DirectionType.Left);
            string leftsuoshu = gmTools.GetInput_SuoShuName(CommonEnum.DirectionType.Left);
            int leftindex = UIGMToolsManager.GetInstance()._LeftIndex;

            int rightwidth = gmTools.GetInput_Width(CommonEnum.DirectionType.Right);
            int rightheight = gmTools.GetInput_Height(CommonEnum.DirectionType.Right);
            int rightconst = gmTools.GetInput_ConstTime(CommonEnum.DirectionType.Right);
            float rightbili = gmTools.GetInput_BiLi(CommonEnum.DirectionType.Right);
            string rightsuoshu = gmTools.GetInput_SuoShuName(CommonEnum.DirectionType.Right);
            int rightindex = UIGMToolsManager.GetInstance()._RightIndex;

            // Each side is saved only when it has a name; that name becomes the template key and
            // the file name.
            if (!string.IsNullOrEmpty(leftjsonname))
            {
                GMToolsSaveDataDic leftDataDic = new GMToolsSaveDataDic(leftjsonname, leftsaves, leftindex, 0, leftsuoshu, leftconst, leftbili.ToString(), colorid, leftwidth, leftwidth, leftheight);
                saveTemplateFile(leftDataDic);
            }
            if (!string.IsNullOrEmpty(rightjsonname))
            {

                GMToolsSaveDataDic rightDataDic = new GMToolsSaveDataDic(rightjsonname, rightsaves, rightindex, 0, rightsuoshu, rightconst, rightbili.ToString(), colorid, rightwidth, rightwidth, rightheight);
                saveTemplateFile(rightDataDic);
            }
        }
    }

    /// <summary>
    /// 保存模版文件到本地
    /// </summary>
    public void saveTemplateFile(GMToolsSaveDataDic data)
    {
        // Looks up entries by their template name in the cached list: the first match is replaced
        // in place, otherwise the entry is appended. The file is written in either case.
        List<GMToolsSaveDataDic> dataDics = getTemplateList();
        bool isnew = true;
        if (dataDics != null && dataDics.Count > 0)
        {
            for (int i = 0; i < dataDics.Count; i++)
            {
                if (dataDics[i] != null)
                {
                    if (dataDics[i].template == data.template)
                    {
                        // getTemplateList returns the same cached list as dataDics, so this
                        // replaces the entry in the cache.
                        getTemplateList()[i] = data;
                        isnew = false;
                        break;
                    }
                }
            }
        }

        if (isnew)
        {
            getTemplateList().Add(data);
        }

        // The file name comes from the template name, so a matching name overwrites the same file.
        string tempfileUrl = string.Format(Application.dataPath + "/guanqia_part/temlateFile/{0}_temlate.json", data.template);
        // Makes sure the folder exists before writing; an existing folder is left as it is.
        System.IO.Directory.CreateDirectory(Application.dataPath + "/guanqia_part/temlateFile");
        string json = JsonMapper.ToJson(data);
        System.IO.File.WriteAllText(tempfileUrl, json, System.Text.Encoding.UTF8);
    }

    /// <summary>
    /// 获取模版列表
    /// </summary>
    /// <returns></returns>
    public List<GMToolsSaveDataDic> getTemplateList()
    {
        // Loads from disk only while the cache is null. If the folder is missing, the cache stays
        // an empty list and is never read from disk again; later saves still append to it.
        if (templateLs == null)
        {
            templateLs = new List<GMToolsSaveDataDic>();
            string filePath = Application.dataPath + "/guanqia_part/temlateFile";
            if (System.IO.Directory.Exists(filePath))
            {
                System.IO.DirectoryInfo folder = new System.IO.DirectoryInfo(filePath);
                // Reads every .json file in the folder, in the order GetFiles returns them.
                foreach (System.IO.FileInfo file in folder.GetFiles("*.json"))
                {
                    System.IO.StreamReader reader = file.OpenText();
                    // Files that parse to null are still added, which is why saveTemplateFile
                    // checks each entry for null.
                    GMToolsSaveDataDic data = JsonMapper.ToObject<GMToolsSaveDataDic>(reader.ReadToEnd());
                    templateLs.Add(data);
                    reader.Close();
                }

            }
        }
        return templateLs;
    }

}

/// <summary>
/// Operation settings saved as JSON per player: _type is the control mode and _float is the
/// coefficient, stored as text.
/// </summary>
public class OperationData
{
    /// <summary>
    /// 操作类型
    /// </summary>
    public int _type;

    /// <summary>
    /// 系数
    /// </summary>
    public string _float;

    /// <summary>
    /// Parameterless constructor used when JsonMapper builds the object from JSON.
    /// </summary>
    public OperationData()
    {

    }
    public OperationData(int type, string value)
    {
        _type = type;
        _float = value;
    }

    public float GetFloat()
    {
        float value = 0;
        // If parsing fails, value stays 0, so the method returns 0 after rounding.
        float.TryParse(_float, out value);
        value = ClientTools.GetFloatByTwoDecimalPlaces(value);
        return value;
    }
}

/// <summary>
/// Leaderboards in memory, keyed by map id and then country id, with 0 for the global board.
/// </summary>
public class PlayerRankManager
{
    private static PlayerRankManager m_Manager;

    /// <summary>
    /// Holds every board, both server replies and boards built locally by UpdataRanksByMy.
    /// </summary>
    public Dictionary<int, Dictionary<int, PlayerRankDatas>> _rankDic = new Dictionary<int, Dictionary<int, PlayerRankDatas>>();
    /// <summary>
    /// The boards that a server reply has filled, by map id and country id; locally built boards are
    /// not in it, so they are still asked for.
    /// </summary>
    public Dictionary<int, Dictionary<int, PlayerRankDatas>> _rankServerDic = new Dictionary<int, Dictionary<int, PlayerRankDatas>>();

    /// <summary>
    /// Only the global type maps to 0; any other value maps to the player's own country id.
    /// </summary>
    public int GetCountryIdByRankType(int type)
    {
        if (type == (int)CommonEnum.RankType.QuanQiu)
        {
            return 0;
        }
        return PlayerManager.GetInstance().GetPlayerCountryId();
    }

    /// <summary>
    /// 获取我的本地排行榜数据
    /// </summary>
    /// <returns></returns>
    PlayerRankData GetMyRank(int mapid)
    {
        // Passes the player's country id as the rank type, so this resolves to the country board
        // unless that id equals the global type's value.
        int guojia = GetCountryIdByRankType(PlayerManager.GetInstance().GetPlayerCountryId());
        if (_rankDic.ContainsKey(mapid))
        {
            Dictionary<int, PlayerRankDatas> dic = _rankDic[mapid];
            if (dic != null)
            {
                if (dic.ContainsKey(guojia))
                {
                    PlayerRankDatas data = dic[guojia];
                    if (data != null)
                    {
                        return data.myRank;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null when the map or the board for the resolved country is missing.
    /// </summary>
    public PlayerRankDatas GetRanksByMapIdAndRankType(int mapid, int type)
    {
        int guojia = GetCountryIdByRankType(type);
        if (_rankDic.ContainsKey(mapid))
        {
            Dictionary<int, PlayerRankDatas> dic = _rankDic[mapid];
            if (dic != null)
            {
                if (dic.ContainsKey(guojia))
                {
                    return dic[guojia];
                }
            }
        }
        return null;
    }

    public bool IsHaveRankByMapAndType(int mapid, int type)
    {
        // Checks only _rankServerDic, so a locally built board does not count as present.
        int guojia = GetCountryIdByRankType(type);
        if (_rankServerDic.ContainsKey(mapid))
        {
            Dictionary<int, PlayerRankDatas> dic = _rankServerDic[mapid];
            if (dic != null)
            {
                if (dic.ContainsKey(guojia))
                {
                    return true;
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Requests the global board and then the player's country board, each only if no server reply
    /// for it is recorded yet.
    /// </summary>
    public void OnTryGetRanks(int mapid)
    {
        int type = (int)CommonEnum.RankType.QuanQiu;
        if (!IsHaveRankByMapAndType(mapid, type))
        {
            PlayerManager.GetInstance().onSendGetRankDatas(mapid, type);
        }

        // The country id is used as the rank type, which GetCountryIdByRankType maps back to the
        // player's country.
        type = PlayerManager.GetInstance().GetPlayerCountryId();
        if (!IsHaveRankByMapAndType(mapid, type))
        {
            PlayerManager.GetInstance().onSendGetRankDatas(mapid, type);
        }
    }

    /// <summary>
    /// Returns false only when the board exists and has not yet expired. Example: with exceedTime
    /// 1000, a timestamp of 999 gives false and 1000 gives true; a missing board always gives true.
    /// </summary>
    public bool IsNeedGetData(int mapid, int type)
    {
        int guojia = GetCountryIdByRankType(type);
        if (_rankDic.ContainsKey(mapid))
        {
            Dictionary<int, PlayerRankDatas> dic = _rankDic[mapid];
            if (dic != null)
            {
                if (dic.ContainsKey(guojia))
                {
                    PlayerRankDatas data = dic[guojia];
                    if (data != null && ClientTools.GetLocalTimeStamp() < data.exceedTime)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 根据我的成绩检测是否需要更新排行榜数据
    /// </summary>
    /// <param name="map"></param>
    /// <param name="time"></param>
    public void UpdataRanksByMy(int map, int time)
    {
        if (_rankDic == null)
        {
            _rankDic = new Dictionary<int, Dictionary<int, PlayerRankDatas>>();
        }

        // For a known map, an empty global board (key 0) is added if missing, and then every board
        // of the map applies the new time.
        if (_rankDic.ContainsKey(map))
        {
            Dictionary<int, PlayerRankDatas> dic = _rankDic[map];
            int worldguojia = PlayerRankManager.GetInstance().GetCountryIdByRankType((int)CommonEnum.RankType.QuanQiu);
            if (!dic.ContainsKey(worldguojia))
            {
                PlayerRankDatas empdata = new PlayerRankDatas(map, new List<PlayerRankData>(), null, worldguojia);
                dic.Add(worldguojia, empdata);
                _rankDic[map] = dic;
            }
            if (dic != null && dic.Count > 0)
            {
                foreach (int key in dic.Keys)
                {
                    // Each board applies the time itself and keeps its old order when the player's
                    // stored time is already equal or faster.
                    _rankDic[map][key].UpdateRank(time);
                }
            }
        }
        else
        {
            // For a new map, one board is built with the player as rank 1 and stored under both
            // the player's country id and 0. It is the same object under both keys, so updating
            // one updates the other.
            int rankguojia = PlayerManager.GetInstance().GetPlayerCountryId();
            PlayerRankData myrank = new PlayerRankData(true, 1, PlayerManager.GetInstance().GetPlayerName(), time, PlayerManager.GetInstance().GetPlayerCountryId());
            List<PlayerRankData> list = new List<PlayerRankData>();
            list.Add(myrank);
            Dictionary<int, PlayerRankDatas> newdic = new Dictionary<int, PlayerRankDatas>();
            PlayerRankDatas newdata = new PlayerRankDatas(map, list, myrank, rankguojia);

            newdic.Add(rankguojia, newdata);
            newdic.Add(0, newdata);
            _rankDic.Add(map, newdic);
        }


    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="data"></param>
    public void OnUpdataRanks(PlayerRankDatas data)
    {
        // A null reply is ignored, with no event sent.
        if (data == null)
        {
            return;
        }
        int mapid = data.mapId;
        int guojiaid = data.country;

        ///当返回名次为0时，使用本地数据计算插入到服务器数据
        if (data.rankArr == null)
        {
            data.rankArr = new List<PlayerRankData>();
        }
        // A rank of 0 or less means the reply did not place the player; the local entry is then
        // merged in, if there is one.
        if (data.myRank != null && data.myRank.rank <= 0)
        {
            // Looks up the player's entry on the player's country board for this map, whatever
            // country the reply is for.
            PlayerRankData localRank = GetMyRank(data.mapId);
            if (localRank != null)
            {
                // Replaces the first self entry in the reply list, or appends the local entry when
                // there is none.
                bool found = false;
                for (int i = 0; i < data.rankArr.Count; i++)
                {
                    PlayerRankData entry = data.rankArr[i];
                    if (entry != null && entry.isSelf)
                    {
                        found = true;
                        // localRank is the same object as the local board's myRank, so the
                        // renumbering below also changes the rank held on the local board.
                        data.rankArr[i] = localRank;
                        break;
                    }
                }
                if (!found)
                {
                    data.rankArr.Add(localRank);
                }
                data.rankArr = ClientTools.onSort(data.rankArr);
                if (data.rankArr != null && data.rankArr.Count > 0)
                {
                    int index = 0;
                    // Ranks are renumbered 1, 2, 3 and so on, counting only non-null entries.
                    // Example: A, null, self gives A rank 1 and self rank 2.
                    for (int i = 0; i < data.rankArr.Count; i++)
                    {
                        if (data.rankArr[i] != null)
                        {
                            index++;
                            data.rankArr[i].rank = index;
                            if (data.rankArr[i].isSelf)
                            {
                                data.myRank = data.rankArr[i];
                            }
                        }
                    }
                }
            }
            else
            {
                // With no local entry, myRank becomes the reply's own self entry, or null if it
                // has none.
                bool found = false;
                if (data.rankArr != null && data.rankArr.Count > 0)
                {
                    for (int i = 0; i < data.rankArr.Count; i++)
                    {
                        if (data.rankArr[i] != null && data.rankArr[i].isSelf)
                        {
                            found = true;
                            data.myRank = data.rankArr[i];
                            break;
                        }
                    }
                }
                if (!found)
                {
                    data.myRank = null;
                }
            }
        }


        // Stores the reply, replacing any board for the same map and country, including one built
        // locally.
        if (_rankDic.ContainsKey(mapid))
        {
            Dictionary<int, PlayerRankDatas> dic = _rankDic[mapid];
            if (dic == null)
            {
                dic = new Dictionary<int, PlayerRankDatas>();
            }
            if (dic.ContainsKey(guojiaid))
            {
                _rankDic[mapid][guojiaid] = data;
            }
            else
            {
                _rankDic[mapid].Add(guojiaid, data);
            }
        }
        else
        {
            Dictionary<int, PlayerRankDatas> newdic = new Dictionary<int, PlayerRankDatas>();
            newdic.Add(guojiaid, data);
            _rankDic.Add(mapid, newdic);
        }

        // Recording the board here makes IsHaveRankByMapAndType return true, so OnTryGetRanks
        // stops asking for it.
        if (!_rankServerDic.ContainsKey(mapid))
        {
            _rankServerDic.Add(mapid, new Dictionary<int, PlayerRankDatas>());
        }
        _rankServerDic[mapid][guojiaid] = data;
        // The event fires only after both dictionaries hold the new board.
        SendEventManager.GetInstance().OnGetRankListSucc();
    }

    /// <summary>   
    /// 获取实例对象
    /// </summary>
    public static PlayerRankManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new PlayerRankManager();
        }
        return m_Manager;
    }

}

/// <summary>
/// One leaderboard for a map and a country, with the player's own entry kept separately in myRank.
/// </summary>
public class PlayerRankDatas
{
    /// <summary>
    /// 地图id
    /// </summary>
    public int mapId;

    /// <summary>
    /// 排行榜过去时间
    /// </summary>
    public int exceedTime;

    /// <summary>
    /// 我的排行榜数据
    /// </summary>
    public PlayerRankData myRank;

    /// <summary>
    /// 排行榜数据列表
    /// </summary>
    public List<PlayerRankData> rankArr;

    /// <summary>
    /// 国籍
    /// </summary>
    public int country;

    public PlayerRankDatas()
    {

    }

    public PlayerRankDatas(int mapid, List<PlayerRankData> list, PlayerRankData my, int guojia)
    {
        mapId = mapid;
        rankArr = list;
        myRank = my;
        country = guojia;
    }

    /// <summary>
    /// Applies a new finish time to this board. The board is re-sorted only if the player has no
    /// entry yet or the new time is faster.
    /// </summary>
    public void UpdateRank(int time)
    {
        // New entries start at rank 0; the real rank is assigned after sorting.
        PlayerRankData myNewRank = new PlayerRankData(true, 0, PlayerManager.GetInstance().GetPlayerName(), time, PlayerManager.GetInstance().GetPlayerCountryId());
        List<PlayerRankData> newList = new List<PlayerRankData>(rankArr);
        if (newList == null)
        {
            newList = new List<PlayerRankData>();
        }
        // The existing self entry is shared with rankArr, so lowering its costTime changes the old
        // list as well.
        bool found = false;
        for (int i = 0; i < newList.Count; i++)
        {
            if (newList[i] != null)
            {
                PlayerRankData entry = newList[i];
                if (entry.IsMyself())
                {
                    found = true;
                    // An equal or slower time returns at once, leaving the list, the ranks and
                    // myRank unchanged.
                    if (entry.costTime <= time)
                    {
                        return;
                    }
                    else
                    {
                        entry.costTime = time;
                    }
                    break;
                }
            }
        }
        if (!found)
        {
            newList.Add(myNewRank);
        }
        newList = ClientTools.onSort(newList);
        // Ranks here come from the list position, so a null slot still uses up a number. Example:
        // A and self give 1 and 2.
        for (int i = 0; i < newList.Count; i++)
        {
            if (newList[i] != null)
            {
                newList[i].rank = i + 1;
                if (newList[i].isSelf)
                {
                    // myRank ends up as the sorted self entry, whether it is the new object or the
                    // existing one.
                    myNewRank = newList[i];
                }
            }
        }

        // The cap defaults to 100. One call adds at most one entry, so dropping the last entry
        // brings a full list back to the cap. If that dropped entry is the player's own, myRank
        // still holds it.
        int showcount = ConstValueDataManager.GetInstance().GetIntValueEx("rankmaxcount", 100);
        if (newList.Count > showcount)
        {
            newList.RemoveAt(newList.Count - 1);
        }
        rankArr = new List<PlayerRankData>(newList);
        myRank = myNewRank;
    }


}

/// <summary>
/// One row of a leaderboard: a rank, a name, a finish time, a country and a flag for the player's
/// own entry.
/// </summary>
public class PlayerRankData
{
    public bool isSelf;
    public int rank;
    public string name;
    /// <summary>
    /// 花费时间
    /// </summary>
    public int costTime;

    public int country;

    public PlayerRankData()
    {

    }
    public PlayerRankData(bool _isme, int _rank, string _name, int time, int guojia)
    {
        isSelf = _isme;
        rank = _rank;
        name = _name;
        costTime = time;
        country = guojia;
    }

    public string GetRankTex()
    {
        // Sprite name for the rank, e.g. rank 3 gives "sp_rank_3".
        return string.Format("sp_rank_{0}", rank);
    }

    public int GetRank()
    {
        return rank;
    }

    public string GetName()
    {
        return name;
    }

    public string GetTimeStr()
    {
        // costTime is in thousandths of a second: 12345 becomes 12.345 before
        // ClientTools.GetFloatByTwoDecimalPlaces, and is then shown with an "s" suffix.
        float value = costTime / 1000f;
        value = ClientTools.GetFloatByTwoDecimalPlaces(value);
        return string.Format("{0}s", value);
    }

    public string GetGuoJia()
    {
        return PlayerManager.GetInstance().GetCountryNameById(country);
    }

    public int GetTime()
    {
        return costTime;
    }

    public bool IsMyself()
    {
        return isSelf;
    }

    public string GetRankStr()
    {
        // A rank of 0 or less, as set for new entries or unplaced players, shows the localized
        // "not on board" text, with the built-in text as fallback.
        if (rank <= 0)
        {
            return StringManager.GetInstance().GetValueEx("txt_weishangbang", "未上榜");
        }
        return string.Format("{0}", rank);
    }

}
