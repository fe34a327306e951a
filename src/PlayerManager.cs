/*
 * Keeps the player's one save record in memory and keeps it in step with local storage and a
 * remote server through JSON POST requests. Getters read PlayerData fields and fall back to
 * defaults when no record is loaded. Most setters change a field, sometimes tell other managers or
 * raise events, and then may call writeArchive, which saves locally with a raised version and then
 * posts the whole record. readArchive starts a session: it loads or creates the local record, then
 * either asks the server to compare versions or uploads a new record, and then counts today in
 * loadingDays. Server replies arrive in callbacks that may replace the in-memory record with the
 * server's copy, resync the car and map managers, and log at most one login or register event per
 * readArchive.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using BestHTTP;
using System.Text;

public class PlayerManager
{
    /// <summary>
    /// The in-memory save record. It is null until InitData runs, which is why most getters fall
    /// back to a default and most setters return early.
    /// </summary>
    private PlayerData _PlayerData;
    /// <summary>
    /// Version counter copied into PlayerData.version. writeLocalArchive raises it before each
    /// local save, and server replies can replace it with the version of the server's copy.
    /// Example: at 5, writeArchive saves locally as 6 and posts version 6.
    /// </summary>
    private int localVersion;
    public bool _IsLoadingSucc;
    /// <summary>
    /// Reset by readArchive. The first read or write callback that runs to its end sets it and
    /// makes the single login or register analytics call.
    /// </summary>
    private bool IsLoginLogged;
    /// <summary>
    /// Set by InitData when no stored record exists. readArchive then uploads the fresh record
    /// instead of asking the server about versions.
    /// </summary>
    public bool isnewPlayer;

    private static PlayerManager m_Manager;
    /// <summary>
    /// Every request here posts to this endpoint, and the JSON body's action field picks the server
    /// operation.
    /// </summary>
    public static string SERVER_URL = "http://archive-server.example/";

    /// <summary>
    /// Country and language tables keyed by id, filled lazily by initDatas from config strings.
    /// </summary>
    public Dictionary<int, CountryData> _CountryDataDic = new Dictionary<int, CountryData>();
    public Dictionary<int, CountryData> _LanguagesDataDic = new Dictionary<int, CountryData>();

    /// <summary>
    /// Returns false only when a record is loaded and lastSigninTime falls on the same day as now.
    /// With no record loaded it returns true.
    /// </summary>
    public bool IsCanQianDao()
    {
        if (_PlayerData != null)
        {
            int curTime = ClientTools.GetLocalTimeStamp();

            int lastSigninTime = _PlayerData.lastSigninTime;

            if (ClientTools.IsSameDay(curTime, lastSigninTime))
            {
                return false;
            }
        }

        return true;
    }

    public int GetPlayerLanguageId()
    {
        if (_PlayerData != null)
        {
            return _PlayerData.language;
        }

        return -1;
    }
    /// <summary>
    /// Same once-per-day rule as IsCanQianDao, using starRatingDate, which SetStarRatingDate
    /// stamps.
    /// </summary>
    public bool IsCanShowUIStarRating()
    {
        if (_PlayerData != null)
        {
            int curTime = ClientTools.GetLocalTimeStamp();
            if (ClientTools.IsSameDay(curTime, _PlayerData.starRatingDate))
            {
                return false;
            }
        }
        return true;
    }
    public bool IsStarRating()
    {
        return _PlayerData != null && _PlayerData.isStarRating;
    }
    public bool IsShowChaPing()
    {
        return _PlayerData != null &&_PlayerData.isChaPing;
    }
    public bool IsAgaree()
    {
        return _PlayerData != null && _PlayerData.isAgaree;
    }

    /// <summary>
    /// Unlike IsCanQianDao, this returns false when no record is loaded. Otherwise it returns true
    /// until SetGetVIPRewardDay stamps getViPRewardDay with the current day.
    /// </summary>
    public bool IsCanGetVIPReward()
    {
        if (_PlayerData != null)
        {
            int cur = ClientTools.GetLocalTimeStamp();
            if (!ClientTools.IsSameDay(cur, _PlayerData.getViPRewardDay))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Compares today's count from GetRewardsCount with the config value reward_limit_playtime,
    /// which is 3 when missing. Example: a count of 2 gives 2 &lt; 3, so true; a count of 3 gives
    /// false.
    /// </summary>
    public bool IsHaveRewards()
    {
        int haveCount = GetRewardsCount();

        int maxLimitCount = ConstValueDataManager.GetInstance().GetIntValueEx("reward_limit_playtime", 3);

        return haveCount < maxLimitCount;
    }

    /// <summary>
    /// The stored count is valid only for the day in playChouJiangDay. On any other day this
    /// reports 0 without touching the record, and SetRewardCount does the actual reset.
    /// </summary>
    public int GetRewardsCount()
    {
        if (_PlayerData != null)
        {
            int cur = ClientTools.GetLocalTimeStamp();
            if (ClientTools.IsSameDay(cur, _PlayerData.playChouJiangDay))
            {
                return _PlayerData.playChouJiangTimeByMeiDay;
            }
        }
        return 0;
    }

    public saveZhuanPanData GetSaveZhuanPanData()
    {
        if (_PlayerData != null)
        {
            return _PlayerData.zhuanpanData;
        }
        return null;
    }

    public int GetFuHuoItemCount()
    {
        if (_PlayerData != null)
        {
            return _PlayerData._fuhuoItemCount;
        }
        return 0;
    }

    /// <summary>
    /// Checks gold against need without deducting anything, so callers spend through
    /// SetGoldCoinCount. The tip appears only when gold is short and isshowtips is true.
    /// </summary>
    public bool IsEnough(int need,bool isshowtips=true)
    {
        if (GetGoldCoinCount() >= need)
        {
            return true;
        }
        if (isshowtips)
        {
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_jinbiwuzu", "货币不足"));
        }

        return false;
    }

    /// <summary>
    /// Returns the live record itself. Changes made through it skip the save and event calls that
    /// the setters make.
    /// </summary>
    public PlayerData GetPlayerData()
    {
        return _PlayerData;
    }

    public string GetPlayerId()
    {
        if (_PlayerData != null)
            return _PlayerData.id;

        return "";
    }

    public List<ItemDataStruct> GetShops()
    {
        if (_PlayerData != null)
        {
            return _PlayerData.shop;
        }
        return null;
    }

    public int GetlastSigninTime()
    {
        if (_PlayerData != null)
        {
            return _PlayerData.lastSigninTime;
        }
        return 0;
    }

    public int GetcurSigninIndex()
    {
        if (_PlayerData != null)
        {
            return _PlayerData.curSigninDay;
        }
        return 0;
    }

    /// <summary>
    /// Unity's device identifier. PlayerData.Init uses it as the record id, and every request here
    /// sends it as the token.
    /// </summary>
    public string GetDefaultPlayerId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public string GetPlayerName()
    {
        if (_PlayerData != null)
            return _PlayerData.name;

        return "";
    }

    public int GetPlayerCountryId()
    {
        if (_PlayerData != null)
            return _PlayerData.country;

        return -1;
    }

    /// <summary>
    /// Looks up the stored country id in the lazily built table. The result is an empty string when
    /// the table has no entry for that id, including -1 when no record is loaded.
    /// </summary>
    public string GetPlayerCountryName()
    {
        int countryId = GetPlayerCountryId();
        return GetInstance().GetCountryNameById(countryId);
    }

    public int GetGoldCoinCount()
    {
        if (_PlayerData != null)
            return _PlayerData.gold;

        return 0;
    }

    public int GetPiPeiTime()
    {
        if (_PlayerData != null)
        {
            return _PlayerData.pipeiPlayTime;
        }
        return 0;


    }

    public int GetLoadDays()
    {
        if (_PlayerData != null)
            return _PlayerData.GetloadingDays();

        return 0;
    }

    public int GetMaxMapId()
    {
        if (_PlayerData != null)
            return _PlayerData.maxChuangGuanMapid;

        return 0;
    }

    public int GetExpDuanWei()
    {
        if (_PlayerData != null)
            return _PlayerData.exp;

        return 0;
    }

    /// <summary>
    /// Rank data is derived from exp on each call rather than stored. GetDuanWeiId and
    /// GetDuanWeiRes return 0 and an empty string when DuanWeiManager returns null.
    /// </summary>
    public DuanWeiData GetDuanWeiData()
    {
        return DuanWeiManager.GetInstance().GetDataByExp(GetExpDuanWei());
    }

    public int GetDuanWeiId()
    {
        DuanWeiData data = GetDuanWeiData();
        if (data != null)
            return data.id;

        return 0;
    }

    public string GetDuanWeiRes()
    {
        DuanWeiData data = GetDuanWeiData();
        if (data != null)
            return data.icon;

        return "";
    }

    public int GetWatchVideosTime()
    {
        if (_PlayerData != null)
            return _PlayerData.watchVideosTime;

        return 0;
    }

    /// <summary>
    /// The save flag runs writeArchive, which saves locally and also posts the whole record. Pass
    /// false to make several changes and save once.
    /// </summary>
    public void SetLanguageId(int id,bool save=true)
    {
        if (_PlayerData != null)
            _PlayerData.language = id;
        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// Stamps the current time, so IsCanShowUIStarRating returns false for the rest of that day.
    /// </summary>
    public void SetStarRatingDate(bool save = true)
    {
        if (_PlayerData != null)
            _PlayerData.starRatingDate = ClientTools.GetLocalTimeStamp();
        if (save)
            GetInstance().writeArchive();
    }
    public void SetIsStarRating(bool isStarRating, bool save = true)
    {
        if (_PlayerData != null)
            _PlayerData.isStarRating = isStarRating;
        if (save)
            GetInstance().writeArchive();
    }

    public void SetIsShowChaPing(bool isChaPing, bool save = true)
    {
        if (_PlayerData != null)
            _PlayerData.isChaPing = isChaPing;
        if (save)
            GetInstance().writeArchive();
    }
    public void SetAgaree(bool isAgaree, bool save = true)
    {
        if (_PlayerData != null)
            _PlayerData.isAgaree = isAgaree;
        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// Stamps the current time, so IsCanGetVIPReward returns false until the day changes.
    /// </summary>
    public void SetGetVIPRewardDay(bool save = true)
    {
        if (_PlayerData != null)
        {
            _PlayerData.getViPRewardDay = ClientTools.GetLocalTimeStamp();
        }
        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// Adds num to today's count, or starts a new day with num. Example: on the same day, a count
    /// of 2 with num 1 becomes 3. On a new day the count becomes 1 and playChouJiangDay moves to
    /// now.
    /// </summary>
    public void SetRewardCount(int num, bool save = true)
    {
        if (_PlayerData == null)
            return;
        int cur = ClientTools.GetLocalTimeStamp();
        if (ClientTools.IsSameDay(cur, _PlayerData.playChouJiangDay))
        {
            _PlayerData.playChouJiangTimeByMeiDay += num;
        }
        else
        {
            _PlayerData.playChouJiangDay = cur;
            _PlayerData.playChouJiangTimeByMeiDay = num;
        }
        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// Adds num to the _Num of the first non-null entry with the same _Id; if there is none,
    /// appends a new entry. A negative num lowers the count but never removes the entry.
    /// </summary>
    public void SetShops(int id, int num, bool save = true)
    {
        if (_PlayerData == null)
            return;
        // Replacing a null list before the search gives the Add below a list to add to.
        if (_PlayerData.shop == null)
        {
            _PlayerData.shop = new List<ItemDataStruct>();
        }
        bool isHave = false;

        for (int i = 0; i < _PlayerData.shop.Count;i++ )
        {
            if (_PlayerData.shop[i] != null)
            {
                if (_PlayerData.shop[i]._Id == id)
                {
                    _PlayerData.shop[i]._Num += num;
                    isHave = true;
                    break;
                }
            }
        }

        if (!isHave)
        {
            _PlayerData.shop.Add(new ItemDataStruct(id,num,0));
        }

        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// Keeps one counter per day. On the same day it increments playZhuanpPanTime; when there is no
    /// zhuanpanData or the day has changed, it replaces zhuanpanData with a new one that counts 1.
    /// </summary>
    public void SetZhuanPanData_ZhuanPanTime(bool save = true)
    {
        if (_PlayerData == null)
            return;
        int time = ClientTools.GetLocalTimeStamp();
        bool isSetNew = true;
        if (_PlayerData.zhuanpanData != null)
        {
            if (ClientTools.IsSameDay(time,_PlayerData.zhuanpanData.date))
            {
                isSetNew = false;
                _PlayerData.zhuanpanData.playZhuanpPanTime += 1;
            }
            else
            {
                isSetNew = true;
            }
        }

        if (isSetNew)
        {
            _PlayerData.zhuanpanData = new saveZhuanPanData();
            _PlayerData.zhuanpanData.date = time;
            _PlayerData.zhuanpanData.playZhuanpPanTime = 1;        
        }
        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// The local save always happens, before CarManager is told, so watchVideosTime is stored even
    /// when save is false. The save flag controls only the server upload.
    /// </summary>
    public void SetWatchVideosTime(bool isbattle=false,int time=1, bool save = true)
    {
        if (_PlayerData == null)
            return;
        _PlayerData.watchVideosTime += time;

        GetInstance().writeLocalArchive();
        CarManager.GetInstance().UpdateCarByWatchCD(isbattle);
        if (save)
            GetInstance().writeServerArchive();
    }

    /// <summary>
    /// Stores the day index and time the caller supplies rather than the current time. IsCanQianDao
    /// compares that time with now through ClientTools.IsSameDay.
    /// </summary>
    public void SetSigninSucc(int day,int time, bool save = true)
    {
        if (_PlayerData == null)
            return;
        _PlayerData.curSigninDay = day;
        _PlayerData.lastSigninTime = time;

        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// Replaces the buff list and never saves. The next write of any kind stores it.
    /// </summary>
    public void SetPlayBuffInfos(List<BuffInfo> list)
    {
        if (_PlayerData == null)
            return;
        _PlayerData.buffs = list;
    }

    /// <summary>
    /// Sets the absolute balance, not a delta. The money event is raised before any save.
    /// </summary>
    public void SetGoldCoinCount(int num, bool save = true)
    {
        if (_PlayerData == null)
            return;
        _PlayerData.gold = num;

        SendEventManager.GetInstance().OnMoneyCount();
        if (save)
            GetInstance().writeArchive();
    }

    public void SetMapInfosAndMaxMapId(List<MapInfo> list,int num, bool save = true)
    {
        if (_PlayerData == null)
            return;
        _PlayerData.maxChuangGuanMapid = num;
        _PlayerData.mapInfos = list;

        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// Negative values are clamped to 0 before storing, and CarManager then rechecks cars of type
    /// PiPeiTimeCount.
    /// </summary>
    public void SetPiPeiTime(int num, bool save = true,bool issend=true)
    {
        if (_PlayerData == null)
            return;
        if (num <= 0)
        {
            num = 0;
        }
        _PlayerData.pipeiPlayTime = num;
        CarManager.GetInstance().UpdataCarsByType(CommonEnum.BuyCarType.PiPeiTimeCount,true);
        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// loadingDays is a comma-separated list of login timestamps. This appends now at most once per
    /// local day, and GetloadingDays counts the entries.
    /// </summary>
    public void SetLoadingDays(bool save = true, bool issend = true)
    {
        if (_PlayerData == null)
            return;

        int curTime = ClientTools.GetLocalTimeStamp();

        List<string> strs = ClientTools.GetStringListByString(_PlayerData.loadingDays,',');
        if (strs != null && strs.Count > 0)
        {
            // Scans from the newest entry. Any entry on today's date ends the method with no
            // change, no car update and no save. Entries that fail to parse keep dayTime at 0 and
            // are skipped.
            for (int i = strs.Count-1; i >= 0; i--)
            {
                int dayTime = 0;
                int.TryParse(strs[i],out dayTime);
                if (dayTime > 0)
                {
                    //相同天数只算一次
                    if (ClientTools.IsSameDay(dayTime,curTime))
                    {
                        return;
                    }
                }
            }
        }

        // Example: an empty list becomes "T", and "A,B" on a new day becomes "A,B,T", so
        // GetloadingDays goes from 2 to 3.
        if (string.IsNullOrEmpty(_PlayerData.loadingDays))
        {
            _PlayerData.loadingDays = string.Format("{0}", curTime);
        }else
        _PlayerData.loadingDays = string.Format("{0},{1}", _PlayerData.loadingDays, curTime);

        CarManager.GetInstance().UpdataCarsByType(CommonEnum.BuyCarType.LoadDays, true);
        if (save)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// exp must be stored before grading is recomputed, because GetDuanWeiId reads the new exp
    /// through GetDuanWeiData.
    /// </summary>
    public void SetExp(int num, bool save = true, bool issend = true)
    {
        if (_PlayerData == null)
            return;
        if (num <= 0)
        {
            num = 0;
        }
        _PlayerData.exp = num;
        _PlayerData.grading = GetDuanWeiId();
        CarManager.GetInstance().UpdataCarsByType(CommonEnum.BuyCarType.BattleTimeCount, true);
        if (save)
            GetInstance().writeArchive();

        // The exp event fires after any save, and only when issend is true.
        if (issend)
        {
            SendEventManager.GetInstance().OnUpdatePlayerExp();
        }
    }

    /// <summary>
    /// Saves the name locally only. The server gets it on the next writeArchive or through the
    /// request in onSendEditPlayerName. The name event fires even when issave is false.
    /// </summary>
    private void UpdataPlayerName(string name,bool issave)
    {
        if (_PlayerData == null)
            return;
        _PlayerData.name = name;

        if (issave)
            GetInstance().writeLocalArchive();

        SendEventManager.GetInstance().OnSetPlayerNameSucc();
    }

    /// <summary>
    /// Unlike most setters, this one and the two below default to not saving.
    /// </summary>
    public void SetCountryId(int id,bool issave=false)
    {
        if (_PlayerData == null)
            return;
        _PlayerData.country = id;
        if (issave)
            GetInstance().writeArchive();
    }

    public void SetFuHuoItemCount(int num,bool issave=false)
    {
        if (_PlayerData == null)
            return;
        _PlayerData._fuhuoItemCount = num;

        if (issave)
            GetInstance().writeArchive();
        SendEventManager.GetInstance().OnUpdateFuHuoItemCount();
    }

    public void SetCarsInfos(List<CardInfo> list, bool issave = false)
    {
        if (_PlayerData == null)
            return;

        _PlayerData.cars = list;

        if (issave)
            GetInstance().writeArchive();
    }

    /// <summary>
    /// Loads the stored record, or builds a default one when none exists. It then pushes cars, map
    /// progress and buffs into their managers so they match the record. A second call replaces the
    /// in-memory record with the stored one.
    /// </summary>
    public void InitData()
    {
        isnewPlayer = false;

        _PlayerData = PlayerPrefsManager.GetInstance().GetPlayerData();
        if (_PlayerData == null)
        {
            isnewPlayer = true;
            _PlayerData = new PlayerData();
            _PlayerData.Init();
        }
        CarManager.GetInstance().OnUpdataCarsBySignin(_PlayerData.cars);
        MapManager.GetInstance().OnUpdataMaxMapIdBySignin(_PlayerData.mapInfos, _PlayerData.maxChuangGuanMapid);

        BuffManager.GetInstance().onUpdateInfosByLoading(_PlayerData.buffs);
    }

    public void Clear()
    {
    }

    /// <summary>
    /// Order at session start: load the local record, then either ask the server about versions or
    /// upload a new record, then count today in loadingDays. The server request is asynchronous, so
    /// SetLoadingDays runs before any server copy arrives.
    /// </summary>
    public void readArchive()
    {
        IsLoginLogged = false;

        readLocalArchive();
        if (!isnewPlayer)
        {
            readServerArchive();
        }else
        {
            writeArchive();
        }

        //登录的时候，天数+1
        GetInstance().SetLoadingDays(true,true);
    }

    /// <summary>
    /// The local write comes first because it raises localVersion, and writeServerArchive then
    /// sends that raised number.
    /// </summary>
    public void writeArchive()
    {
        writeLocalArchive();
        writeServerArchive();
    }

    private void readLocalArchive()
    {
        // localVersion is taken from the record just loaded, so a new record starts from the 0
        // that Init sets.
        GetInstance().InitData();
        //获取到物理存档文件版本号
        localVersion = _PlayerData.version;
    }

    /// <summary>
    /// Sends only a blank PlayerData that carries localVersion, not the player's data.
    /// onRequestReadFinished handles the reply.
    /// </summary>
    private void readServerArchive()
    {
        PlayerData data = new PlayerData();
        data.version = localVersion;
        string rawjson = JsonMapper.ToJson(new sendSeverData(StringDefine.ReadArchive, GetInstance().GetDefaultPlayerId(), "", data));
        var request = new HTTPRequest(new System.Uri(SERVER_URL), HTTPMethods.Post, onRequestReadFinished);
        request.RawData = Encoding.UTF8.GetBytes(rawjson);
        request.Send();
    }

    /// <summary>
    /// Returns with no effect when the response, the parsed reply or its data is missing. A nonzero
    /// top-level code shows msg as a tip. Otherwise data.code decides: 0 changes nothing, 1 uploads
    /// the local record, 2 takes the server's archive.
    /// </summary>
    void onRequestReadFinished (HTTPRequest originalRequest, HTTPResponse response)
	{
        if (response == null)
        {
            return;
        }

        SeverCallBack call = JsonMapper.ToObject<SeverCallBack>(response.DataAsText);
        if (call == null)
        {
            return;
        }

        if (call.code != 0)
        {
            //全局的飘字信息
            ClientTools.ShowTips(call.msg);
        }
        else
        {
            if (call.data == null)
                return;

            int state = call.data.code;
            if (state == 0)
            {
                Debug.Log("本地存档已经是最新版本");
            }
            else if (state == 1)
            {
                Debug.Log("本存档高于服务器版本，需要提交新存档");

                // Uploads with the current localVersion, which writeServerArchive does not raise.
                writeServerArchive();
            }
            else if (state == 2)
            {
                Debug.Log("本存档低于服务器版本，更新本地存档");

                // The local name is kept when the record is replaced with the server's copy.
                string curName = _PlayerData.name;

                // The server archive replaces the record outright, so the car and map managers are
                // resynced from it.
                _PlayerData = call.data.archive;
                CarManager.GetInstance().OnUpdataCarsBySignin(_PlayerData.cars);
                MapManager.GetInstance().OnUpdataMaxMapIdBySignin(_PlayerData.mapInfos, _PlayerData.maxChuangGuanMapid);

                _PlayerData.name = curName;
                localVersion = call.data.archive.version;

                // Saves with the server's version as it is, where writeLocalArchive would raise
                // it.
                updateLocalArchive();
            }
        }
        // This is also reached after an error tip, but not after any early return above. After an
        // early return the flag stays unset and passes to the next read or write callback.
        if (!IsLoginLogged)
        {
            IsLoginLogged = true;
            SDKManager.GetInstance().LogLogin(_PlayerData.id + "", _PlayerData.grading + "");
        }
    }

    /// <summary>
    /// Stores the record with localVersion as it is. It runs after the record has been replaced by
    /// a server copy.
    /// </summary>
    private void updateLocalArchive()
    {
        _PlayerData.version = localVersion;
        PlayerPrefsManager.GetInstance().SavePlayerData(_PlayerData);
    }

    /// <summary>
    /// Each call raises the version by one before saving, including name changes and the save that
    /// SetWatchVideosTime always makes.
    /// </summary>
    public void writeLocalArchive()
    {
        localVersion++;
        _PlayerData.version = localVersion;
        PlayerPrefsManager.GetInstance().SavePlayerData(GetInstance().GetPlayerData());
    }

    /// <summary>
    /// Posts the full record with the current localVersion but does not save locally. Callers that
    /// want both use writeArchive.
    /// </summary>
    private void writeServerArchive()
	{
        _PlayerData.version = localVersion;
		string rawjson = JsonMapper.ToJson(new sendSeverData(StringDefine.WriteArchive, GetInstance().GetDefaultPlayerId(),"",_PlayerData));
        var request = new HTTPRequest(new System.Uri(SERVER_URL), HTTPMethods.Post, onRequestWriteFinished);
        request.RawData = Encoding.UTF8.GetBytes(rawjson);
        request.Send();
	}

    /// <summary>
    /// Early returns match the read callback. A nonempty name from the server overwrites the local
    /// one and saves it locally; without a name, the name event is still raised.
    /// </summary>
    void onRequestWriteFinished (HTTPRequest originalRequest, HTTPResponse response)
	{
        if (response == null)
        {
            return;
        }

        SeverCallBack call = JsonMapper.ToObject<SeverCallBack>(response.DataAsText);
        if (call == null)
        {
            return;
        }

        if (call.code != 0) {
            ClientTools.ShowTips(call.msg);
        } else {
            if (call.data == null)
                return;

            if (!string.IsNullOrEmpty(call.data.name))
            {
                UpdataPlayerName(call.data.name,true);
            }
            else
            {
                SendEventManager.GetInstance().OnSetPlayerNameSucc();
            }

            // On data.code 1 the server's archive replaces the record. The car and map managers
            // are resynced, and the record is saved with the server's version.
            if (call.data.code == 0) {
                Debug.Log ("写入服务器成功");
            } else if (call.data.code == 1) {
                _PlayerData = call.data.archive;
                CarManager.GetInstance().OnUpdataCarsBySignin(_PlayerData.cars);
                MapManager.GetInstance().OnUpdataMaxMapIdBySignin(_PlayerData.mapInfos,_PlayerData.maxChuangGuanMapid);
                localVersion = call.data.archive.version;
                updateLocalArchive();

                if (string.IsNullOrEmpty(_PlayerData.name))
                {
                    GetInstance().UpdataPlayerName(call.data.archive.name, true);
                }
            }
        }
        // When this callback is the first to finish after readArchive, it logs a register event
        // instead of a login. A new record's session, which sends no read request, always ends up
        // here.
        if (!IsLoginLogged)
        {
            IsLoginLogged = true;
            SDKManager.GetInstance().LogRegister(_PlayerData.id + "", "", 0, Gender.FEMALE);
        }
    }
    
    //上传记录
    public void updateOperateRecord(bool isBest, RobotTraceData traceData, string operate)
    {
        // Uploads one run. The operate string is passed through ZipHelper.GetStringByDataset and
        // sent with the map id, car id, revive value and cost time from traceData, plus the isBest
        // flag. The reply is only logged.
        string playerID = GetInstance().GetDefaultPlayerId();

        BaseSendServerData data = new BaseSendServerData(StringDefine.UpdateOperateRecord, playerID,traceData.mapId);
        data.isBest = isBest;
        data.operate = ZipHelper.GetStringByDataset(operate);
        data.revive = traceData.revive;
        data.costTime = traceData.costTime;
        data.useCarId = traceData.carId;

        string rawjson = JsonMapper.ToJson(data);
        var request = new HTTPRequest(new System.Uri(SERVER_URL), HTTPMethods.Post, updateOperateRecordRep);
        request.RawData = Encoding.UTF8.GetBytes(rawjson);
        request.Send();
    }

    void updateOperateRecordRep (HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response == null)
        {
            return;
        }

        SeverCallBack call = JsonMapper.ToObject<SeverCallBack>(response.DataAsText);
        if (call == null)
        {
            return;
        }

        if (call.code != 0) {
            ClientTools.ShowTips (call.msg);
            return;
        }

        if (call.data == null)
            return;

        if (call.data.code == 0)
        {
            Debug.Log ("receive server [ UpdateOperateRecord ] response!");
        }
    }

	/// <summary>
	/// The request carries the country id that PlayerRankManager maps from type. Nothing is sent
	/// when MapManager has no map for mapId, and results go to PlayerRankManager.OnUpdataRanks.
	/// </summary>
	public void onSendGetRankDatas(int mapId,int type){

        int countryId = PlayerRankManager.GetInstance().GetCountryIdByRankType(type);
        MapData mapData = MapManager.GetInstance().GetMapDataByID(mapId);
        if (mapData == null)
            return;

        string playerID = GetInstance().GetDefaultPlayerId();

        BaseSendServerData data = new BaseSendServerData(StringDefine.GetRankList, playerID, mapId);
        data.country = countryId;

        string rawjson = JsonMapper.ToJson(data);
        var request = new HTTPRequest(new System.Uri(SERVER_URL), HTTPMethods.Post, onSendGetRankDatasSucc);
        request.RawData = Encoding.UTF8.GetBytes(rawjson);
        request.Send();
	}

    void onSendGetRankDatasSucc (HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response == null)
        {
            return;
        }

        playerRankCallBack call = JsonMapper.ToObject<playerRankCallBack>(response.DataAsText);
        if (call == null)
        {
            return;
        }

        if (call.code != 0) {
            ClientTools.ShowTips (call.msg);
            return;
        }

        if (call.data == null)
            return;

        PlayerRankManager.GetInstance().OnUpdataRanks(call.data);
    }

    /// <summary>
    /// Asks for other players' runs on mapId within the grading range, excluding havenames, and
    /// hands otherOperateArr to MatchingManager. Nothing is sent for an unknown map.
    /// </summary>
    public void onSendGetMatchingPlayers(int mapId, int minGrading,int maxGrading, int needCount, string havenames)
	{
        minGrading = 0;
        Debug.Log(string.Format("匹配MapId {0}", mapId));
        MapData mapData = MapManager.GetInstance().GetMapDataByID(mapId);
        if (mapData == null)
            return;

		string playerID = GetInstance().GetDefaultPlayerId();

        BaseSendServerData data = new BaseSendServerData(StringDefine.GetRealPlayerOperateList, playerID, mapId);
        data.minGrading = minGrading;
        data.maxGrading = maxGrading;
        data.needCount = needCount;
        data.exclue = havenames;

        string rawjson = JsonMapper.ToJson(data);
        var request = new HTTPRequest(new System.Uri(SERVER_URL), HTTPMethods.Post, onSendGetMatchingPlayersSucc);
        request.RawData = Encoding.UTF8.GetBytes(rawjson);
        request.Send();
	}

	void onSendGetMatchingPlayersSucc (HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response == null)
        {
            return;
        }

        matchingPlayerCallBack call = JsonMapper.ToObject<matchingPlayerCallBack>(response.DataAsText);
        if (call == null)
        {
            return;
        }

        if (call.code != 0)
        {
            ClientTools.ShowTips (call.msg);
            return;
        }

        if (call.data == null)
            return;

        MatchingManager.GetInstance().SetMatchingPlayers(call.data.otherOperateArr);
    }

    /// <summary>
    /// Applies and saves the name locally before the server answers. A reply with data then
    /// overwrites it with the server's name; an error reply only shows a tip and leaves the local
    /// name in place.
    /// </summary>
    public void onSendEditPlayerName(string name) {

        UpdataPlayerName(name, true);

        string playerID = GetInstance().GetDefaultPlayerId();

        BaseSendServerData data = new BaseSendServerData(StringDefine.EditPlayerName, playerID);
        data.newName = name;

        string rawjson = JsonMapper.ToJson(data);
        var request = new HTTPRequest(new System.Uri(SERVER_URL), HTTPMethods.Post, onSendGetPlayerNameSucc);
        request.RawData = Encoding.UTF8.GetBytes(rawjson);
        request.Send();
	}

    void onSendGetPlayerNameSucc (HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response == null)
        {
            return;
        }

        PlayerNameCallBack call = JsonMapper.ToObject<PlayerNameCallBack>(response.DataAsText);
        if (call == null)
        {
            return;
        }

        if (call.code != 0) {
            ClientTools.ShowTips (call.msg);
            return;
        }

        if (call.data == null)
            return;
        UpdataPlayerName(call.data.name,true);
    }

    /// <summary>
    /// Sends the clear action without a callback, so the result is never checked and the local
    /// record stays as it is.
    /// </summary>
    public void ClearData()
    {
        string playerID = GetInstance().GetDefaultPlayerId();

        BaseSendServerData data = new BaseSendServerData(StringDefine.ClearData, playerID);

        string rawjson = JsonMapper.ToJson(data);
        new HTTPRequest(new System.Uri(SERVER_URL), HTTPMethods.Post)
            {
                RawData = Encoding.UTF8.GetBytes(rawjson)
            }.Send();
    }

    /// <summary>
    /// Builds the tables if needed and returns an empty string for an unknown id.
    /// </summary>
    public string GetFlag(int id)
    {
        initDatas();
        if (_CountryDataDic.ContainsKey(id))
        {
            return _CountryDataDic[id].GetFlag();
        }
        return "";
    }


    /// <summary>
    /// Returns a new list on each call, so callers can change it without touching the table.
    /// </summary>
    public List<CountryData> GetCountryDatas()
    {
        initDatas();

        return new List<CountryData>(_CountryDataDic.Values);
    }

    public List<CountryData> GetLanguagesDatas()
    {
        initDatas();
        return new List<CountryData>(_LanguagesDataDic.Values);
    }

    /// <summary>
    /// Loads each table only while it is null or empty, from the config keys countrys and Language
    /// with built-in defaults. If parsing gives an empty table, loading is tried again on every
    /// call.
    /// </summary>
    private void initDatas()
    {
        if (_CountryDataDic == null || _CountryDataDic.Count == 0)
        {
            _CountryDataDic = ClientTools.GetCountryDataDic(ConstValueDataManager.GetInstance().GetStringValueEx("countrys", "1,txt_countryname_1;2,txt_countryname_2;3,txt_countryname_3;4,txt_countryname_4;5,txt_countryname_5;6,txt_countryname_6;7,txt_countryname_7;8,txt_countryname_8;9,txt_countryname_9;"));
        }
        if (_LanguagesDataDic == null || _LanguagesDataDic.Count == 0)
        {
            _LanguagesDataDic = ClientTools.GetCountryDataDic(ConstValueDataManager.GetInstance().GetStringValueEx("Language", "1,txt_countrylanguage_1;2,txt_countrylanguage_2;3,txt_countrylanguage_3;"));
        }
    }

    public string GetCountryNameById(int id)
    {
        initDatas();

        if (_CountryDataDic.ContainsKey(id))
        {
            CountryData data = _CountryDataDic[id];
            if (data != null)
            {
                return data.GetName();
            }
        }
        return "";
    }

    public string GetLanguageNameById(int id)
    {
        initDatas();

        if (_LanguagesDataDic.ContainsKey(id))
        {
            CountryData data = _LanguagesDataDic[id];
            if (data != null)
            {
                return data.GetLanguage();
            }
        }
        return "";
    }

    /// <summary>
    /// The instance is created on first use. Every GetInstance() call in this class reaches that
    /// same object.
    /// </summary>
    public static PlayerManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new PlayerManager();
        }
        return m_Manager;
    }
}

/// <summary>
/// The whole save record. It is posted to the server as JSON through LitJson and stored locally
/// through PlayerPrefsManager, and its public fields make up the content.
/// </summary>
public class PlayerData
{
	public int code;
	/// <summary>
	/// Sent with every server read and write. PlayerManager sets it to localVersion before each
	/// save or upload.
	/// </summary>
	public int version;
	public string id = "";
	public string name = "";
	public int country;
    public int language;
    public int exp;
	public int grading;
    public bool isShowAd;
    public int diamond;
    public int gold;
    public int maxChuangGuanMapid;
    public List<CardInfo> cars = new List<CardInfo>();
    public List<MapInfo> mapInfos = new List<MapInfo>();
    public int pipeiPlayTime;
    /// <summary>
    /// Comma-separated login timestamps, at most one per local day, appended by SetLoadingDays.
    /// </summary>
    public string loadingDays = "";
    public List<BuffInfo> buffs = new List<BuffInfo>();
    public int buffId;
    public int lastSigninTime;
    public int curSigninDay;
    public saveZhuanPanData zhuanpanData;
    public int watchVideosTime;
    public int _fuhuoItemCount;
    public List<ItemDataStruct> shop = new List<ItemDataStruct>();
    /// <summary>
    /// A daily count paired with playChouJiangDay, the timestamp of the day it belongs to. On other
    /// days the count is treated as 0.
    /// </summary>
    public int playChouJiangTimeByMeiDay;
    public int playChouJiangDay;
    public int BuyVIPTime;
    public int getViPRewardDay;//领取VIP每日福利时间
    public bool isChaPing;//时候播放插屏
    //备用字段
    public int num1;
    public int num2;
    public int num3;
    public int num4;
    public int num5;
    public int num6;
    public int num7;
    public string str1;
    public string str2;
    public string str3;
    public string str4;
    public bool isAgaree;//是否同意评价
    public bool isStarRating;//是否评价了
    public int starRatingDate;//弹出评价的各自时间
     

    public bool IsHaveGuangGao()
    {
        return isShowAd;
    }

    /// <summary>
    /// Defaults for a new record. Several starting values come from config with fallbacks, and cars
    /// and maps come from their managers. zhuanpanData starts null, which
    /// SetZhuanPanData_ZhuanPanTime treats like a new day.
    /// </summary>
    public void Init()
    {
        code = 0;
        version = 0;
        id = PlayerManager.GetInstance().GetDefaultPlayerId();
        name = "";
        country = ConstValueDataManager.GetInstance().GetIntValueEx("default_country_id",1);
        language = ConstValueDataManager.GetInstance().GetIntValueEx("default_language_id", (int)CommonEnum.LanguageType.English);
        isShowAd = true;
        diamond = ConstValueDataManager.GetInstance().GetIntValueEx("diamond_initialvalue",1000);
        gold = ConstValueDataManager.GetInstance().GetIntValueEx("gold_initialvalue", 1000);
        maxChuangGuanMapid = 0;
        cars = CarManager.GetInstance().InitialCarInfos();
        mapInfos = MapManager.GetInstance().InitialMapInfos();
        buffs = new List<BuffInfo>();
        exp = 0;
        pipeiPlayTime = 0;
        loadingDays = "";
        buffId = 0;
        curSigninDay = 0;
        lastSigninTime = 0;
        zhuanpanData = null;
        watchVideosTime = 0;
        _fuhuoItemCount = 0;
        shop = new List<ItemDataStruct>();
        playChouJiangTimeByMeiDay = 0;
        playChouJiangDay = 0;
        BuyVIPTime = 0;
        getViPRewardDay = 0;
        isChaPing = false;
        //备用字段
        num1 = 0;
        num2 = 0;
        num3 = 0;
        num4 = 0;
        num5 = 0;
        num6 = 0;
        num7 = 0;
        str1 = "";
        str2 = "";
        str3 = "";
        str4 = "";
        isAgaree = false;
        isStarRating = false;
        starRatingDate = 0;
    }

    /// <summary>
    /// Counts the entries of loadingDays, and a null split result counts as 0.
    /// </summary>
    public int GetloadingDays()
    {
        List<string> strs = ClientTools.GetStringListByString(loadingDays, ',');
        if (strs == null)
        {
            strs = new List<string>();
        }

        return strs.Count;
    }
}

/// <summary>
/// Request body for the actions outside archive read and write. token is the device id, and fields
/// a request doesn't set are sent with their defaults.
/// </summary>
public class BaseSendServerData {
    public string action;
	public string token;
    public int mapId;
    public int useCarId;
    public bool isBest;
    public string operate;
    public int costTime;
    public int revive;
    public int country;
    public int minGrading;
    public int maxGrading;
    public int needCount;
    public string exclue = "";//玩家交过匹配的
    public string newName;//新名字


    public BaseSendServerData(string action, string token)
    {
        this.action = action;
        this.token = token;
    }

    public BaseSendServerData(string action, string token, int mapId)
    {
        this.action = action;
        this.token = token;
        this.mapId = mapId;
    }
}

/// <summary>
/// Wrapper for archive read and write, where data holds the PlayerData object.
/// </summary>
public class sendSeverData {
	public string action;
	public string token;
	public string sign;
	public object data;

	public sendSeverData(string _action, string _token, string _sign, object _data)
	{
		action = _action;
		token = _token;
		sign = _sign;
		data = _data;
	}
}

/// <summary>
/// Reply shape for archive and record requests. A nonzero code means msg is shown; otherwise
/// data.code holds the action's status, and archive may hold the server's record.
/// </summary>
public class SeverCallBack
{
	public string msg;
	public int code;
	public SeverEventData data;
}

public class SeverEventData
{
	public int code;
    public string name;
	public PlayerData archive;
}

public class playerRankCallBack
{
	public string msg;
	public int code;
	public PlayerRankDatas data;
}

public class matchingPlayerCallBack
{
	public string msg;
	public int code;
    public MatchingPlayerDatas data;
}

public class PlayerNameCallBack
{
    public string msg;
    public int code;
    public PlayerNameData data;
}

public class PlayerNameData
{
    public string name;
}

/// <summary>
/// One table entry. GetName and GetLanguage both resolve lab through StringManager, so they differ
/// only in which table holds the entry.
/// </summary>
public class CountryData
{
    public int id;
    public string lab;
    public string flag;

    public string GetFlag()
    {
        return flag;
    }

    public string GetName()
    {
        return StringManager.GetInstance().GetValue(lab);
    }

    public string GetLanguage()
    {
        return StringManager.GetInstance().GetValue(lab);
    }

    /// <summary>
    /// true selects the language text and false the country name. Because the lookup is shared,
    /// both return the same string for the same entry.
    /// </summary>
    public string GetNameByYuyanOrGuoJia(bool isyuyan)
    {
        if (isyuyan)
        {
            return GetLanguage();
        }
        return GetName();
    }
}

/// <summary>
/// date is the timestamp of the day that playZhuanpPanTime counts for.
/// </summary>
public class saveZhuanPanData
{
    public int date;//日期
    public int playZhuanpPanTime;//次数
}
