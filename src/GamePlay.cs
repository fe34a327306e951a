/*
 * Sets up and runs one race in a Unity scene. On start it places the main camera, creates the
 * camera and celebration effects, builds the map, spawns the player car (order id 1) and every
 * robot car, sets the background, and shows a countdown panel whose callback starts the race.
 * Events from SendEventManager respawn robots or swap the background. Result methods route a loss
 * to a revive flow (initCar with isRevive, then a second countdown) and a win to either a level
 * celebration or a match ranking that collects finishers in _endIds. _CameraFollow and the effect
 * objects are created in LoadMap, so they exist only after onStart has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NTFrame;
using UnityEngine;

/// <summary>
/// Other code reaches the single live object through SingletonMono&lt;GamePlay&gt;.GetInstance();
/// OnGamePiPeiResult reads IsGameEnd that way too.
/// </summary>
public class GamePlay : SingletonMono<GamePlay>
{
    /// <summary>
    /// Added to the main camera in LoadMap. It stays null when no camera is found, and LoadCar then
    /// skips pointing it at the player car.
    /// </summary>
    private CameraFollow _CameraFollow;

    private Transform _MapTrans;

    /// <summary>
    /// Placed under the scene root and hidden. SetSceneBgTex shows it with only the child that
    /// matches the chosen background, and SetTexture hides it again 0.75 seconds later.
    /// </summary>
    private GameObject _SceneBgEffect;

    /// <summary>
    /// Parented to the camera and hidden until a level win, or a top-three match finish, turns it
    /// on.
    /// </summary>
    private GameObject _WinEffectObj;

    //地图物理边界  
    List<Rectangle> overlapList = new List<Rectangle>();
    GameObject inventedBarGroup;

    /// <summary>
    /// Set by LoadMap and cleared first in onStart. If the map lookup fails it stays null, so
    /// ShowCdTimePanel returns early and the countdown that starts the race never appears.
    /// </summary>
    private MapInfo _CarMapInfo;

    /// <summary>
    /// Objects registered through AddObjToEatMoneyTrans. LoadMapMoneys turns each one back on and
    /// then empties the list, so each object is restored once per map load.
    /// </summary>
    private List<GameObject> _EatMoneyTrans = new List<GameObject>();

    /// <summary>
    /// Holds the pending background name for the SetTexture coroutine. That coroutine is started by
    /// string and takes no parameters, so it reads the name from here.
    /// </summary>
    string _sceneTexName = "";

    /// <summary>
    /// Match finishers keyed by arrival order, starting at 1. The sorted dictionary hands them to
    /// BattleManager.OnGamePiPeiResult in ascending key order. ShowCdTimePanel clears it before
    /// each race.
    /// </summary>
    SortedDictionary<int, RankData> _endIds = new SortedDictionary<int, RankData>();

    /// <summary>
    /// An axis-aligned box on the x/z ground plane. As createSceneBuilding fills it, top is the
    /// larger z and bottom the smaller.
    /// </summary>
    struct Rectangle
    {
        public float left;
        public float top;
        public float right;
        public float bottom;
    }
    /// <summary>
    /// Subscribes to the shared event manager. OnDestroy removes the same handler, so the manager
    /// does not keep calling a destroyed object.
    /// </summary>
    void Awake()
    {
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
    }
    void OnDestroy()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }
    void OnGameChangeHandler(System.Object obj, GameEventArgs e)
    {
        // Unity's overloaded == makes this == null true for a destroyed object. The
        // activeInHierarchy check also skips the handler while inactive, where StartCoroutine
        // cannot run.
        if (this == null || this.gameObject == null || !this.gameObject.activeInHierarchy)
        {
            return;
        }

        if (e == null)
            return;

        if (e.m_type == GameEventArgs.GameEventType.OnRobotAgain)
        {
            // The countdown delay times three; with the configured value at 0.5 the wait is 1.5
            // seconds. The robot is rebuilt at once with a disabled CarController, and
            // robotPauseOrRun is called for it only after the wait.
            float delay = ConstValueDataManager.GetInstance().GetFloatValueEx("txt_daojishidelay", 0.5f) * 3.0f;
            int orderId = e._Int;
            this.initCar(orderId, true);
            StartCoroutine(OnWaitSecond(delay, orderId));
        }
        else if (e.m_type == GameEventArgs.GameEventType.OnUpdatePerfectPiaoYiEffect  || e.m_type == GameEventArgs.GameEventType.OnSetSceneBgTex)
        {
            // No name is passed, so SetSceneBgTex picks a random background and plays the
            // transition effect.
            SetSceneBgTex();
        }
        else if (e.m_type == GameEventArgs.GameEventType.OnGamePause)
        {

        }
    }

    IEnumerator OnWaitSecond(float delay,int orderId)
    {
        yield return new WaitForSeconds(delay);
        BattleManager.GetInstance().robotPauseOrRun(true, orderId);
    }

    /// <summary>
    /// _CarMapInfo is reset first, so a LoadMap that bails out early leaves ShowCdTimePanel nothing
    /// to start. The map and cars must exist before the countdown callback releases the cars.
    /// </summary>
    public void onStart()
    {

        _CarMapInfo = null;
        LoadMap();
        ShowCdTimePanel();
    }

    private Camera GetMainCamera()
    {
        // Looks the camera up by object name, not by tag. Returns null when no object has that
        // exact name or it lacks a Camera.
        GameObject mainCameraGo = GameObject.Find("Main Camera");
        if (mainCameraGo != null)
        {
            return mainCameraGo.GetComponent<Camera>();
        }
        return null;
    }

    /// <summary>
    /// Each early return (no battle data, map info, map data or camera) leaves every later object
    /// in this method uncreated, including the cars.
    /// </summary>
    private void LoadMap()
    {
        BattleData data = BattleManager.GetInstance().BattleData;
        if (data == null)
        {
            return;
        }
        int mapId = data._mapId;
        _CarMapInfo = MapManager.GetInstance().GetMapInfoById(mapId);
        if (_CarMapInfo == null)
        {
            return;
        }
        MapData mapdata = _CarMapInfo.GetData();
        if (mapdata == null)
        {
            return;
        }

        Camera mainCamera = GetMainCamera();
        if (mainCamera == null)
        {
            return;
        }
        mainCamera.transform.localPosition = mapdata.GetCameraPos();
        _CameraFollow = mainCamera.gameObject.AddComponent<CameraFollow>();

        // The three speed effects are hidden, parented to the camera and given fixed names.
        // Nothing else in this class holds a reference to them.
        GameObject quickobj1 = UnityEngine.Object.Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("camera_jiasu01"))) as GameObject;
        GameObject quickobj2 = UnityEngine.Object.Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("camera_jiasu02"))) as GameObject;
        GameObject quickobj3 = UnityEngine.Object.Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("camera_jiasu03"))) as GameObject;
        quickobj1.SetActive(false);
        quickobj2.SetActive(false);
        quickobj3.SetActive(false);
        UITools.setTransParent(quickobj1.transform, mainCamera.transform);
        UITools.setTransParent(quickobj2.transform, mainCamera.transform);
        UITools.setTransParent(quickobj3.transform, mainCamera.transform);
        quickobj1.name = "CameraQuicken01";
        quickobj2.name = "CameraQuicken02";
        quickobj3.name = "CameraQuicken03";

        _WinEffectObj = UnityEngine.Object.Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_celebrate"))) as GameObject;
        if (_WinEffectObj != null)
        {
            // Parented first, then positioned from configured vectors, with the built-in vectors
            // as fallbacks when the keys are missing.
            _WinEffectObj.transform.SetParent(mainCamera.transform);
            UITools.setEffectScaleScript(_WinEffectObj);
            UITools.setActive(_WinEffectObj, false);
            UITools.SetTransformPosition(_WinEffectObj, ConstValueDataManager.GetInstance().GetVector3ValueEx("effect_win_pos", new Vector3(0, 0, 31)));
            UITools.SetTransformRotation(_WinEffectObj, ConstValueDataManager.GetInstance().GetVector3ValueEx("effect_win_rot", new Vector3(-44, 3, -3.5f)));
            UITools.SetTransformScale(_WinEffectObj, ConstValueDataManager.GetInstance().GetVector3ValueEx("effect_win_scale", new Vector3(0, 0, 0)));
            _WinEffectObj.name = "effect_celebrate";
        }

        _SceneBgEffect = UnityEngine.Object.Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_wanfabeijing"))) as GameObject;
        if (_SceneBgEffect != null)
        {
            _SceneBgEffect.transform.SetParent(GameUIManager.GetInstance().sceneRootTransform);
            UITools.setActive(_SceneBgEffect, false);
            UITools.SetTransformPosition(_SceneBgEffect, Vector3.zero);
            UITools.SetTransformScale(_SceneBgEffect, Vector3.one);
        }
        // The generated map root. createSceneBuilding parents its building group under it.
        _MapTrans = SingletonMono<DynamicCreateSceneManager>.GetInstance().generateScene(_CarMapInfo.GetResName());

        // The steps run in this order: restore coins, clear the car registry, spawn all cars, then
        // set the map's own background. A non-empty name takes the direct texture path in
        // SetSceneBgTex, with no transition effect.
        LoadMapMoneys();
        BattleManager.GetInstance().clearALlCarTrans();
        initAllCar();
        ShowStar();
        this.SetSceneBgTex(_CarMapInfo.GetBg());
    }
    /// <summary>
    /// Set by initAllCar from whether any robots exist. LoadCar declares its own local isMatch from
    /// BattleManager, which shadows this field there.
    /// </summary>
    bool isMatch = false;
    /// <summary>
    /// A start-slot table built on the first call to getInitPointId in match mode and reused by
    /// later calls.
    /// </summary>
    int[] rdBeginPointArr;
    /// <summary>
    /// Maps an order id to a key in the map's start-position dictionary. Outside match mode every
    /// car gets slot 1. In match mode the table is indexed by orderId - 1, so order ids must be 1
    /// to 5.
    /// </summary>
    int getInitPointId(int orderId)
    {
        if (isMatch)
        {
            if (rdBeginPointArr == null)
            {
                rdBeginPointArr = new int[5];
                int rd = NGUITools.RandomRange(1, 5);
                // Order 1 takes slot rd, order rd takes slot 1, and the rest keep their own
                // number. For example rd = 3 gives [3,2,1,4,5], and rd = 1 gives [1,2,3,4,5].
                for (int i = 0; i < rdBeginPointArr.Length; i++)
                {
                    if (i == 0)
                    {
                        rdBeginPointArr[i] = rd;
                    }else{
                        if(i == rd - 1)
                        {
                            rdBeginPointArr[i] = 1;
                        }else{
                            rdBeginPointArr[i] = i + 1;
                        }
                    }
                }
            }
            return rdBeginPointArr[orderId - 1];
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Order id 1 is the player and any other id is a robot. A revive places the car at the pose
    /// saved at death, from getDieBeforeData, with no trace list. A fresh spawn uses the start
    /// slot, and for robots the recorded trace. The player's car id comes from BattleData.
    /// </summary>
    public void initCar(int orderId, bool isRevive)
    {
        bool isRobot = orderId != 1;
        int mapId = BattleManager.GetInstance().BattleData._mapId;
        Dictionary<int, CarPosRotData> mapInitPos = MapManager.GetInstance().GetMapDataByID(mapId).GetCarPosRotDatas();
        if (isRobot)
        {
            RobotTraceData data = RobotTraceSaveManager.getInstance().getMatchingRobotTraceByOrderId(orderId);
            List<RobotTraceData> robotTraceList = RobotTraceSaveManager.getInstance().getRobotTraceDataListByMapId(BattleManager.GetInstance().BattleData._mapId);
            // Buffs are taken from the first lookup before any fallback. If that lookup found
            // nothing, the ?? in the LoadCar calls uses the fallback record's buffs instead.
            string[] buffInfo = data != null ? data.buffArr : null;
            if (isRevive)
            {
                if (data == null && robotTraceList != null)
                {
                    foreach (var d in robotTraceList)
                    {
                        // Trace ids are compared by absolute value, so a record with id -3 matches
                        // order 3. The first match wins.
                        int id = Mathf.Abs(d.id);
                        if (orderId == id)
                        {
                            data = d;
                            break;
                        }
                    }
                }
                DieKeepData dieBeforeData = RobotTraceSaveManager.getInstance().getDieBeforeData(orderId);
                LoadCar(orderId, data.carId, dieBeforeData.p,dieBeforeData.r, null, buffInfo ?? data.buffArr,dieBeforeData);

                MonoBehaviour.print("Robot Again!!!->" + orderId);
            }
            else
            {
                if (data == null && robotTraceList != null)
                {
                    foreach (var d in robotTraceList)
                    {
                        int id = Mathf.Abs(d.id);
                        if (orderId == id)
                        {
                            data = d;
                            break;
                        }
                    }
                }
                // A fresh robot gets its start pose from the slot that getInitPointId chooses, and
                // follows the recorded traceList.
                CarPosRotData posRot = mapInitPos[getInitPointId(orderId)];
                LoadCar(orderId, data.carId, posRot._Pos, posRot._Rot, data.traceList, buffInfo ?? data.buffArr, null);
            }
        }
        else
        {
            int carId = BattleManager.GetInstance().BattleData._carId;
            if (isRevive)
            {
                DieKeepData dieBeforeData = RobotTraceSaveManager.getInstance().getDieBeforeData(orderId);
                LoadCar(orderId, carId, dieBeforeData.p, dieBeforeData.r, null, null, dieBeforeData);
                MonoBehaviour.print("Player Again!!!" + orderId);
            }
            else
            {
                CarPosRotData posRot = mapInitPos[getInitPointId(orderId)];
                LoadCar(orderId, carId, posRot._Pos, posRot._Rot, null, null, null);
            }
        }
    }

    /// <summary>
    /// The robot order ids are the keys of getOtherPlayerOperateDict. isMatch is set before the
    /// first initCar, so start slots are shuffled only when robots exist. The player is spawned
    /// first.
    /// </summary>
    private void initAllCar()
    {
        int mapId = BattleManager.GetInstance().BattleData._mapId;
        List<int> robotlist = new List<int>(RobotTraceSaveManager.getInstance().getOtherPlayerOperateDict().Keys);
        isMatch = robotlist.Count > 0;
        initCar(1, false);
        foreach (int orderId in robotlist)
        {
            initCar(orderId, false);
        }
    }

    /// <summary>
    /// Two boxes overlap unless one lies wholly to one side of the other. The comparisons are
    /// strict, so touching edges count: r1.right = 5 and r2.left = 5 is reported as an overlap.
    /// </summary>
    private bool isRectOverlap(Rectangle r1, Rectangle r2)
    {
        return !(r1.right < r2.left || r1.bottom > r2.top || r2.right < r1.left || r2.bottom > r1.top);
    }

    /// <summary>
    /// Scatters box buildings around qualifying road pieces under the map's "Road" child. For each
    /// piece it averages the transform positions to find a centre, builds a rectangle of corners
    /// around it, and walks a grid in 30-unit steps, placing a building only where its 10x10
    /// footprint misses every earlier one. overlapList is cleared at the end, so the overlap check
    /// covers only one call.
    /// </summary>
    void createSceneBuilding()
    {
        GameObject buildingGroup = new GameObject("BuildingGroup");
        Transform buildingGroupTrans = buildingGroup.transform;
        buildingGroupTrans.SetParent(_MapTrans);
        GameObject prefab_building = Resources.Load("Prefabs/sceneFill/building") as GameObject;

        foreach (Transform roadPiece in ClientTools.GetChildComponent<Transform>(_MapTrans.gameObject, "Road"))
        {
            Vector3 center = Vector3.zero;
            Transform[] children = roadPiece.GetComponentsInChildren<Transform>();
            List<Transform> beginEndPos = new List<Transform>();
            // GetComponentsInChildren includes roadPiece itself, so the piece counts toward the 20
            // and toward the average. Pieces with 20 or fewer transforms get no buildings.
            if (children.Length > 20)
            {
                foreach (Transform child in children)
                {
                    center = center + child.position;
                    if (child.name.IndexOf("road") != -1)
                    {
                        beginEndPos.Add(child);
                    }
                }
                center = center / children.Length;

                // Uses the number of children whose names contain "road". With 4 of them and
                // offset 1, the corners sit at centre x plus or minus 40 and centre z plus or
                // minus 30. When the first two markers share a floored x, offset is 0 and the two
                // spans swap axes.
                int offsetx = 10 * beginEndPos.Count;
                int offsetz = 30;
                // Needs at least two "road" children, because elements 0 and 1 are read here.
                int offset = Mathf.Floor(beginEndPos[0].position.x) == Mathf.Floor(beginEndPos[1].position.x) ? 0 : 1;
                //        1-------3
                //        |       |
                //        0-------2
                Vector3[] fourPos = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 0, 0),
                                                    new Vector3(0, 0, 0), new Vector3(0, 0, 0) };
                if (offset == 1)
                {
                    fourPos[0] = new Vector3(center.x - offsetx, 0, center.z - offsetz);
                    fourPos[1] = new Vector3(center.x - offsetx, 0, center.z + offsetz);
                    fourPos[2] = new Vector3(center.x + offsetx, 0, center.z - offsetz);
                    fourPos[3] = new Vector3(center.x + offsetx, 0, center.z + offsetz);
                }
                else
                {
                    fourPos[0] = new Vector3(center.x - offsetz, 0, center.z - offsetx);
                    fourPos[1] = new Vector3(center.x - offsetz, 0, center.z + offsetx);
                    fourPos[2] = new Vector3(center.x + offsetz, 0, center.z - offsetx);
                    fourPos[3] = new Vector3(center.x + offsetz, 0, center.z + offsetx);
                }

                bool heng = false;
                bool zong = false;
                if (Mathf.Floor(fourPos[0].z) == Mathf.Floor(fourPos[1].z))
                {
                    heng = true;
                }
                if (Mathf.Floor(fourPos[0].x) == Mathf.Floor(fourPos[2].x))
                {
                    zong = true;
                }
                // With the 4-marker, offset-1 example, corners 0 and 1 differ in z by 60, so heng
                // is false and heng_num = 60 / 10 = 6. Corners 0 and 2 differ in x by 80, so
                // shu_num = 8.
                int heng_num = heng ? (int)(Mathf.Abs(fourPos[0].x - fourPos[1].x) / 10) : (int)(Mathf.Abs(fourPos[0].z - fourPos[1].z) / 10);
                int shu_num = zong ? (int)(Mathf.Abs(fourPos[0].z - fourPos[2].z) / 10) : (int)(Mathf.Abs(fourPos[0].x - fourPos[2].x) / 10);
                for (int i = 0; i < heng_num; i++)
                {
                    for (int j = 0; j < shu_num; j++)
                    {
                        // Random.Range with int arguments excludes the upper bound, so heights run
                        // from 96 to 104. For a height of 100, integer division gives offsetY =
                        // -(64 - 50) = -14.
                        int buildingH = UnityEngine.Random.Range(96, 105);
                        float px = 0;
                        float pz = 0;
                        int offsetY = -(64 - buildingH / 2);

                        if (heng)
                        {
                            // In the non-heng branch, row i moves pz from corner 0 by 30 per step
                            // toward corner 1. In the non-zong branch, column j moves px by 30 per
                            // step toward corner 2.
                            px = fourPos[0].x < fourPos[1].x ? fourPos[0].x + 30 * i : fourPos[0].x - 30 * i;
                        }
                        else
                        {
                            pz = fourPos[0].z < fourPos[1].z ? fourPos[0].z + 30 * i : fourPos[0].z - 30 * i;
                        }
                        if (zong)
                        {
                            pz = fourPos[0].z < fourPos[2].z ? fourPos[0].z - 30 * j : fourPos[0].z + 30 * j;
                        }
                        else
                        {
                            px = fourPos[0].x < fourPos[2].x ? fourPos[0].x + 30 * j : fourPos[0].x - 30 * j;
                        }

                        Vector3 buildingPos = new Vector3(px, offsetY, pz);
                        Rectangle footprint = new Rectangle();
                        footprint.left = buildingPos.x - 5;
                        footprint.right = buildingPos.x + 5;
                        footprint.top = buildingPos.z + 5;
                        footprint.bottom = buildingPos.z - 5;
                        bool overlap = false;
                        foreach (Rectangle r in overlapList)
                        {
                            if (isRectOverlap(r, footprint))
                            {
                                overlap = true;
                                break;
                            }
                        }
                        if (!overlap)
                        {
                            // The footprint is recorded before the building is created, so the
                            // following grid cells in this call test against it.
                            overlapList.Add(footprint);

                            {
                                GameObject building = GameObject.Instantiate<GameObject>(prefab_building);
                                building.name = "Building";
                                building.transform.SetParent(buildingGroupTrans);
                                building.transform.localScale = new Vector3(10, buildingH, 10);
                                building.transform.position = buildingPos;
                            }
                        }
                    }
                }
            }
        }
        overlapList.Clear();
    }

    public void AddObjToEatMoneyTrans(GameObject go)
    {
        _EatMoneyTrans.Add(go);
    }

    /// <summary>
    /// Turns back on every coin object collected since the last load, then empties the list so
    /// those objects are not touched twice.
    /// </summary>
    public void LoadMapMoneys()
    {
        if (_EatMoneyTrans == null)
        {
            _EatMoneyTrans = new List<GameObject>();
        }
        if (_EatMoneyTrans != null && _EatMoneyTrans.Count > 0)
        {
            for (int i = 0; i < _EatMoneyTrans.Count; i++)
            {
                UITools.setActive(_EatMoneyTrans[i], true);
            }
        }
        _EatMoneyTrans.Clear();
    }

    /// <summary>
    /// Only the player car gets a guide type. The first guide-map check takes precedence over the
    /// second, and robots always get NoCheck.
    /// </summary>
    private GUIDE_TYPE getGuideType(bool isRobot)
    {
        if (!isRobot)
        {
            if (BattleManager.GetInstance().IsYinDaoMap())
            {
                return GUIDE_TYPE.Guide1;
            }

            if (BattleManager.GetInstance().IsDaoLuBianKuanYinDaoMap())
            {
                return GUIDE_TYPE.Guide2;
            }
        }

        return GUIDE_TYPE.NoCheck;
    }

    /// <summary>
    /// A non-null dieKeepData marks a revive. The existing car for this order id is removed before
    /// the card lookup, so an unknown car id leaves no car for that order at all.
    /// </summary>
    private void LoadCar(int orderId, int carId,Vector3 pos, Vector3 rot, List<EventPart> traceList, string[] buffInfo,DieKeepData dieKeepData = null)
    {
        bool isRevive = dieKeepData != null;
        bool isMatch = BattleManager.GetInstance().isMatch();
        bool isRobot = orderId != 1;
        GUIDE_TYPE guideType = getGuideType(isRobot);
        //贡献BUFF信息
        Dictionary<BUFF_TYPE, BuffBar> buffDict = MatchBuffManager.getInstance().initMatchBuff(buffInfo);
        BattleManager.GetInstance().removeCarTrans(orderId);
        CardInfo card = CarManager.GetInstance().GetCardInfoByID(carId);
        if (card == null)
        {
            return;
        }
        UnityEngine.Object prefab = Resources.Load(StringDefine.GetCarPrefabPath(card.GetData().model_name), typeof(UnityEngine.Object));
        if (prefab != null)
        {
            GameObject carGo = UnityEngine.Object.Instantiate(prefab) as GameObject;
            if (!isRevive)
            {
                // Only fresh spawns turn collisions back on between this car's layer and the
                // obstacle layer. A revived car keeps whatever setting is current.
                Physics.IgnoreLayerCollision(CarParam.get().getCarLayerByOrderId(orderId), CarParam.HinderLayer, false);
            }
            int layer = CarParam.get().getCarLayerByOrderId(orderId);
            // Sets the layer on the root's direct children that have no children and on the
            // grandchildren. The root, any child that has children of its own, and deeper levels
            // keep their prefab layers.
            foreach (Transform child in carGo.transform)
            {
                if (child.childCount > 0)
                {
                    foreach (Transform grandChild in child)
                    {
                        grandChild.gameObject.layer = layer;
                    }
                }
                else
                {
                    child.gameObject.layer = layer;
                }
            }

            Transform combinedCarTrans = carGo.transform;
            combinedCarTrans.name = "Car" + orderId;
            combinedCarTrans.tag = "Car";
            UITools.SetTransformPosition(combinedCarTrans, pos);
            UITools.SetTransformRotation(combinedCarTrans, rot);
            CarController carCtr = combinedCarTrans.gameObject.AddComponent<CarController>();
            // The controller starts disabled. The cars are released later through robotPauseOrRun,
            // either by the countdown callback or by the revive flows.
            carCtr.enabled = false;
            BattleManager.GetInstance().addCarTrans(orderId, combinedCarTrans);
            carCtr.initMustInfo(orderId, GetMainCamera(), isRobot, isMatch, guideType, BattleManager.GetInstance().BattleData._mapId, carId, traceList, buffDict);
            carCtr.extendsBeforeData(dieKeepData);
            if (!isRobot)
            {
                if (_CameraFollow != null)
                {
                    // Only the player car is passed to the camera follower, with the revive flag.
                    _CameraFollow.setTarget(combinedCarTrans, carCtr, isRevive);
                }
            }
            else
            {
                UITools.SetMaterials(carGo, true, "_a");
            }
        }
    }

    /// <summary>
    /// Returns null when the scene root is missing or the child path is not found. Callers treat
    /// null as "do nothing".
    /// </summary>
    private UITexture GetSceneBgTex()
    {
        UITexture tex = null;
        if (GameUIManager.GetInstance().sceneRootTransform != null)
        {
            tex = UITools.GetChildComponent<UITexture>(GameUIManager.GetInstance().sceneRootTransform.gameObject, "UIScene/Anchor/tex");
        }
        return tex;
    }

    public void SetSceneBgTex(string name = "")
    {
        // isTime is taken from the caller's argument before any random pick. An empty name means a
        // random background with the effect, and a given name means an immediate swap. A null name
        // picks at random but still swaps immediately, because null != "".
        bool isTime = name != "";
        var tex = GetSceneBgTex();
        if (tex == null)
            return;
        if (string.IsNullOrEmpty(name))
        {
            // The candidate list comes from configuration, falling back to the built-in list. The
            // current SceneBgName is passed along to GetRandomStr.
            name = ClientTools.GetRandomStr(ClientTools.GetStringListByString(ConstValueDataManager.GetInstance().GetStringValueEx("txt_scenebg_names", "wanfabeijing1,wanfabeijing2,wanfabeijing3,wanfabeijing4,wanfabeijing5,wanfabeijing6,wanfabeijing7"), ','), BattleManager.GetInstance().SceneBgName);
        }
        BattleManager.GetInstance().SceneBgName = name;
        // Children whose id is 0 or less are left alone. Each other child is turned on only when
        // its id equals the chosen background's id.
        int id = UITools.GetIdByString(name, "wanfabeijing");
        if (!isTime)
        {
            if (_SceneBgEffect != null)
            {
                for (int i = 0; i < _SceneBgEffect.transform.childCount; i++)
                {
                    var child = _SceneBgEffect.transform.GetChild(i).gameObject;
                    if (child == null)
                        continue;
                    var bgid = UITools.GetIdByObj(child, "effect_wanfabeijing");
                    if (bgid > 0)
                    {
                        UITools.setActive(child, id == bgid);
                    }
                }
            }
            // Stopping by name works here because the coroutine is also started by name. A quick
            // second change cancels the earlier pending swap and hide before a new one begins.
            StopCoroutine("SetTexture");
            UITools.setActive(_SceneBgEffect, true);
            this._sceneTexName = name;
            StartCoroutine("SetTexture");
        }
        else
        {
            UITools.SetUITexture(tex, name);
        }
    }

    /// <summary>
    /// After 0.25 seconds it swaps in the most recent _sceneTexName. After another 0.5 seconds it
    /// hides the transition effect.
    /// </summary>
    private IEnumerator SetTexture()
    {
        yield return new WaitForSeconds(0.25f);
        UITools.SetUITexture(GetSceneBgTex(), this._sceneTexName);
        yield return new WaitForSeconds(0.5f);
        UITools.setActive(_SceneBgEffect, false);
    }

    private void ShowStar()
    {
    }

    private void ShowCdTimePanel()
    {
        if (_CarMapInfo == null)
        {
            return;
        }
        // Clears _endIds so finishers from an earlier match do not carry over. The panel callback
        // plays the map music, switches BattleType to GamePlay, opens UIBattle, releases the cars
        // and closes the guide.
        GameUIManager.GetInstance().TryShowUIGuide(CommonEnum.GuideType.Move, "txt_yindao_yidong");
        _endIds.Clear();
        GameUIManager.GetInstance().ShowPanel("UIGameCDTime", GetPVECDTime(), GetPVECDDelayTime(), new CommonDelegate.VoidDelegate(delegate ()
        {
            MusicManager.GetInstance().PlayBacksound(_CarMapInfo.GetMusicName(), MusicManager.GetInstance().GetBgMusicYinLiang());
            BattleManager.GetInstance().BattleType = CommonEnum.BattleType.GamePlay;
            GameUIManager.GetInstance().ShowPanel("UIBattle");
            executeCarCtrScript();
            GameUIManager.GetInstance().ClosePanel("UIGuide");
        }));
    }


    public int GetPVECDTime()
    {
        return ConstValueDataManager.GetInstance().GetIntValueEx("txt_pve_daojishi", 3);
    }

    /// <summary>
    /// When the key is absent this returns 0.6, while OnGameChangeHandler falls back to 0.5 for the
    /// same key.
    /// </summary>
    public float GetPVECDDelayTime()
    {
        return ConstValueDataManager.GetInstance().GetFloatValueEx("txt_daojishidelay", 0.6f);
    }

    public int GetPVPCDTime()
    {
        // With no configured value the match revive countdown is 0.
        return ConstValueDataManager.GetInstance().GetIntValueEx("txt_pvp_daojishi", 0);
    }

    public float GetPVPCDDelayTime()
    {
        return ConstValueDataManager.GetInstance().GetFloatValueEx("txt_pvp_daojishidelay", 0.5f);
    }

    private void executeCarCtrScript()
    {
        // Passes -1 as the order id, where the other call sites pass a single car's id.
        BattleManager.GetInstance().robotPauseOrRun(true, -1);
    }

    /// <summary>
    /// Looks up the map again from BattleData instead of using _CarMapInfo. It returns silently
    /// when either the battle data or the map info is missing.
    /// </summary>
    private void PlayBGMusic()
    {
        if (BattleManager.GetInstance().BattleData == null)
        {
            return;
        }
        MapInfo mapinfo = MapManager.GetInstance().GetMapInfoById(BattleManager.GetInstance().BattleData._mapId);
        if (mapinfo != null)
        {
            MusicManager.GetInstance().PlayBacksound(mapinfo.GetMusicName(), MusicManager.GetInstance().GetBgMusicYinLiang());
        }
    }

    public void OnResultByGamePlayAgain(bool isneedloading = false)
    {
        if (BattleManager.GetInstance().BattleData == null)
        {
            return;
        }
        // Starts the game again on the same map with the same car.
        BattleManager.GetInstance().OnGameStart(BattleManager.GetInstance().BattleData._mapId, BattleManager.GetInstance().BattleData._carId, false);
    }

    /// <summary>
    /// Acts only in the ChuangGuan pattern while the race is in GamePlay. A loss calls OnGameFail
    /// and then shows UIGameLose. That panel's callback counts one more FuHuoTime and revives with
    /// the PVE countdown length and the PVP delay.
    /// </summary>
    void TryShowUIChuangGuanGameResult(CommonEnum.GameResultType type)
    {
        if (BattleManager.GetInstance().GamePatternType != CommonEnum.GamePatternType.ChuangGuan)
            return;
        if (BattleManager.GetInstance().BattleType != CommonEnum.BattleType.GamePlay)
            return;

        if (type == CommonEnum.GameResultType.Win)
        {
            GameUIManager.GetInstance().ShowPanel("UIGameWinMoney");
        }
        else
        {
            //FuHuo
            BattleManager.GetInstance().OnGameFail();
            GameUIManager.GetInstance().ShowPanel("UIGameLose", new CommonDelegate.VoidDelegate(delegate ()
            {
                BattleManager.GetInstance().FuHuoTime += 1;
                OnFuHuoSucc(GetPVECDTime(), GetPVPCDDelayTime());
            }));
        }
    }

    /// <summary>
    /// In match mode a failure revives the player at once, with no panel. Nothing happens once the
    /// battle or this object has been marked as ended.
    /// </summary>
    void OnGamePiPeiResult(CommonEnum.GameResultType type)
    {
        if (BattleManager.GetInstance().GamePatternType != CommonEnum.GamePatternType.PiPei)
            return;
        if (BattleManager.GetInstance().BattleType == CommonEnum.BattleType.GameEnd)
            return;
        if (NTFrame.SingletonMono<GamePlay>.GetInstance().IsGameEnd)
            return;

        if (type == CommonEnum.GameResultType.Fail)
        {
            OnFuHuoSucc(GetPVPCDTime(), GetPVPCDDelayTime());
        }
    }

    public void OnResultByGameLose()
    {
        if (BattleManager.GetInstance().BattleData == null)
        {
            return;
        }
        // Resets WanMeiPiaoYi before dispatching to the ChuangGuan or the match handler.
        BattleManager.GetInstance().WanMeiPiaoYi = false;

        if (BattleManager.GetInstance().GamePatternType == CommonEnum.GamePatternType.ChuangGuan)
        {
            TryShowUIChuangGuanGameResult(CommonEnum.GameResultType.Fail);
            return;
        }
        OnGamePiPeiResult(CommonEnum.GameResultType.Fail);
    }

    /// <summary>
    /// Set true in the match wait-panel callback. OnGamePiPeiResult then blocks any further revive.
    /// </summary>
    public bool IsGameEnd = false;

    /// <summary>
    /// Respawns the player at its death pose and holds BattleType at GameCdTime during the
    /// countdown. The callback restarts music, returns to GamePlay and releases only order 1.
    /// </summary>
    void OnFuHuoSucc(int time, float delay)
    {
        initCar(1, true);

        BattleManager.GetInstance().BattleType = CommonEnum.BattleType.GameCdTime;

        BattleManager.GetInstance().OnUpdateFuHuoDatas();
        GameUIManager.GetInstance().ShowPanel("UIGameCDTimeByFuHuo", time, delay, new CommonDelegate.VoidDelegate(delegate ()
        {
            PlayBGMusic();
            BattleManager.GetInstance().BattleType = CommonEnum.BattleType.GamePlay;
            BattleManager.GetInstance().robotPauseOrRun(true, 1);

        }));

    }

    private void closedBattleUI()
    {
        GameUIManager.GetInstance().ClosePanel("UIGameCDTime");
        GameUIManager.GetInstance().ClosePanel("UIBattle");
        GameUIManager.GetInstance().ClosePanel("UICarDriftTip");
        GameUIManager.GetInstance().ClosePanel("UIEnergyTip");
    }

    private void closedAllEffect()
    {
    }

    public void OnResultByGameWin(int orderId, float moneyAppendScale, float expAppendScale)
    {
        // The scales arrive as percentages: 150 becomes 1.5.
        moneyAppendScale /= 100f;
        expAppendScale /= 100f;
        if (BattleManager.GetInstance().GamePatternType == CommonEnum.GamePatternType.ChuangGuan)
        {
            // In the ChuangGuan pattern only the local player's finish triggers the win flow, and
            // robot finishes are ignored.
            if (orderId == BattleManager.GetInstance().GetMyorderId())
            {
                closedBattleUI();
                MusicManager.GetInstance().StopBacksound();
                MusicManager.GetInstance().PlayBacksound(CarParam.FINISH, 0.5f, false);
                BattleManager.GetInstance().OnGameWin(moneyAppendScale, expAppendScale);
                UITools.setActive(_WinEffectObj, true);
                GameUIManager.GetInstance().ShowPanel("UIGameWinEffect");
                StartCoroutine("ShowUIWin");
            }
        }
        else
        {
            if (BattleManager.GetInstance().BattleType == CommonEnum.BattleType.GameEnd)
                return;
            RankData rankdata = BattleManager.GetInstance().GetRankDataById(orderId);
            // A rank of 3 or more keeps the buff scales, while ranks below 3 get zero.
            if (rankdata != null && rankdata._rank >= 3)
            {
                rankdata.moneyBuff = moneyAppendScale;
                rankdata.expBuff = expAppendScale;
            }
            else if (rankdata != null)
            {
                rankdata.moneyBuff = 0;
                rankdata.expBuff = 0;
            }
            if (rankdata != null)
            {
                // Keys grow from 1 in finishing order. A second call for the same order id adds
                // another entry.
                int idkey = _endIds.Count;
                _endIds.Add(idkey + 1, rankdata);
            }
            // The first finisher switches to GameEndCDTime and opens the wait panel. Later
            // finishers only add their rank data to _endIds.
            if (BattleManager.GetInstance().BattleType != CommonEnum.BattleType.GameEndCDTime)
            {
                BattleManager.GetInstance().BattleType = CommonEnum.BattleType.GameEndCDTime;
                closedBattleUI();
                GameUIManager.GetInstance().ShowPanel("UIWaitTime", new CommonDelegate.VoidDelegate(delegate ()
                {
                    IsGameEnd = true;
                    BattleManager.GetInstance().BattleType = CommonEnum.BattleType.GameEnd;
                    BattleManager.GetInstance().robotPauseOrRun(false, -1);
                    BattleManager.GetInstance().OnGamePiPeiResult(_endIds);

                    RankData myRankData = BattleManager.GetInstance().GetRankDataById(BattleManager.GetInstance().GetMyorderId());
                    if (myRankData == null)
                        return;

                    // A rank of 3 or better plays the celebration first, and ShowUIPiPeiWin opens
                    // the result after the configured delay. Worse ranks go straight to the result
                    // panel.
                    if (myRankData._rank <= 3)
                    {
                        UITools.setActive(_WinEffectObj, true);
                        StartCoroutine("ShowUIPiPeiWin");
                    }
                    else
                    {
                        GameUIManager.GetInstance().ShowPanel("UIGameMatchResult");
                    }
                }));
            }
        }
    }

    IEnumerator ShowUIWin()
    {
        // Waits 1.5 seconds, letting the celebration effect and panel play before the money panel
        // opens.
        yield return new WaitForSeconds(1.5f);
        StopCoroutine("ShowUIWin");
        GameUIManager.GetInstance().ShowPanel("UIGameWinMoney");
    }

    IEnumerator ShowUIPiPeiWin()
    {
        // The wait is configured, with a fallback of 2 seconds.
        yield return new WaitForSeconds(ConstValueDataManager.GetInstance().GetFloatValueEx("effect_win_playtime", 2f));
        StopCoroutine("ShowUIPiPeiWin");
        GameUIManager.GetInstance().ShowPanel("UIGameMatchResult");
    }

    void Update()
    {
        //单机游戏GM界面
        if (Input.GetKeyDown(KeyCode.PageDown))
        {
            bool isShowGM = true;
            var panel = GameUIManager.GetInstance().GetPanel("UIGM");
            // PageDown toggles the GM panel. It opens when the panel was never created or is
            // inactive, and closes otherwise.
            if (panel == null)
            {
                isShowGM = true;
            }
            else
            {
                isShowGM = !panel.isActiveAndEnabled;
            }

            if (isShowGM)
            {
                GameUIManager.GetInstance().ShowPanel("UIGM");
            }
            else
            {
                GameUIManager.GetInstance().ClosePanel("UIGM");
            }
        }
    }

    /// <summary>
    /// Runs the same start steps as the countdown callback, except that it uses PlayBGMusic for the
    /// map lookup and does not open UIBattle.
    /// </summary>
    void jy()
    {
        PlayBGMusic();
        BattleManager.GetInstance().BattleType = CommonEnum.BattleType.GamePlay;
        executeCarCtrScript();
        GameUIManager.GetInstance().ClosePanel("UIGuide");
    }
}
