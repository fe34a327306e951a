/*
 * Keeps two views of the cars. The first is configuration, loaded by InitDatas from the JSON
 * resource "json/Car" into _CardDatasDic. The second is the player's state per car (owned flag and
 * a counter) in _CarList, keyed by the same ids. InitDatas has to run first, because
 * InitialCarInfos, OnUpdataCarsBySignin and every CardInfo accessor read _CardDatasDic. After
 * sign-in fills _CarList, the update methods re-check unlock rules through CardInfo.CheckOpenState
 * and pass the whole list to PlayerManager. CardData turns its string fields into vectors and int
 * lists for display.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 赛车数据管理器。
/// </summary>
public class CarManager
{
    /// <summary>
    /// Created on the first GetInstance call and shared by every caller, including CardInfo, which
    /// reads configuration through it.
    /// </summary>
    static CarManager m_Manager;

    /// <summary>
    /// Builds a default car list from configuration alone: one entry per configured car, ordered by
    /// id through the SortedDictionary, each with time 0. Only the car whose id equals the constant
    /// "carid_initialvalue" is marked owned. Example: configured ids 100, 101 and 102 with the
    /// constant unset give 101 owned and the other two not owned.
    /// </summary>
    public List<CardInfo> InitialCarInfos()
    {
        SortedDictionary<int, CardInfo> cars = new SortedDictionary<int, CardInfo>();

        // 101 is passed as the fallback for when the constant is not configured.
        int startCarId = ConstValueDataManager.GetInstance().GetIntValueEx("carid_initialvalue", 101);

        List<CardData> datas = new List<CardData>(_CardDatasDic.Values);
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i] != null)
                {
                    int carId = datas[i].id;
                    CardInfo info = null;
                    if (carId == startCarId)
                    {
                        info = new CardInfo(carId, true, 0);
                    }
                    else
                    {
                        info = new CardInfo(carId, false, 0);
                    }
                    if (!cars.ContainsKey(carId))
                    {
                        cars.Add(carId, info);
                    }
                }
            }
        }
        return new List<CardInfo>(cars.Values);
    }
    /// <summary>
    /// Rebuilds _CarList from the saved records. Null records, ids without configuration and any
    /// repeat of an id are dropped; the first record for an id wins. Then every configured car
    /// missing from the save is added as not owned with time 0, so _CarList ends up with one entry
    /// per configured car.
    /// </summary>
    public void OnUpdataCarsBySignin(List<CardInfo> savedCars)
    {
        // Emptied first so that entries from an earlier sign-in do not remain.
        _CarList.Clear();
        if (savedCars != null && savedCars.Count > 0)
        {
            for (int i = 0; i < savedCars.Count; i++)
            {
                if (savedCars[i] != null && GetDataById(savedCars[i].id) != null)
                {
                    if (!_CarList.ContainsKey(savedCars[i].id))
                    {
                        _CarList.Add(savedCars[i].id, savedCars[i]);
                    }
                }
            }
        }
        // Saved entries are already keys at this point, so this pass only fills gaps and never
        // overwrites saved progress.
        List<CardData> datas = new List<CardData>(_CardDatasDic.Values);
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i] != null)
                {
                    int carId = datas[i].id;
                    CardInfo info = new CardInfo(carId, false, 0);
                    if (!_CarList.ContainsKey(info.id))
                    {
                        _CarList.Add(info.id, info);
                    }
                }
            }
        }
        // Listeners are notified with -1 as the argument, once the list is complete.
        SendEventManager.GetInstance().OnGetCarInfoSucc(-1);
    }

    /// <summary>
    /// Resets every car, including the starting car, to not owned with time 0, keeping all ids. It
    /// then hands the list to PlayerManager with true as the flag that UpdataCarsByInfo forwards as
    /// issave.
    /// </summary>
    public void Clear()
    {
        // Only fields of the stored objects change, so enumerating Keys while doing this does not
        // modify the dictionary.
        foreach (int id in _CarList.Keys)
        {
            _CarList[id]._have = false;
            _CarList[id].time = 0;
        }
        PlayerManager.GetInstance().SetCarsInfos(new List<CardInfo>(_CarList.Values), true);
    }
    /// <summary>
    /// Splits the cars into owned and not owned, sorts each group with ClientTools.onSort, and
    /// returns owned first, then not owned. The flags choose which groups are included. Cars whose
    /// unlock type is PlayerLevel are left out of both groups. For example, (false, true) returns
    /// only the sorted not-owned cars.
    /// </summary>
    public List<CardInfo> GetCardInfos(bool ishave = true, bool isnohave = true)
    {
        List<CardInfo> cars = new List<CardInfo>(_CarList.Values);
        List<CardInfo> owned = new List<CardInfo>();
        List<CardInfo> notOwned = new List<CardInfo>();
        if (cars != null && cars.Count > 0)
        {
            for (int i = 0; i < cars.Count; i++)
            {
                if (cars[i] != null )
                {
                    if (cars[i].GetUnlockState() != (int)CommonEnum.BuyCarType.PlayerLevel)
                    {
                        if (cars[i]._have)
                        {
                            owned.Add(cars[i]);
                        }
                        else
                        {
                            notOwned.Add(cars[i]);
                        }
                    }
                }
            }
        }

        owned = ClientTools.onSort(owned);
        notOwned = ClientTools.onSort(notOwned);
        // The returned list is new, but its elements are the same CardInfo objects held in
        // _CarList, so changing them changes the manager's state; UpdataCarsByType relies on this.
        cars = new List<CardInfo>();
        if (ishave)
        {
            cars.AddRange(owned);
        }
        if (isnohave)
        {
            cars.AddRange(notOwned);
        }
        return cars;
    }
   
    /// <summary>
    /// Re-checks every not-owned car whose unlock type equals type. CheckOpenState updates the
    /// shared objects in _CarList directly. Returns true if at least one of them is owned
    /// afterwards, and false if none matched or no car was unowned. It neither saves nor calls
    /// SetCarsInfos.
    /// </summary>
    public bool UpdataCarsByType(CommonEnum.BuyCarType type,bool isshow = false)
    {
        List<CardInfo> notOwned = CarManager.GetInstance().GetCardInfos(false, true);//获取没有获得过得车辆。
        if (notOwned == null || notOwned.Count == 0)
        {
            return false;
        }
        bool result = false;
        for (int i = 0; i < notOwned.Count; i++)
        {
            if (notOwned[i] != null && notOwned[i].GetUnlockState() == (int)type)
            {
                notOwned[i].CheckOpenState(isshow);
                if (notOwned[i].IsHave())
                {
                    result = true;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// For each ad-unlock car not yet owned, stores the player's watch count from PlayerManager as
    /// the car's time through UpdataCarsByInfo, which re-checks the threshold. Per-car saving is
    /// off; the archive is written once at the end, and only if some car was gained. The get-car
    /// panel is shown only when isbattle is false.
    /// </summary>
    public void UpdateCarByWatchCD(bool isbattle)
    {
        int time = PlayerManager.GetInstance().GetWatchVideosTime();
        bool issave = false;
        if (_WatchCDCars != null && _WatchCDCars.Count > 0)
        {
            for (int i = 0; i < _WatchCDCars.Count; i++)
            {
                if (_WatchCDCars[i] != null)
                {
                    CardInfo info = GetCardInfoByID(_WatchCDCars[i].id);
                    if (!info.IsHave())
                    {
                        // Example: configured value 3 and a watch count of 3 give time 3 >= 3, so
                        // the car becomes owned; a count of 2 leaves it unowned.
                        UpdataCarsByInfo(info.id, false, time, false, !isbattle);
                        if (GetCardInfoByID(_WatchCDCars[i].id).IsHave())
                        {
                            issave = true;
                            // This class only appends to this list.
                            GetCarIds.Add(_WatchCDCars[i].id);
                        }
                    }
                }
            }
        }

        if (issave)
        {
            PlayerManager.GetInstance().writeArchive();
        }
    }

    /// <summary>
    /// Does nothing to _CarList for unknown ids. With time &gt; 0, the existing entry keeps its
    /// owned flag and gets the new time. Otherwise the entry is replaced by a fresh one built from
    /// ishave and time. CheckOpenState may then grant ownership under the unlock rules, but it
    /// leaves an owned car owned. OnBuyCarSucc is raised for every known id, owned or not.
    /// </summary>
    public void UpdataCarsByInfo(int id, bool ishave, int time = 0, bool issave = false, bool isshowUI = true)
    {
        if (_CarList != null && _CarList.Count > 0 && _CarList.ContainsKey(id))
        {
            CardInfo info = null;
            if (time > 0)
            {
                info = GetCardInfoByID(id);
                info.time = time;
            }
            else
            {
                info = new CardInfo(id, ishave, time);
            }
            // The panel and the purchase event follow below, once.
            info.CheckOpenState();
            // Needed for the path that creates a new object; on the time > 0 path it reassigns the
            // same object.
            _CarList[id] = info;
        
            if (info._have && isshowUI)
            {
                GameUIManager.GetInstance().ShowPanel("UIShowGetCar", new object[] { id });
            }
            SendEventManager.GetInstance().OnBuyCarSucc(id);
        }
        // Runs even for an unknown id, so PlayerManager always receives the current full list.
        PlayerManager.GetInstance().SetCarsInfos(new List<CardInfo>(_CarList.Values), issave);
    }


    /// <summary>
    /// Returns the stored object itself, so callers that change it change _CarList; returns null
    /// for ids not in the list.
    /// </summary>
    public CardInfo GetCardInfoByID(int id)
    {
        if (_CarList != null && _CarList.ContainsKey(id))
        {
            return _CarList[id];
        }
        return null;
    }

    /// <summary>
    /// Loads the car data; ids repeated in the file keep their first entry, and ad-unlock cars are
    /// also listed in _WatchCDCars.
    /// </summary>
    public void InitDatas()
    {
        // Only _WatchCDCars is emptied here; entries already in _CardDatasDic stay, so on a second
        // call an id already present keeps its earlier data.
        _WatchCDCars.Clear();
        List<CardData> datas = TryInitDatas();

        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i] != null)
                {
                    CardData data = datas[i];

                    if (!_CardDatasDic.ContainsKey(data.id))
                    {
                        _CardDatasDic.Add(data.id, data);
                    }

                    if (data.unlock_state == (int)CommonEnum.BuyCarType.Video)
                    {
                        _WatchCDCars.Add(data);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the text asset at Resources path "json/Car" and parses it with LitJson into CardData
    /// objects, matching JSON keys to CardData's public field names. Returns null when the asset is
    /// missing or its text is empty.
    /// </summary>
    List<CardData> TryInitDatas()
    {
        TextAsset carsJson = Resources.Load("json/Car") as TextAsset;
        if (carsJson != null)
        {
            string text = carsJson.text;
            if (!string.IsNullOrEmpty(text))
            {
                return JsonMapper.ToObject<List<CardData>>(text);
            }
        }
        return null;
    }
    /// <summary>
    /// 通过ID取得单个对象。
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public CardData GetDataById(int id)
    {
        // The null result for unknown ids is what lets CardInfo's accessors fall back to "" or 0.
        if (_CardDatasDic.ContainsKey(id))
        {
            return _CardDatasDic[id];
        }
        return null;
    }
    /// <summary>
    /// The instance holds no data until InitDatas is called on it.
    /// </summary>
    public static CarManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new CarManager();
        }

        return m_Manager;
    }

    /// <summary>
    /// Configured cars whose unlock type is Video, in file order; UpdateCarByWatchCD walks this
    /// list.
    /// </summary>
    public List<CardData> _WatchCDCars = new List<CardData>();
    public SortedDictionary<int, CardData> _CardDatasDic = new SortedDictionary<int, CardData>();//赛车数据列表
    /// <summary>
    /// Holds the player's state per car id, always covering every configured car after
    /// OnUpdataCarsBySignin.
    /// </summary>
    public SortedDictionary<int, CardInfo> _CarList = new SortedDictionary<int, CardInfo>();

    /// <summary>
    /// Ids of cars gained through UpdateCarByWatchCD.
    /// </summary>
    public List<int> GetCarIds = new List<int>();
}
/// <summary>
/// 赛车信息。
/// </summary>
public class CardInfo
{
    public int id;       // 配置ID。
    /// <summary>
    /// For Video cars, CheckOpenState compares this with the configured value, and
    /// GetLeftGuangGaoTime shows it as time/value.
    /// </summary>
    public int time;     // 剩余时间（单位：秒）
    public bool _have;   //是否拥有

    /// <summary>
    /// Leaves id 0, time 0 and not owned.
    /// </summary>
    public CardInfo()
    {

    }

    public CardInfo(int _id, bool ishave, int _time = 0)
    {
        id = _id;       // 配置ID。
        time = _time;     // 剩余时间（单位：秒）
        _have = ishave;//是否拥有
    }

    /// <summary>
    /// Looks up the configuration on every call and returns null for an unconfigured id; each
    /// accessor below checks for that.
    /// </summary>
    public CardData GetData()
    {
        return CarManager.GetInstance().GetDataById(id);
    }

    public bool IsHave()
    {
        return _have;
    }

    public string GetName()
    {
        if (GetData() != null)
        {
            return GetData().name;
        }
        return "";
    }

    public string Get3DModelName()
    {
        if (GetData() != null)
        {
            return GetData().model_name;
        }
        return "";
    }

    /// <summary>
    /// Example: time 2 with a configured value of 5 gives "2/5"; an unconfigured car gives "".
    /// </summary>
    public string GetLeftGuangGaoTime()
    {
        if (GetData() != null)
        {
            return string.Format("{0}/{1}", time, GetData().value);
        }
        return "";
    }


    /// <summary>
    /// Sets ownership from the car's unlock type, compared with &gt;= against the configured value:
    /// Video uses time, BattleTimeCount uses GetDuanWeiId, PiPeiTimeCount uses GetPiPeiTime and
    /// LoadDays uses GetLoadDays. The Default and LossDuanwei types leave _have unchanged. When a
    /// car becomes owned and isshow is true, it raises OnBuyCarSucc and opens "UIShowGetCar" with
    /// the id.
    /// </summary>
    public void CheckOpenState(bool isshow = false)
    {
        if (GetData() == null)
        {
            return ;
        }
        // Once owned, a car is not re-checked, so a later drop in a counter cannot take it away.
        if (_have)
        {
            return;
        }
        int value = GetUnlockStateValue();
        if (GetData().unlock_state == (int)CommonEnum.BuyCarType.Default)
        {

        }
        else if (GetData().unlock_state == (int)CommonEnum.BuyCarType.LossDuanwei)
        {

        }
        else if (GetData().unlock_state == (int)CommonEnum.BuyCarType.Video )
        {

            if (time >= value)
            {
                _have = true;
            }
            else
            {
                _have = false;
            }
            if (_have && isshow)
            {
                SendEventManager.GetInstance().OnBuyCarSucc(id);
                GameUIManager.GetInstance().ShowPanel("UIShowGetCar", new object[] { id });
            }
        }
        else if (GetData().unlock_state == ((int)CommonEnum.BuyCarType.BattleTimeCount))
        {
            // Example: value 5 and a current id of 5 give owned; 4 gives not owned.
            if (PlayerManager.GetInstance().GetDuanWeiId() >= value)
            {
                _have = true;
            }
            else
            {
                _have = false;
            }
            if (_have && isshow)
            {
                SendEventManager.GetInstance().OnBuyCarSucc(id);
                GameUIManager.GetInstance().ShowPanel("UIShowGetCar", new object[] { id });
            }
        }
        else if (GetData().unlock_state == ((int)CommonEnum.BuyCarType.PiPeiTimeCount))
        {
            if (PlayerManager.GetInstance().GetPiPeiTime() >= value)
            {
                _have = true;
            }
            else
            {
                _have = false;
            }
            if (_have && isshow)
            {
                SendEventManager.GetInstance().OnBuyCarSucc(id);
                GameUIManager.GetInstance().ShowPanel("UIShowGetCar", new object[] { id });
            }
        }
        else if (GetData().unlock_state == ((int)CommonEnum.BuyCarType.LoadDays))
        {
            if (PlayerManager.GetInstance().GetLoadDays() >= value)
            {
                _have = true;
            }
            else
            {
                _have = false;
            }
            if (_have && isshow)
            {
                SendEventManager.GetInstance().OnBuyCarSucc(id);
                GameUIManager.GetInstance().ShowPanel("UIShowGetCar", new object[] { id });
            }
        }
        else if (GetData().unlock_state == ((int)CommonEnum.BuyCarType.GoldCoin))//不推荐
        {
            if (_have && isshow)
            {
                SendEventManager.GetInstance().OnBuyCarSucc(id);
                GameUIManager.GetInstance().ShowPanel("UIShowGetCar", new object[] { id });
            }
        }

    }



    public int GetUnlockStateValue()
    {
        if (GetData() != null)
        {
            return GetData().value;
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 without configuration; GetCardInfos and UpdataCarsByType compare this against
    /// CommonEnum.BuyCarType values.
    /// </summary>
    public int GetUnlockState()
    {
        if (GetData() != null)
        {
            return GetData().unlock_state;
        }
        return 0;
    }
}



/// <summary>
/// 车骑数据。
/// </summary>
public class CardData
{
    public int id;

    public string name;

    public string model_name;

    /// <summary>
    /// Integer value of CommonEnum.BuyCarType that selects the rule in CheckOpenState.
    /// </summary>
    public int unlock_state;

    /// <summary>
    /// Threshold for the rule chosen by unlock_state, and the denominator shown by
    /// GetLeftGuangGaoTime.
    /// </summary>
    public int value;

    public string position;//车颗展示地点

    public string rotation;//车颗展示旋转量

    public string scale;//车颗展示量

    public string getgoldcoinposandrot;//获得金币特效位置和旋转量。

    public string light;//灯光位置和量。

    public string buff;

    public string googlepay_buykey;

    public Vector3 GetPos()
    {
        return ClientTools.GetVector3ByString(position);
    }

    public Vector3 GetRot()
    {
        return ClientTools.GetVector3ByString(rotation);
    }
    public Vector3 GetScale()
    {
        return ClientTools.GetVector3ByString(scale);
    }

    /// <summary>
    /// Uses the first vector parsed from getgoldcoinposandrot; with none, asks
    /// ConstValueDataManager for "money_effect_pos", passing (0.1, 1, -2) as the fallback.
    /// </summary>
    public Vector3 GetGetMoneyEffectPos()
    {
        List<Vector3> vectors = ClientTools.GetVector3ListByString(getgoldcoinposandrot);
        if (vectors != null && vectors.Count >= 1)
        {
            return vectors[0];
        }
        return ConstValueDataManager.GetInstance().GetVector3ValueEx("money_effect_pos", new Vector3(0.1f, 1f, -2f) );
    }
    /// <summary>
    /// Needs a second vector in the string; with only one, the position comes from the data and the
    /// rotation from "money_effect_rot", with (0, 180, 0) as the fallback.
    /// </summary>
    public Vector3 GetGetMoneyEffectRot()
    {
        List<Vector3> vectors = ClientTools.GetVector3ListByString(getgoldcoinposandrot);
        if (vectors != null && vectors.Count >= 2)
        {
            return vectors[1];
        }
        return ConstValueDataManager.GetInstance().GetVector3ValueEx("money_effect_rot", new Vector3(0f, 180f, 0f));
    }

    public List<Vector3> GetLightPosAndRot()
    {
        return ClientTools.GetVector3ListByString(light);
    }

    /// <summary>
    /// Parses buff as a comma-separated list of ints.
    /// </summary>
    public List<int> GetBuffs()
    {
        return ClientTools.GetIntListByString(buff, ',');
    }




}
