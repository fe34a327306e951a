/*
 * Holds the state of one race and ranks its cars. The BattleManager singleton keeps the current
 * BattleData, five car slots (transforms and controllers indexed by order id minus one) and a
 * dictionary of RankData keyed by order id. OnGameStart and OnMatchingGameStart seed the ranks and
 * reach GameEnter, which resets state, creates a BattleData and loads the play scene. Distance
 * updates then flow through OnUpdataRankByIdAndDistance into sortRankByOrderId, which reorders the
 * shared rankArr. OnGameWin and OnGamePiPeiResult end a race and pay gold and experience into
 * PlayerManager, while BattleData turns the run's counters into stars and gold against the map's
 * task list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using NTFrame;
public class BattleManager
{
    /// <summary>
    /// Slot i holds the car whose order id is i + 1; null means no car is in that slot.
    /// </summary>
    private Transform[] carTransArr;
    /// <summary>
    /// Parallel to carTransArr: the CarController read from the same car when it was added.
    /// </summary>
    private CarController[] carCtrArr;
    /// <summary>
    /// Order ids in race order, with index 0 the leader. It starts as 1 to 5 and is only permuted
    /// in place by sortRankByOrderId, so it always holds each id exactly once.
    /// </summary>
    private int[] rankArr;

    /// <summary>
    /// Cars whose passed distances differ by less than this are ranked by world position instead of
    /// by distance.
    /// </summary>
    private const float trackAheadDis = 30f;

    public bool IsWuDi = false;
    public int LastCarId = 0;
    /// <summary>
    /// Car placed into the player's rank entry by FirstAddMyRankToDic; GameEnter uses its carid
    /// argument instead.
    /// </summary>
    public int _CurCarId = 0;
    /// <summary>
    /// Selects the prize list read in OnGamePiPeiResult.
    /// </summary>
    public int _CurMatchId = 0;
    private bool _IsFirst;
    private bool _WanMeiPiaoYi;
    private bool _YinDaoPiaoYiSucc;
    private string _SceneBgName = "";

    /// <summary>
    /// Laps counted by OnGameTryWin outside the ChuangGuan and PiPei modes.
    /// </summary>
    private int _GameRunQuan = 0;
    /// <summary>
    /// Revives used this race. IsCanFuHuo compares it with the configured limit, and it is reset to
    /// 0 at each start and restart.
    /// </summary>
    private int _FuHuoTime = 0;

    private CommonEnum.GamePatternType _GamePatternType = CommonEnum.GamePatternType.ChuangGuan;
    private CommonEnum.BattleType _BattleType = CommonEnum.BattleType.Unknow;

    private BattleData _BattleData;

    /// <summary>
    /// Keyed by order id; the player is always entry 1, added by FirstAddMyRankToDic.
    /// </summary>
    private Dictionary<int, RankData> _RankDic = new Dictionary<int, RankData>();

    /// <summary>
    /// Millisecond time before which OnUpdataRankByIdAndDistance skips writing ranks into RankData;
    /// 0 lets the first update through.
    /// </summary>
    long _updateRankTime = 0;

    private BattleManager()
    {
        // The length of this array fixes the number of car slots at five for both car arrays.
        rankArr = new int[] {1,2,3,4,5};
        carTransArr = new Transform[rankArr.Length];
        carCtrArr = new CarController[rankArr.Length];
    }
    /// <summary>
    /// True only when a BattleData exists, its map is found, and its id equals the configured
    /// "txt_yindao_mapid" (110 when unset). The map must also be open, with its s value at most 0.
    /// </summary>
    public bool IsYinDaoMap()
    {
        if (_BattleData != null)
        {
            MapInfo mapdata = MapManager.GetInstance().GetMapInfoById(_BattleData._mapId);
            if (mapdata != null && _BattleData._mapId == ConstValueDataManager.GetInstance().GetIntValueEx("txt_yindao_mapid", 110) && mapdata.IsOpen() && mapdata.s <= 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only for an existing map that is not open and whose id equals the configured
    /// "yindao_mapid_daolubiankuan" (120 when unset); a null BattleData or an unknown map gives
    /// false.
    /// </summary>
    public bool IsDaoLuBianKuanYinDaoMap()
    {
        if (_BattleData != null)
        {
            MapInfo mapdata = MapManager.GetInstance().GetMapInfoById(_BattleData._mapId);
            if (mapdata != null && !mapdata.IsOpen())
            {
                if (_BattleData._mapId == ConstValueDataManager.GetInstance().GetIntValueEx("yindao_mapid_daolubiankuan", 120))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The player's car is always order id 1, so it lives in slot 0 of the car arrays.
    /// </summary>
    public int GetMyorderId()
    {
        return  1;//顺序id
    }

    /// <summary>
    /// Places orderId at its current position in rankArr and returns that same array, not a copy.
    /// The position is 1 plus the number of other cars ahead. A car trackAheadDis or more away
    /// counts as ahead when its passed distance is larger. A nearer car counts as ahead when its
    /// world position is further along the axis this car faces. Outside a match the array is
    /// returned unchanged; orderId must be 1 to 5.
    /// </summary>
    public int[] sortRankByOrderId(int orderId){

        if (!isMatch()){

            return rankArr;
        }
        int idx = orderId - 1;

        int rank = 1;

        Transform myTrans = carTransArr[idx],hisTrans;




        // With no transform in this slot the whole comparison block is skipped, so rank stays 1
        // and the car is moved to the front.
        float myDis = myTrans != null ? carCtrArr[idx].getPassDistance() : 0;






        if (myTrans != null){

            Vector3 myDir = myTrans.forward.normalized;

            // The heading is snapped to one axis: x when its x component rounds to a nonzero
            // value, otherwise z. The sign along that axis decides which direction counts as
            // ahead.
            bool isAlongX = Mathf.Round(myDir.x) != 0;

            bool isAheadPositive = isAlongX ? myDir.x > 0:myDir.z >0;


      

            for (int i = 0; i < carTransArr.Length; i++)
            {

                hisTrans = carTransArr[i];

                if (hisTrans != null && i != idx){
                    

                    float hisDis = carCtrArr[i].getPassDistance();


                    // Close cars are compared by position along the heading axis rather than by
                    // their passed distances.
                    if (Mathf.Abs(hisDis - myDis) < trackAheadDis){


                        if (isAlongX){

                            if (isAheadPositive &&  hisTrans.position.x > myTrans.position.x){

                               
                                rank ++;
                            }else if(!isAheadPositive &&  hisTrans.position.x < myTrans.position.x){

                                rank ++;
                            }
                        }else{

                            if (isAheadPositive &&  hisTrans.position.z > myTrans.position.z){

                                rank ++;
                            }else if(!isAheadPositive &&  hisTrans.position.z < myTrans.position.z){

                                rank ++;
                            }
                        }

                    }else if (hisDis >myDis){

                        rank ++;
                    }

                }
            }
        }

        // orderIdx is the target slot; myIdx is where orderId sits now, found by the search below.
        int orderIdx = rank - 1;
        int myIdx = orderIdx;

        for (int k = 0; k < rankArr.Length; k++)
        {

            if (rankArr[k] == orderId){
                myIdx = k;
                break;
            }
        }
       

        int rankValue = rankArr[orderIdx];



        // Moves orderId into the target slot and shifts each id between the two slots one step
        // towards the old slot. Example: {1,2,3,4,5} with orderId 4 ranked 2 gives orderIdx 1 and
        // myIdx 3, and becomes {1,4,2,3,5}. With orderId 1 ranked 3, {1,2,3,4,5} becomes
        // {2,3,1,4,5}.
        if (rankValue != orderId){

            int carried = rankValue;
            rankArr[orderIdx] = orderId;

            if (orderIdx < myIdx){

                for (int i = orderIdx + 1; i <= myIdx; i++)
                {

                    int next = rankArr[i];
                    rankArr[i] = carried;
                    carried = next;
                }
            }else{

                for (int i = orderIdx - 1; i >= myIdx; i--)
                {

                    int next = rankArr[i];
                    rankArr[i] = carried;
                    carried = next;
                }
            }
        }

       

        return rankArr;
    }

   
    /// <summary>
    /// Returns the live array, so callers see later reorders and any change they make alters the
    /// stored order.
    /// </summary>
    public int[] getRankArr()
    {
        return rankArr;
    }

    /// <summary>
    /// false selects GameYinDao, true selects GamePlay.
    /// </summary>
    public void OnGameState(bool isEnabled)
    {
        if (!isEnabled)
        {
            BattleType = CommonEnum.BattleType.GameYinDao;
        }
        else
        {
          
            BattleType = CommonEnum.BattleType.GamePlay;
        }
    }

    /// <summary>
    /// Enables or disables car controllers by slot. orderId -1 (the default) touches every car, and
    /// 0 touches every car except those whose name contains the player's id "1". A positive id
    /// touches only the first car whose name contains that number, after which the loop stops. Ids
    /// are matched as substrings of the name. A controller already in the wanted state is left
    /// alone; disabling also resets its last x point and stops its effects and music.
    /// </summary>
    public void robotPauseOrRun(bool isEnabled,int orderId=-1)
    {
        for (int i = 0;  i < carTransArr.Length; i++)
        {
            Transform carTrans = carTransArr[i];
            if (carTrans == null){

                continue;
            }
            if (orderId ==  0){
                 
                if (carTrans.name.IndexOf(GetMyorderId().ToString()) != -1){//我

                    continue;
                }
            }

            if (orderId > 0  && carTrans.name.IndexOf(orderId.ToString()) == -1){ //其他人

                continue;
            }

           CarController carCtr = carCtrArr[i];
           if (carCtr != null && carCtr.enabled != isEnabled){
                carCtr.enabled = isEnabled;
                if (!isEnabled){
                    carCtr.resetLastPointX();
                    carCtr.stopEffectAndBGM();
                }
            }
            if (orderId > 0){

                break;
            }
        }
    }

    /// <summary>
    /// Compares the id UITools.GetIdByObj reads from the object with the key "Car" to the player's
    /// order id 1.
    /// </summary>
    public bool IsMe(GameObject go)
    {
        return UITools.GetIdByObj(go, "Car") == GetMyorderId();
    }

    public bool IsFirst
    {
        get
        {
            return _IsFirst;
        }
        set
        {
            _IsFirst = value;
        }
    }

    public bool WanMeiPiaoYi
    {
        get
        {
            return _WanMeiPiaoYi;
        }
        set
        {
            _WanMeiPiaoYi = value;
        }
    }

    public bool YinDaoPiaoYiSucc
    {
        get
        {
            return _YinDaoPiaoYiSucc;
        }
        set
        {
            _YinDaoPiaoYiSucc = value;
        }
    }

    public string SceneBgName
    {
        get
        {
            return _SceneBgName;
        }
        set
        {
            _SceneBgName = value;
        }
    }

    public int GameRunQuan
    {
        get
        {
            return _GameRunQuan;
        }
        set
        {
            _GameRunQuan = value;
        }
    }

    public int FuHuoTime
    {
        get
        {
            return _FuHuoTime;
        }
        set
        {
            _FuHuoTime = value;
        }
    }

    public CommonEnum.GamePatternType GamePatternType
    {
        get
        {
            return _GamePatternType;
        }
        set
        {
            _GamePatternType = value;
        }
    }

    public CommonEnum.BattleType BattleType
    {
        get
        {
            return _BattleType;
        }
        set
        {
            _BattleType = value;
        }
    }

    /// <summary>
    /// Same effect as the BattleType setter.
    /// </summary>
    public void SetBattleType(CommonEnum.BattleType type)
    {
        _BattleType = type;
    }

    public BattleData BattleData
    {
        get
        {
            return _BattleData;
        }
        set
        {
            _BattleData = value;
        }
    }

    /// <summary>
    /// Updates the run's count when a BattleData exists and optionally raises the UI event. It then
    /// updates the RankData of orderid if that id is in the rank dictionary.
    /// </summary>
    public void OnAddGameJiaSuDai(int orderid,int num,bool issend = true)
    {
        if (BattleData != null)
        {
            _BattleData.AddJiaSuDai(num);
        }
        if (issend)
        {
            SendEventManager.GetInstance().OnUpdateGameJiaSuDai();
        }
        OnUpdataRankJiaSuDai(orderid, num);
    }

    /// <summary>
    /// Same flow as OnAddGameJiaSuDai, for the WanMeiPiaoYi count.
    /// </summary>
    public void OnAddGameWanMeiPiaoYi(int orderid, int num,bool issend = true)
    {
        if (BattleData != null)
        {
            _BattleData.AddWanMeiPiaoYi(num);
        }
        if (issend)
        {
            SendEventManager.GetInstance().OnUpdateGameWanMeiPiaoYi();
        }
        OnUpdataRankWanMeiPiaoYi(orderid, num);
    }

    /// <summary>
    /// Only the player's id (1) adds to BattleData money, which later feeds the gold task. Every
    /// id, including the player's, updates its own RankData gold.
    /// </summary>
    public void OnAddGameGoldCoinCount(int id, int num, bool issend = true)
    {
       
        if (id == GetMyorderId() && BattleData != null)
        {
            _BattleData.AddMoney(num);
        }
        if (issend)
        {
            SendEventManager.GetInstance().OnUpdateGameMoney(id);
        }
        GetInstance().OnUpdataRankGoldCoin(id, num);
    }

    /// <summary>
    /// Stores the latest values in BattleData; ignored when no race is set up.
    /// </summary>
    public void OnUpdataDistance(int distance,string distanceStr,float distanceValue,int time)
    {
        if (BattleData != null)
        {
            _BattleData.SetTimeAndDistance(distance, distanceStr, distanceValue,time);
        }
    }


    /// <summary>
    /// A finish ends that car's race in both the single-race and the match mode (a finish is
    /// terminal). Only a lap mode would add the laps up to the configured count.
    /// </summary>
    public bool OnGameTryWin(int laps = 1)
    {
        if (_GamePatternType == CommonEnum.GamePatternType.ChuangGuan || _GamePatternType == CommonEnum.GamePatternType.PiPei)
        {
            return true;
        }
        // Lap mode from here: laps accumulate across calls until the configured
        // "txt_wujinmap_quan" count (3 when unset) is reached. With laps 1, the third call returns
        // true. The lap count is sent to the UI on every call, including the winning one.
        _GameRunQuan = _GameRunQuan + laps;

        int needroundCount = ConstValueDataManager.GetInstance().GetIntValueEx("txt_wujinmap_quan", 3);

        SendEventManager.GetInstance().OnUpdataGameRunCount(_GameRunQuan);

        if (_GameRunQuan >= needroundCount)
        {
            return true;
        }
        return false;
    }
    public void OnUpdateFuHuoDatas()
    {
       
    }
    /// <summary>
    /// Restarts on the same map and car, so _BattleData must not be null here. The battle type
    /// leaves GameEnd first, so that the player's distance and rank are reset, before the lap and
    /// revive counts.
    /// </summary>
    public void OnSetGamePlayAgainDatas()
    {
        GetInstance().YinDaoPiaoYiSucc = false;
        _WanMeiPiaoYi = false;
        _SceneBgName = "";

        _BattleType = CommonEnum.BattleType.Unknow;
        GetInstance().OnUpdataRankByIdAndDistance(1, 0, 0);

        _GameRunQuan = 0;
        _FuHuoTime = 0;

        // Rebuilding from the old ids zeroes every counter and calculation result and rereads the
        // map data and start position.
        _BattleData = new BattleData(_BattleData._mapId, _BattleData._carId);
      
    }

    /// <summary>
    /// Resets per-race flags and counts and drops the BattleData. GameEnter calls it before
    /// creating the new BattleData, so the order of those two steps matters.
    /// </summary>
    private void ClearByStartPlay()
    {
        GetInstance().YinDaoPiaoYiSucc = false;
        _WanMeiPiaoYi = false;
        _SceneBgName = "";
        _BattleData = null;
        _BattleType = CommonEnum.BattleType.Unknow;
        _GameRunQuan = 0;
        _FuHuoTime = 0;
    }

    /// <summary>
    /// Starts the rank dictionary over with only the player: order id 1, rank 1, flagged as self.
    /// Its data holds the name, country and GetDuanWeiId value from PlayerManager, plus _CurCarId.
    /// </summary>
    private void FirstAddMyRankToDic()
    {
        _RankDic.Clear();

        int id1 = GetMyorderId();
        MatchingPlayerData uData = new MatchingPlayerData(PlayerManager.GetInstance().GetPlayerName(), PlayerManager.GetInstance().GetPlayerCountryId(), PlayerManager.GetInstance().GetDuanWeiId(), 0, GetInstance()._CurCarId, "", null);

        RankData data = new RankData(1,id1, true, uData);
        _RankDic.Add(id1, data);
    }

    /// <summary>
    /// Logs a match-start event and seeds ranks with the player at 1. Each non-null other player
    /// follows at 2, 3, … in dictionary enumeration order, then the race is entered. Other players'
    /// keys must differ from 1, since Dictionary.Add throws on a duplicate key.
    /// </summary>
    public void OnMatchingGameStart(int mapid, int carid,bool uimainhuad = false)
    {
        SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MATCH_START");

        FirstAddMyRankToDic();

        Dictionary<int, MatchingPlayerData> uDataDic = RobotTraceSaveManager.getInstance().getOtherPlayerOperateDict();
        if (uDataDic != null && uDataDic.Count > 0){

            int rank = 1;
            foreach (int id in uDataDic.Keys)
            {
                if (uDataDic[id] != null){

                    rank ++;

                    RankData data1 = new RankData(rank,id, false, uDataDic[id]);
                    _RankDic.Add(id, data1);
                }
            }
        }
        
        GameEnter(mapid, carid, uimainhuad);
    }

    /// <summary>
    /// Checks map indexes 1 to 7 in that order and logs the start or finish event for the first
    /// whose id equals mapId; a map id outside those seven logs nothing.
    /// </summary>
    public void OnTryLogByAdjustMap(int mapId,bool isStart)
    {


        MapData mapdata1 = MapManager.GetInstance().GetMapByIndex(1);
        MapData mapdata2 = MapManager.GetInstance().GetMapByIndex(2);
        MapData mapdata3 = MapManager.GetInstance().GetMapByIndex(3);
        MapData mapdata4 = MapManager.GetInstance().GetMapByIndex(4);
        MapData mapdata5 = MapManager.GetInstance().GetMapByIndex(5);
        MapData mapdata6 = MapManager.GetInstance().GetMapByIndex(6);
        MapData mapdata7 = MapManager.GetInstance().GetMapByIndex(7);

        if (mapdata1 != null && mapdata1.id == mapId)
        {
            if (isStart)
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP1_START");
            }
            else
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP1_FINISH");
            }
            return;
        }


        if (mapdata2 != null && mapdata2.id == mapId)
        {
            if (isStart)
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP2_START");
            }
            else
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP2_FINISH");
            }
            return;
        }


        if (mapdata3 != null && mapdata3.id == mapId)
        {
            if (isStart)
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP3_START");
            }
            else
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP3_FINISH");
            }
            return;
        }


        if (mapdata4 != null && mapdata4.id == mapId)
        {
            if (isStart)
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP4_START");
            }
            else
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP4_FINISH");
            }
            return;
        }



        if (mapdata5 != null && mapdata5.id == mapId)
        {
            if (isStart)
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP5_START");
            }
            else
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP5_FINISH");
            }
            return;
        }




        if (mapdata6 != null && mapdata6.id == mapId)
        {
            if (isStart)
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP6_START");
            }
            else
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP6_FINISH");
            }
            return;
        }


        if (mapdata7 != null && mapdata7.id == mapId)
        {
            if (isStart)
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP7_START");
            }
            else
            {
                SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_MAP7_FINISH");
            }
            return;
        }
    }

    /// <summary>
    /// Resets the game-end flag, records car switches, logs the map start and clears old state,
    /// then builds the BattleData and loads the GamePlay scene. An unknown map id stops after
    /// clearing, leaving BattleData null, the type Unknow and no scene loaded.
    /// </summary>
    private void GameEnter(int mapid, int carid, bool uimainhuad = false)
    {

        SingletonMono<GamePlay>.GetInstance().IsGameEnd = false;
        // A stored old car id of 0 means none is recorded yet, so the first race only records the
        // car; later races log a switch event when the car differs.
        if (PlayerPrefsManager.GetInstance()._oldCarId == 0)
        {
            PlayerPrefsManager.GetInstance()._oldCarId = carid;
        }
        else if (PlayerPrefsManager.GetInstance()._oldCarId != carid)
        {
            SDKManager.GetInstance().LogByAdjust("YOUR_ADJUST_TOKEN_SWITCH_CAR");


            PlayerPrefsManager.GetInstance()._oldCarId = carid;
        }

        OnTryLogByAdjustMap(mapid, true);

        SDKManager.GetInstance().LogQuestBegin(mapid);

        ClearByStartPlay();


        int useMapid = mapid;


        MapInfo mapInfo = MapManager.GetInstance().GetMapInfoById(useMapid);
        if (mapInfo == null)
        {
            return;
        }
        _BattleData = new BattleData(useMapid, carid);
        _BattleType = CommonEnum.BattleType.GamePlay;

        ScenesManager.GetInstance().LoadScene(CommonEnum.SceneType.GamePlay);
    }

    /// <summary>
    /// Single-race entry: requests the map's ranks, marks play time, clears LastCarId and seeds the
    /// rank dictionary with the player alone before entering. With uimainhuad set, CarManager's car
    /// id list is cleared after entry.
    /// </summary>
    public void OnGameStart(int mapid, int carid, bool uimainhuad = false)
    {
        PlayerRankManager.GetInstance().OnTryGetRanks(mapid);

        SDKManager.GetInstance().UpdataPlayTime();

        GetInstance().LastCarId = 0;

        FirstAddMyRankToDic();

        GameEnter(mapid, carid, uimainhuad);

        if (uimainhuad)
        {
            CarManager.GetInstance().GetCarIds.Clear();
        }
    }

    /// <summary>
    /// Revives are allowed while the count used is below the configured "txt_fuhuotime" (1 when
    /// unset): 0 used gives true, 1 used gives false.
    /// </summary>
    public bool IsCanFuHuo()
    {
        int needtime =  ConstValueDataManager.GetInstance().GetIntValueEx("txt_fuhuotime", 1);

        return _FuHuoTime < needtime;
    }

    /// <summary>
    /// Final match ranking. Finishers from enddatas take ranks 1, 2, … in key order. Every car
    /// still in the rank dictionary after they are removed is sorted by ClientTools.onSort and
    /// ranked after them. Prize i of the current match goes to rank i + 1, and the dictionary is
    /// rebuilt from the result. Example: two finishers and three other cars give ranks 1 and 2,
    /// then 3 to 5.
    /// </summary>
    public void OnGamePiPeiResult(SortedDictionary<int, RankData> enddatas)
    {

        // The copy fixes the set iterated, but the RankData objects are shared with the caller, so
        // the _rank values set below are visible there too.
        SortedDictionary<int, RankData> enddatascpy = new SortedDictionary<int, RankData>(enddatas);
        if (_BattleData == null)
        {
            return;
        }

        SortedDictionary<int, RankData> endlist = new SortedDictionary<int, RankData>();
        int rank = 0;
        string str = "";
        foreach (var value in enddatascpy.Values)
        {

            if (value != null)
            {

                int orderId = value._orderId;
                rank++;
                value._rank = rank;
                // Removing finishers leaves only the cars that had not finished for the second
                // ranking pass.
                if (_RankDic.ContainsKey(orderId))
                {
                    _RankDic.Remove(orderId);
                }
                endlist.Add(rank, value);
                str = string.Format("{0} ， 第{1}名：{2}", str, rank, value.GetName());



            }
        }


        List<RankData> rankDatas = new List<RankData>(_RankDic.Values);
      

        rankDatas = ClientTools.onSort(rankDatas);

        if (rankDatas != null && rankDatas.Count > 0){

            for (int i = 0; i < rankDatas.Count; i++)
            {
                RankData data = rankDatas[i];
                if (data != null){

                    rank ++;
                    data._rank = rank;
                    endlist.Add(rank, data);
                }
            }
        }

      
        _RankDic.Clear();



      

        RankData selfRankData = null;
        // Prize entries give gold from _Id and experience from _Num. A null prize entry, or a rank
        // without a prize, keeps the values it already had.
        List<ItemDataStruct> prizeDatas = MatchingManager.GetInstance().GetPrizeDatas(GetInstance()._CurMatchId);
        if (prizeDatas != null && prizeDatas.Count > 0)
        {
            for (int i = 0; i < prizeDatas.Count; i++)
            {
                ItemDataStruct item = prizeDatas[i];
                if (item != null)
                {

                    int endRank = i + 1;
                    if (endlist.ContainsKey(endRank))
                    {
                        RankData data = endlist[endRank];
                        data._goldcoin = item._Id;
                        data._exp = item._Num;

                        data.UpdateMoneyBuff();
                        data.UpdateExpBuff();
                    }
                }
            }
        }
        _RankDic.Clear();
        // endlist is ordered by rank; entries are keyed back by order id for getRankList and
        // GetRankDataById.
        foreach (var item in endlist.Keys)
        {

            RankData itemdata = endlist[item];
            if (_RankDic.ContainsKey(itemdata._orderId))
            {
                _RankDic[itemdata._orderId] = itemdata;
            }
            else
            {
                _RankDic.Add(itemdata._orderId, itemdata);
            }

            if (itemdata._ismySelf)
            {
                selfRankData = itemdata;
            }
        }

        // Only the player's entry pays out, adding its gold and experience to PlayerManager; if
        // the player is absent, nothing is paid.
        if (selfRankData != null)
        {
            PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() + selfRankData._goldcoin, false);

            PlayerManager.GetInstance().SetExp(PlayerManager.GetInstance().GetExpDuanWei() + selfRankData._exp, false, true);
        }
    }

  
    /// <summary>
    /// Marks the race ended, which stops further rank updates; without a BattleData nothing
    /// changes.
    /// </summary>
    public void OnGameFail()
    {
        if (_BattleData == null)
        {
            return;
        }
        _BattleType = CommonEnum.BattleType.GameEnd;
    }

    /// <summary>
    /// Computes stars and gold with moneyAppendScale as a bonus fraction and ends the race. Only if
    /// both map records exist does it save the star count, add the gold, write the local archive
    /// and submit the run time to PlayerRankManager. The type is GameEnd even when the map checks
    /// return early.
    /// </summary>
    public void OnGameWin(float moneyAppendScale = 0, float expAppendScale = 0)
    {
        if (_BattleData == null)
        {
            return;
        }
        _BattleData.OnCalculationWinData(moneyAppendScale);
        _BattleType = CommonEnum.BattleType.GameEnd;

        if (MapManager.GetInstance().GetMapInfoById(_BattleData._mapId) == null)
        {
            return;
        }

        if (MapManager.GetInstance().GetMapDataByID(_BattleData._mapId) == null)
        {
            return;
        }

        MapManager.GetInstance().OnUpdataMapInfoByIdAndStar(_BattleData._mapId, _BattleData._calculation_star, false);

        int goldCoin = _BattleData._calculation_GoldCoin;


        

        PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() + goldCoin, false);

        PlayerManager.GetInstance().writeLocalArchive();

        PlayerRankManager.GetInstance().UpdataRanksByMy(_BattleData._mapId, _BattleData._time);


         
      

    }




    /// <summary>
    /// orderId is 1-based. Destroys the CarController component and the car's GameObject, then
    /// empties both slots at once, while Unity completes the destruction later in the frame.
    /// </summary>
    public void removeCarTrans(int orderId)
    {

        orderId--;
        Transform carTrans = carTransArr[orderId];
        if (carTrans != null)
        {

            UnityEngine.Object.Destroy(carCtrArr[orderId]);
            UnityEngine.Object.Destroy(carTrans.gameObject);
        }


        carTransArr[orderId] = null;
        carCtrArr[orderId] = null;

    }

    /// <summary>
    /// Empties all five slots through order ids 1 to 5, including slots that are already empty.
    /// </summary>
    public void clearALlCarTrans()
    {
        for (int i = 1; i <= carTransArr.Length; i++)
        {
            removeCarTrans(i);
        }

    }


    /// <summary>
    /// Fills slot orderId - 1, replacing any car already there without destroying it. The
    /// controller is null when the car has no CarController component.
    /// </summary>
    public void addCarTrans(int orderId, Transform carTrans)
    {
        orderId--;
        carTransArr[orderId] = carTrans;
        carCtrArr[orderId] = carTrans.GetComponent<CarController>();


    }

    public Transform GetCarTransById(int orderId)
    {
        return carTransArr[orderId - 1];
    }

    public CarController GetCarCtrByOrderId(int orderId)
    {
        return carCtrArr[orderId - 1];
    }


    /// <summary>
    /// A match means more than one other player in RobotTraceSaveManager's dictionary; with one or
    /// none, sortRankByOrderId leaves the order alone.
    /// </summary>
    public bool isMatch()
    {
        return RobotTraceSaveManager.getInstance().getOtherPlayerOperateDict().Count > 1;
    }


    /// <summary>
    /// Returns a new list sorted by ClientTools.onSort; editing the list does not change the
    /// dictionary.
    /// </summary>
    public List<RankData> getRankList()
    {
        if(_RankDic == null){

            _RankDic = new Dictionary<int, RankData>();

        }
        return ClientTools.onSort(new List<RankData>(_RankDic.Values));
    }


    /// <summary>
    /// Ignored after the race ends and for ids not in the rank dictionary. The id's data and
    /// rankArr are updated on every call, but ranks are written into RankData at most once per 800
    /// ms. A call at 1000 ms writes and sets the next time to 1800; a call at 1500 ms skips; one at
    /// 1800 ms writes again. Each call sends the distance-and-rank event for this id.
    /// </summary>
    public void OnUpdataRankByIdAndDistance(int id, float dis, int time)
    {

        if (GetInstance().BattleType == CommonEnum.BattleType.GameEnd){
            return;
        }

        if (_RankDic.ContainsKey(id))
        {
            _RankDic[id].UpdateData(dis, time);
              
            int[] tempRanks = GetInstance().sortRankByOrderId(id);

            long now = ClientTools.GetCurMilliTime();
            if (now >= _updateRankTime)
            {

                _updateRankTime = now + 800;

                for (int i = 0; i < tempRanks.Length; i++)
                {
                    int orderid = tempRanks[i];
                    if (_RankDic.ContainsKey(orderid))
                    {
                        // Rank i + 1 comes from the id's position in rankArr; ids not in the
                        // dictionary are skipped.
                        _RankDic[orderid].UpdataRank(i+1);
                     
                    }
                }

                        
                if (_GamePatternType == CommonEnum.GamePatternType.PiPei)//匹配模式更新排名
                {
                    SendEventManager.GetInstance().UpdataPiPeiRunDistanceAndRank(id);
                }
            }
              


            SendEventManager.GetInstance().OnUpdataRunDistanceAndRank(GetRankDataById(id));


        }
              
    }

    public void OnUpdataRankGoldCoin(int orderid, int addnum)
    {
        if (_RankDic.ContainsKey(orderid))
        {
            _RankDic[orderid].UpdateGoldCoin(addnum);
        }
    }

    public void OnUpdataRankWanMeiPiaoYi(int orderid, int addnum)
    {
        if (_RankDic.ContainsKey(orderid))
        {
            _RankDic[orderid].UpdateWanMeiPiaoYi(addnum);
        }
    }

    public void OnUpdataRankJiaSuDai(int orderid, int addnum)
    {
        if (_RankDic.ContainsKey(orderid))
        {
            _RankDic[orderid].UpdateJiaSuDai(addnum);
        }
    }

   

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public RankData GetRankDataById(int id)
    {
        if (_RankDic.ContainsKey(id))
        {
            return _RankDic[id];
        }
        return null;
    }



    /// <summary>
    /// Created lazily by GetInstance with no locking; the private constructor keeps other code from
    /// making a second instance.
    /// </summary>
    private static BattleManager m_Manager;
    public static BattleManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new BattleManager();
        }
        return m_Manager;
    }


}
/// <summary>
/// Per-race counters for one map and car, plus the stars and gold computed when the race is won.
/// </summary>
public class BattleData
{
    public int _mapId;
    public int _carId;
    public MapInfo _MapInfo = null;
    public MapData _MapData;
    public Vector3 _carDefaultPos;
    public Vector3 _carDefaultRot;
    public int _time = 0;
    public int _distanceNum = 0;
    public string _distanceStr = "";
    public float _distanceValue = 0;
    public int _money = 0;
    public int _jiasudaiNum = 0;
    public int _wanMeiPiaoYiNum = 0;

    public int _matchId;


    /// <summary>
    /// Results of the last calculation; zeroed at the start of each calculation.
    /// </summary>
    public int _calculation_GoldCoin = 0;
    public int _calculation_star = 0;
    public int _calculation_exp = 0;




    /// <summary>
    /// Reads the map info and map data for the id. If either is missing it stops early, leaving the
    /// start position at zero and _MapData possibly null, which makes the win calculation leave
    /// every result at zero.
    /// </summary>
    public BattleData(int mapId, int carId)
    {

        _mapId = mapId;
        _carId = carId;
        _MapInfo = MapManager.GetInstance().GetMapInfoById(_mapId);
        if (_MapInfo == null)
        {
            return;
        }
        _MapData = MapManager.GetInstance().GetMapDataByID(_mapId);
        if (_MapData == null)
        {

            return;
        }

        _carDefaultPos = _MapData.GetCarPos();
        _carDefaultRot = _MapData.GetCarRot();
        _distanceNum = 0;
        _distanceStr = "";
        _distanceValue = 0;
        _money = 0;
        _jiasudaiNum = 0;
        _wanMeiPiaoYiNum = 0;
        _time = 0;



    }

    public CardData GetCarData()
    {
        return CarManager.GetInstance().GetDataById(_carId);
    }


    public void AddMoney(int num)
    {
       
        _money = _money + num;
    }

    /// <summary>
    /// Replaces the stored count with num instead of adding to it; AddWanMeiPiaoYi does the same.
    /// </summary>
    public void AddJiaSuDai(int num)
    {

        _jiasudaiNum = num;


    }

    public void AddWanMeiPiaoYi(int num)
    {

        _wanMeiPiaoYiNum = num;

    }

    public void SetTimeAndDistance(int distance, string distanceStr, float distanceValue,int time)
    {
        _distanceNum = distance;
        _distanceStr = distanceStr;
        _distanceValue = distanceValue;
        _time = time;

    }

    /// <summary>
    /// Gold eaten times the configured "gameplaye_getmoney_jishu" multiplier (1 when unset); for
    /// example, 40 coins with multiplier 2 gives 80.
    /// </summary>
    public int GetEatGoldNum()
    {
        int scale = ConstValueDataManager.GetInstance().GetIntValueEx("gameplaye_getmoney_jishu", 1);
        return _money * scale;
    }

    public float GetWanChengDuValue()
    {
        return _distanceValue;
    }

    public string GetDistanceStr()
    {
        return _distanceStr;
    }

    /// <summary>
    /// Empty string when the map info was not found.
    /// </summary>
    public string GetSceneBg()
    {
        if (_MapInfo != null)
        {
            return _MapInfo.GetBg();
        }

        return "";
    }

    public MapData GetMapData()
    {
        return _MapData;
    }


    private void onClearCalculation()
    {

        _calculation_GoldCoin = 0;
        _calculation_star = 0;
        _calculation_exp = 0;

    }

    /// <summary>
    /// Clears previous results, then counts stars from the map's task list and pays gold for them;
    /// without map data all results stay zero.
    /// </summary>
    public void OnCalculationWinData(float moneyAppendScale)
    {
        onClearCalculation();

        //计算星星和 获得的金币

        if (_MapData == null)
        {
            return;
        }
        List<ItemDataStruct> taskDataList = _MapData.GetTaskList();
        List<ItemDataStruct> achievedList = GetCurTaskValueList(taskDataList);

        int star = CalculationMapStar(taskDataList, achievedList);
        _calculation_star = star;

        OnCalculationGoldCoinData(_calculation_star, moneyAppendScale);

    }

    /// <summary>
    /// With star 0, gold is 0 whenever the map's stored star is 0 or more.
    /// </summary>
    public void OnCalculationLoseData()
    {
        onClearCalculation();
        OnCalculationGoldCoinData(0);
     
    }



    /// <summary>
    /// Pays only for stars above the best stored for the map, at _MapData.money per new star, plus
    /// moneyAppendScale of that amount, truncated. Example: 3 stars over a stored 1 at 50 per star
    /// gives 100, and scale 0.5 adds 50, for 150. A result at or below the stored best gives 0.
    /// </summary>
    public void OnCalculationGoldCoinData(int star = 0,float moneyAppendScale = 0)
    {

        //计算获得的金币


        int oldStar = MapManager.GetInstance().GetStarById(_mapId);
        if (star > oldStar)
        {
            int coins = (star - oldStar) * _MapData.money;
            // A zero or negative money value on the map yields 0 before the bonus.
            if (coins <= 0)
            {
                coins = 0;
            }

            float bonus = (coins * moneyAppendScale);

            coins = coins + (int)bonus;

            _calculation_GoldCoin = coins;

        }
        else
        {
            _calculation_GoldCoin = 0;
        }
    }


    /// <summary>
    /// Builds the achieved value for each non-null task, in the same order: id 1 is always 1, 2 the
    /// multiplied gold, 3 _jiasudaiNum, 4 _wanMeiPiaoYiNum, and any other id 0.
    /// </summary>
    public List<ItemDataStruct> GetCurTaskValueList(List<ItemDataStruct> list)
    {
        List<ItemDataStruct> endlist = new List<ItemDataStruct>();


        if (list != null && list.Count > 0)
        {

            for (int i = 0; i < list.Count; i++)
            {
                ItemDataStruct task = list[i];
                if (task != null)
                {

                    int taskId = task._Id;

                    int value = 0;


                    if (taskId == 2)
                    {
                        value = GetEatGoldNum();
                    }
                    else if (taskId == 3)
                    {

                        value = _jiasudaiNum;
                    }
                    else if (taskId == 4)
                    {
                        value = _wanMeiPiaoYiNum;
                    }
                    else if (taskId == 1)
                    {
                        value = 1;
                    }

                    
                    ItemDataStruct achieved = new ItemDataStruct(taskId,value);
                    endlist.Add(achieved);

                }
            }

        }

        return endlist;
    }

    /// <summary>
    /// One star per task whose id has an achieved entry with a value at least the task's target;
    /// each task counts at most once. Example: targets (1,1), (2,100), (3,5) against achieved
    /// (1,1), (2,80), (3,5) give 2 stars.
    /// </summary>
    private int CalculationMapStar(List<ItemDataStruct> list, List<ItemDataStruct> valuelist)
    {
        int star = 0;
        if (list != null && list.Count > 0)
        {

            for (int i = 0; i < list.Count; i++)
            {

                ItemDataStruct task = list[i];
                if (task != null)
                {

                    if (valuelist != null && valuelist.Count > 0)
                    {

                        for (int j = 0; j < valuelist.Count; j++)
                        {
                            ItemDataStruct achieved = valuelist[j];
                            if (achieved != null)
                            {

                                if (task._Id == achieved._Id && achieved._Num >= task._Num)
                                {
                                    star++;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        return star;
    }
}
