/*
 * Builds a level at runtime from a JSON list of parts, each holding groups of child objects, and
 * later recycles parts the cars have left behind. generateScene parses the data, splits the parts
 * into modules of up to three and builds the first module at once. checkSceneChange then watches
 * the leading car's pass distance and switches on incremental building, after which each
 * dynPartModuleDeal(false) call adds one group of the next module. Every object comes from
 * takeObjCache, which pools objects by prefab path or kind and records each one under the current
 * partIndex, so callDestroyPart can return a whole part to the pools. Children with motion scripts
 * get a pivot and a SportInfo; the motion runs at once or waits until activateHinderArr is called
 * with its part_group_name key, and executeDynSport advances every running motion by one tick per
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ParamWrap
{
    public int objType;
    public string[] paramArr;
    public ParamWrap() { }
    public ParamWrap(int objType, string[] paramArr)
    {
        this.objType = objType;
        this.paramArr = paramArr;
    }
}

public class DynamicCreateSceneManager : NTFrame.SingletonMono<DynamicCreateSceneManager>
{
    /// <summary>
    /// Parts per module: each moduleIndexArr entry holds up to this many comma-separated part
    /// indices.
    /// </summary>
    const int CREATE_PART_COUNT = 3;
    /// <summary>
    /// Subtracted from each module's end distance so the next module starts building before the
    /// leading car reaches it.
    /// </summary>
    const int CREATE_AHEAD_DISTANCE = 500;
    /// <summary>
    /// Extra distance the last car must cover, after its revive point marks a part as passed,
    /// before that part is recycled.
    /// </summary>
    const int DESTROY_MOVE_DISTANCE = 40;
    /// <summary>
    /// Starting capacity for the SportInfo pool, the running motion table, each part's object list
    /// and pools whose key contains "special".
    /// </summary>
    const int POOL_INIT_SIZE = 60;

    Transform curScene;
    CheckScenePartCreate checkPartCreate;
    /// <summary>
    /// Free objects per pool key: the prefab path for prefabs, otherwise the kind ("Collider" or
    /// "EmptyObj"). Objects waiting in a queue are inactive.
    /// </summary>
    Dictionary<string, Queue<GameObject>> gameObjPool;
    /// <summary>
    /// Every object handed out by takeObjCache, listed under the partIndex that was current at the
    /// time, so a part can be recycled as a whole.
    /// </summary>
    Dictionary<int, List<UserGameObj>> partOccupyDict;

    //运动物体池
    Queue<SportInfo> sportPool;
    /// <summary>
    /// Motions advanced by executeDynSport, keyed by runSportIndex, which only grows within a
    /// scene, so keys never repeat.
    /// </summary>
    Dictionary<int, SportInfo> exeSportDict;
    int runSportIndex = 0;
    /// <summary>
    /// Name counter for prefabs placed under a RoadGroup, shared by all parts of the scene, so road
    /// pieces are numbered in build order.
    /// </summary>
    int roadOrderIndex = 0;

    /// <summary>
    /// Loaded prefabs by path, filled by loadPrefab; a path whose load failed is still stored, with
    /// a null value, so it is tried only once.
    /// </summary>
    Dictionary<string, GameObject> matrixCacheDict;
    Dictionary<string, Material> materialCacheDict;
    /// <summary>
    /// Motions with a belongName that wait for activateHinderArr, keyed "part_group_belongName".
    /// </summary>
    Dictionary<string, List<SportInfo>> curSceneHinderDict;
    /// <summary>
    /// Hinder keys added while each part was built, so callDestroyPart can drop the waiting motions
    /// of that part.
    /// </summary>
    Dictionary<int, List<string>> partHinderKeyDict;
    List<PartScene> partList;
    /// <summary>
    /// One entry per module, e.g. "0,1,2"; moduleArrIndex is the next module to build.
    /// </summary>
    string[] moduleIndexArr;
    int[] createModuleDistanceArr;//如果模块不销毁，下一个模块在什么位置生成
    int moduleArrIndex = 0;
    /// <summary>
    /// partIndex and groupIndex mark the part and group being built; takeObjCache, addDynHinder and
    /// the Strike collider names read them, so they must be set before any object of that part or
    /// group is taken.
    /// </summary>
    int partIndex;
    int groupIndex;

    long checkDynSceneChangeTime;
    /// <summary>
    /// Entry j is created with the name of part j + 1 and, when triggered, recycles part j; part 0
    /// has no entry, hence the length Count - 1.
    /// </summary>
    StayDestroyPart[] stayDestroyPartArr;

    /// <summary>
    /// State of incremental building: the root of the part under construction, and which part of
    /// the module and which group of that part come next.
    /// </summary>
    Transform abidingPart = null;
    bool isBeginCreatePart = false;
    int abidingPartIndex;
    int abidingGroupIndex;
    int loadPrefabIndex;
     
    /// <summary>
    /// 每次使用新的场景文件，要先初始化这些参数
    /// </summary>
    void resetParam()
    {
        // Resets counters only; the collections are rebuilt by generateScene, and only when the
        // parsed list is non-empty.
        abidingPart = null;
        isBeginCreatePart = false;
        runSportIndex = 0;
        roadOrderIndex = 0;
        abidingPartIndex = 0;
        abidingGroupIndex = 0;
        loadPrefabIndex = 0;
        moduleArrIndex = 0;
        partIndex = 0;
        groupIndex = 0;
    }

    /// <summary>
    /// 动态的创建场景
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public Transform generateScene(string resName)
    {
        // A null or empty name or a missing data asset leaves every field untouched, and the scene
        // built last (or null) is returned.
        if (resName != null && !(resName == ""))
        {
            TextAsset text = Resources.Load(StringDefine.GetMapFilesPath(resName + "_data")) as TextAsset;
            if (text != null)
            {
                resetParam();
                // The root is created before parsing, so it exists and is returned even when the
                // list parses empty.
                curScene = new GameObject(resName).transform;

                string str = text.text;
                partList = JsonMapper.ToObject<List<PartScene>>(str);

                // With a non-empty list, the previous scene's pools, caches and motion tables are
                // replaced here.
                if (partList != null && partList.Count > 0)
                {
                    gameObjPool = new Dictionary<string, Queue<GameObject>>();
                    partOccupyDict = new Dictionary<int, List<UserGameObj>>(partList.Count - 1);
                    matrixCacheDict = new Dictionary<string, GameObject>();
                    materialCacheDict = new Dictionary<string, Material>(9);
                    curSceneHinderDict = new Dictionary<string, List<SportInfo>>();
                    partHinderKeyDict = new Dictionary<int, List<string>>(partList.Count);
                    sportPool = new Queue<SportInfo>(POOL_INIT_SIZE);
                    exeSportDict = new Dictionary<int, SportInfo>(POOL_INIT_SIZE);

                    // The module count is the part count divided by CREATE_PART_COUNT, rounded up:
                    // 7 parts give 3 modules, "0,1,2", "3,4,5" and "6".
                    int count = partList.Count < CREATE_PART_COUNT ? 1 : (partList.Count % CREATE_PART_COUNT == 0 ? partList.Count / CREATE_PART_COUNT : partList.Count / CREATE_PART_COUNT + 1);
                    moduleIndexArr = new string[count];
                    createModuleDistanceArr = new int[count];
                    stayDestroyPartArr = new StayDestroyPart[partList.Count - 1];

                    // otherInd walks every part once across all modules; a comma is added only
                    // when another index will follow in the same module.
                    int otherInd = 0;
                    for (int j = 0; j < moduleIndexArr.Length; j++)
                    {
                        string modulePartStr = "";
                        int createCount = 0;
                        while (createCount < CREATE_PART_COUNT && otherInd < partList.Count)
                        {
                            modulePartStr += otherInd++;
                            if (++createCount < CREATE_PART_COUNT && otherInd < partList.Count)
                            {
                                modulePartStr += ",";
                            }
                        }
                        moduleIndexArr[j] = modulePartStr;
                        // Pass distance at which the next module starts building, taken from the
                        // last part index in this module times 400 minus CREATE_AHEAD_DISTANCE; e.g. the
                        // module ending at part 2 gives 400*2-500 = 300.
                        createModuleDistanceArr[j] = (400 * ((otherInd - 1)) - CREATE_AHEAD_DISTANCE);
                    }

                    //首先创建第一模块的场景
                    dynPartModuleDeal(true);
                }
            }
        }
        return curScene;
    }

    /// <summary>
    /// Loads and caches the prefabs of the next part in order, one part per call; only objType 1
    /// children name prefabs. Once every part is loaded, a further call switches the checker's
    /// loading flag off instead. takeObjCache instantiates prefabs from this cache, so a part's
    /// prefabs must be loaded before the part is built.
    /// </summary>
    public void loadPrefab()
    {
        if (loadPrefabIndex >= partList.Count)
        {
            checkPartCreate.SetIsLoad(false);
        }
        else
        {
            PartScene partScene = partList[loadPrefabIndex++];
            for (int j = 0; j < partScene.groupList.Count; j++)
            {
                GroupData groupData = partScene.groupList[j];
                for (int k = 0; k < groupData.childList.Count; k++)
                {
                    BaseData child = groupData.childList[k];
                    if (child.param.objType == 1)
                    {
                        string prefabPath = child.param.paramArr[0];
                        if (!matrixCacheDict.ContainsKey(prefabPath))
                        {
                            GameObject go = Resources.Load(StringDefine.GetMapTerrainPath(prefabPath)) as GameObject;
                            matrixCacheDict.Add(prefabPath, go);
                            if (go == null)
                            {
                                // loadPrefabIndex has already been advanced, so minus one gives
                                // this part's index.
                                Debug.LogError(string.Format("not found prefab:{0},Part：{1}->Group：{2}->Child：{3}", prefabPath, loadPrefabIndex - 1, j, k));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// With isOnce, builds every part and group of the current module in one call and adds the
    /// CheckScenePartCreate component to the scene root; generateScene uses this for the first
    /// module. Otherwise each call builds one group, then moves on to the next part and finally to
    /// the next module; e.g. a module of three parts with four groups each takes twelve calls.
    /// </summary>
    public void dynPartModuleDeal(bool isOnce)
    {
        // Returns once every module has been built.
        if (curScene == null || partList == null || moduleArrIndex >= moduleIndexArr.Length) return;

        string[] index_arr = moduleIndexArr[moduleArrIndex].Split(",".ToCharArray());
        if (isOnce)
        {
            for (int i = 0; i < index_arr.Length; i++)
            {
                // Loads prefabs for one more part before the part is built; the first module
                // starts at part 0, so loadPrefabIndex matches partIndex here.
                loadPrefab();
                // partIndex must be set before takeObjCache so the part's objects are recorded
                // under it.
                partIndex = Int32.Parse(index_arr[i]);
                PartScene partScene = partList[partIndex];

                // Part 0 has no destroy entry.
                if (partIndex > 0 && stayDestroyPartArr[partIndex - 1] == null)
                {
                    stayDestroyPartArr[partIndex - 1] = new StayDestroyPart(partScene.name);
                }
                Transform partTran = takeObjCache().transform;
                partTran.name = partScene.name;
                UITools.setTransParent(partTran, curScene, true);
                UITools.SetTransformScale(partTran, Vector3.one);
                for (groupIndex = 0; groupIndex < partScene.groupList.Count; groupIndex++)
                    generateGroup(partScene.groupList[groupIndex], partTran);
             
            }
             
            // Building stays off until checkSceneChange turns it on; loading stays on for the
            // remaining parts.
            checkPartCreate = curScene.gameObject.AddComponent<CheckScenePartCreate>();
            checkPartCreate.SetIsBeginCreate(false);
            checkPartCreate.SetIsLoad(true);
            moduleArrIndex++;
            return;
        }

        bool isFinish = false;
        if (abidingPartIndex < index_arr.Length)
        {
            // After the isOnce call moduleArrIndex is at least 1, so parts here have index 3 or
            // more and partIndex - 1 is in range.
            int partIndex = Int32.Parse(index_arr[abidingPartIndex]);
            this.partIndex = partIndex;
            PartScene partScene = partList[partIndex];

            if(stayDestroyPartArr[partIndex - 1] == null)
            {
                stayDestroyPartArr[partIndex - 1] = new StayDestroyPart(partScene.name);
            }

            // A new part root is made only while building is on and the previous part is finished,
            // meaning abidingPart has been reset to null.
            if (isBeginCreatePart && abidingPart == null)
            {
                abidingPart = takeObjCache().transform;
                abidingPart.name = partScene.name;
                UITools.setTransParent(abidingPart, curScene, true);
                UITools.SetTransformScale(abidingPart, Vector3.one);
            }

            bool isNextPart = false;
            if (abidingGroupIndex < partScene.groupList.Count)
            {
                groupIndex = abidingGroupIndex;
                GroupData groupData = partScene.groupList[abidingGroupIndex];
                generateGroup(groupData, abidingPart);
                // After the last group the root is cleared, so the next call creates a root for
                // the next part.
                if(abidingGroupIndex + 1 < partScene.groupList.Count)
                {
                    abidingGroupIndex++;
                }else
                {
                    isNextPart = true;
                    abidingPart = null;
                    abidingGroupIndex = 0;
                }
            }
            
            if (isNextPart)
            {
                if (abidingPartIndex + 1 < index_arr.Length)
                {
                    abidingPartIndex++;
                    int partIndex2 = Int32.Parse(index_arr[abidingPartIndex]);
                    PartScene partScene2 = partList[partIndex2];

                    // Pacing for the next part is 5000 spread over its group count, e.g. 10 groups
                    // give 500; the first part of a module uses 4000 in checkSceneChange.
                    int interval = (5000) / partScene2.groupList.Count;
                    checkPartCreate.SetInterval(interval);               
                }
                else
                {
                    // Module finished: the part counter returns to 0 for the next module.
                    isFinish = true;
                    abidingPartIndex = 0;
                }
            }

        }
        // Advancing moduleArrIndex makes checkSceneChange compare against this module's distance
        // from now on.
        if (isFinish)
        {
            isBeginCreatePart = false;
            checkPartCreate.SetIsBeginCreate(false);
            moduleArrIndex++;
        }
    }

    /// <summary>
    /// Creates a group holder named after groupType under the part and picks how its children are
    /// arranged: by owner for TurnAreaGroup, with owner-linked dynamic effects for ObstaclesGroup,
    /// and as a flat list otherwise. Because the holder carries the group type as its name,
    /// childInit can recognise obstacle children by parent.name.
    /// </summary>
    void generateGroup(GroupData groupData, Transform partTran)
    {
        Transform groupTran = takeObjCache().transform;
        groupTran.name = groupData.groupType;
        UITools.setTransParent(groupTran, partTran, true);
        UITools.SetTransformScale(groupTran, Vector3.one);

        if (groupData.groupType == GroupType.TurnAreaGroup.ToString())
        {
            generateChild(groupData, 1, groupTran);
        }else if (groupData.groupType == GroupType.ObstaclesGroup.ToString())
        {
            generateChild(groupData, 2, groupTran);
        }else
            generateChild(groupData, 0, groupTran);
    }

    /// <summary>
    /// Starts every waiting motion stored under the given part_group_belongName key and removes the
    /// key, so a second call with the same key does nothing; keys already removed by
    /// callDestroyPart are ignored as well.
    /// </summary>
    public void activateHinderArr(string content)
    {
        if (!string.IsNullOrEmpty(content))
        {
            string prefix = content;
            if (curSceneHinderDict.ContainsKey(prefix))
            {
                List<SportInfo> hinders = curSceneHinderDict[prefix];
                if (hinders != null && hinders.Count > 0)
                {
                    for (int j = 0; j < hinders.Count; j++)
                    {
                        // Fresh runSportIndex keys let the whole batch join the running motions
                        // without clashing with existing keys.
                        exeSportDict.Add(runSportIndex++, hinders[j]);
                    }
                    curSceneHinderDict.Remove(prefix);
                }
            }
        }
    }

    /// <summary>
    /// checkType 0 places children straight under the group as child_0, child_1 and so on.
    /// checkType 1 makes one holder per distinct own value, named after it, and numbers the
    /// children from 0 within each holder.
    /// </summary>
    void generateChild(GroupData groupData, int checkType, Transform parent)
    {
        if (checkType == 0)
        {
            int index = 0;
            for (int j = 0; j < groupData.childList.Count; j++)
            {
                BaseData child = groupData.childList[j];
                string childName = "child_" + (index++);
                childInit(child, childName, parent);
            }
        }
        else if (checkType == 1)
        {
            Dictionary<string, List<BaseData>> childDict = new Dictionary<string, List<BaseData>>();
            for (int j = 0; j < groupData.childList.Count; j++)
            {
                BaseData child = groupData.childList[j];
                if (!childDict.ContainsKey(child.own))
                {
                    childDict.Add(child.own, new List<BaseData>());
                }
                childDict[child.own].Add(child);
            }

            foreach (KeyValuePair<string, List<BaseData>> item in childDict)
            {
                Transform own_tran = takeObjCache().transform;
                own_tran.name = item.Key;
                UITools.setTransParent(own_tran, parent, true);
                UITools.SetTransformScale(own_tran, Vector3.one);

                int index = 0;
                foreach (BaseData child in item.Value)
                {
                    string childName = "child_" + (index++);
                    childInit(child, childName, own_tran);
                }
            }
        }else if(checkType == 2)
        {
            // checkType 2: a child whose own contains "DynEff_" and "_Self" is an owner placed
            // under the group and named without "_Self", e.g. "DynEff_3_Self" becomes "DynEff_3".
            // Other DynEff_ children are collected by own and later placed under the owner of the
            // same name. The remaining children are numbered as in checkType 0.
            Dictionary<string, GameObject> ownerObjDict = new Dictionary<string, GameObject>();
            Dictionary<string, List<BaseData>> ownedChildDict = new Dictionary<string, List<BaseData>>();
            int index = 0;

            for (int j = 0; j < groupData.childList.Count; j++)
            {
                BaseData child = groupData.childList[j];
                if (child.own.Contains("DynEff_"))
                {
                    if (child.own.Contains("_Self"))
                    {
                        string key = child.own.Replace("_Self", "");
                        // A second _Self child with the same key would make Add throw.
                        ownerObjDict.Add(key, childInit(child, key, parent));
                    }else
                    {
                        if (!ownedChildDict.ContainsKey(child.own))
                        {
                            ownedChildDict.Add(child.own, new List<BaseData>());
                        }
                        ownedChildDict[child.own].Add(child);
                    }
                }else
                {
                    string childName = "child_" + (index++);
                    childInit(child, childName, parent);
                }
            }

            // All owners are created in the first pass, so owned children may come before their
            // owner in the list, but every own key here needs a matching _Self child in the same
            // group.
            foreach (KeyValuePair<string, List<BaseData>> item in ownedChildDict)
            {
                int index2 = 0;
                Transform ownerTran = ownerObjDict[item.Key].transform;
                for(int j = 0; j < item.Value.Count; j++)
                {
                    BaseData child = item.Value[j];
                    string childName = "child_" + (index2++);
                    childInit(child, childName, ownerTran);
                }
            }

        }
    }

    /// <summary>
    /// Takes an object of the kind given by objType and places it: 1 is a prefab from the path in
    /// paramArr[0], 2 a trigger box tagged with that value, 3 a trigger box tagged Strike and 4 an
    /// empty object. Plain objects get their world position, rotation and scale from p, r and s,
    /// while objects with a script are placed through dynMixedNodeDeal. Returns the object itself,
    /// not the pivot.
    /// </summary>
    GameObject childInit(BaseData data, string childName, Transform parent)
    {
        int objType = data.param.objType;
        string prefabKey = data.param.paramArr[0];
        GameObject child_obj = null;
        bool isBasicType = true;
        if (objType == 2)
        {
            child_obj = takeObjCache("Collider");
            child_obj.tag = prefabKey;
        }
        else if (objType == 1)
        {
            child_obj = takeObjCache("Prefab", prefabKey);

            // Under an obstacle group holder or a DynEff_ owner the prefab goes on the hinder
            // layer; if it has children, only its direct children change layer.
            if (parent.name == GroupType.ObstaclesGroup.ToString() || parent.name.Contains("DynEff_"))
            {
                if (child_obj.transform.childCount > 0)
                {
                    foreach(Transform child in child_obj.transform){
                        child.gameObject.layer = CarParam.HinderLayer;
                    }
                }
                else
                {
                    child_obj.layer = CarParam.HinderLayer;
                }
            }else if(parent.name == GroupType.RoadGroup.ToString())
            {
                childName = (roadOrderIndex++) + "";
            }

            if (data.script != null)
            {
                isBasicType = false;
                dynMixedNodeDeal(data, child_obj, parent, childName);
            }
        }
        else if (objType == 3)
        {
            child_obj = takeObjCache("Collider");
            child_obj.tag = "Strike";
            // Uses the same part_group_name format as the hinder keys built in addDynHinder.
            childName = string.Format("{0}_{1}_{2}", partIndex, groupIndex, prefabKey);
        }
        else if (objType == 4)
        {
            child_obj = takeObjCache("EmptyObj");
            if (data.script != null)
            {
                isBasicType = false;
                dynMixedNodeDeal(data, child_obj, parent, childName);
            }
        }
        // For scripted children, both the pivot and the object end up named childName.
        child_obj.name = childName;
        if (isBasicType)
        {
            UITools.setTransParent(child_obj.transform, parent, true);
            child_obj.transform.position = UITools.converV3(data.p.x, data.p.y, data.p.z);
            UITools.SetTransformWorldRotation(child_obj, UITools.converV3(data.r.x, data.r.y, data.r.z));
            UITools.SetTransformScale(child_obj, UITools.converV3(data.s.x, data.s.y, data.s.z));
        }

        return child_obj;
    }

    
    /// <summary>
    /// Inserts a pivot at script.center between the parent and the object while the object keeps
    /// its own world position p. Motions run on the pivot, so a Turn swings the object around the
    /// center and a Move carries it along.
    /// </summary>
    void dynMixedNodeDeal(BaseData data, GameObject childObj, Transform parent, string childName)
    {
        Vector3 defR = UITools.converV3(data.r.x, data.r.y, data.r.z);
        Vector3 defS = UITools.converV3(data.s.x, data.s.y, data.s.z);
        GameObject pivot = takeObjCache();
        pivot.name = childName;
        UITools.setTransParent(pivot.transform, parent, true);
        UITools.SetTransformWorldRotation(pivot, defR);
        UITools.SetTransformScale(pivot, Vector3.one);
        pivot.transform.position = UITools.converV3(data.script.center.x, data.script.center.y, data.script.center.z);

        UITools.setTransParent(childObj.transform, pivot.transform, true);
        UITools.SetTransformWorldRotation(childObj, defR);
        UITools.SetTransformScale(childObj, defS);
        childObj.transform.position = UITools.converV3(data.p.x, data.p.y, data.p.z);
        addDynHinder(pivot, data.script, defR, defS);
    }

    /// <summary>
    /// Copies the element data into SportElem values and fills the SportInfo; a type string other
    /// than the four handled here leaves sportType at the enum's default. A motion with no
    /// belongName runs at once; one with a belongName is only filled here and waits for
    /// activateHinderArr.
    /// </summary>
    void mixedSportDataConvertMixedSport(Transform tran, MixedSportData sportData, SportInfo sportInfo)
    {
        SportElem[] sportElemArr = new SportElem[sportData.sportElemArr.Length];
        for (int i = 0; i < sportElemArr.Length; i++)
        {
            SportElemData sportElemData = sportData.sportElemArr[i];
            SportElem sportElem = new SportElem();
            if (sportElemData.type == "Move")
            {
                sportElem.sportType = MixedSport.SportType.Move;
            }
            else if (sportElemData.type == "Turn")
            {
                sportElem.sportType = MixedSport.SportType.Turn;
            }
            else if (sportElemData.type == "SizeVary")
            {
                sportElem.sportType = MixedSport.SportType.SizeVary;
            }
            else if (sportElemData.type == "ColorVary")
            {
                sportElem.sportType = MixedSport.SportType.ColorVary;
            }
            sportElem.duration = sportElemData.duration;
            sportElem.oneV3 = UITools.converV3(sportElemData.oneV3.x, sportElemData.oneV3.y, sportElemData.oneV3.z);
            sportElem.twoV3 = UITools.converV3(sportElemData.twoV3.x, sportElemData.twoV3.y, sportElemData.twoV3.z);
            sportElemArr[i] = sportElem;
        }
        sportInfo.setParam(tran, sportData.belongName, sportData.isOrderly, sportData.isLoop, sportElemArr);
        if (string.IsNullOrEmpty(sportData.belongName))
        {
            exeSportDict.Add(runSportIndex++, sportInfo);
        }
    }

    /// <summary>
    /// 检查是否要产生新的场景块
    /// </summary>
    public void checkSceneChange()
    {
        // Outside a match only car order 1 is checked and lastCarCtr stays null, so this method
        // never destroys parts then; in a match the leader drives building and the last car drives
        // destruction.
        CarController myCarCtr = null;
        CarController lastCarCtr = null;
        if (!BattleManager.GetInstance().isMatch())
        {
            myCarCtr = BattleManager.GetInstance().GetCarCtrByOrderId(1);
        }
        else
        {
            //比赛只判断第一名和最末名
            int[] arr = BattleManager.GetInstance().getRankArr();
            myCarCtr = BattleManager.GetInstance().GetCarCtrByOrderId(arr[0]);
            lastCarCtr = BattleManager.GetInstance().GetCarCtrByOrderId(arr[arr.Length - 1]);
        }
        // Needs moduleArrIndex of at least 1, which holds after generateScene has built the first
        // module.
        int checkDis = createModuleDistanceArr[moduleArrIndex - 1];
        // Building starts once the leader passes the last built module's distance, e.g. 300 after
        // the first module, and only if no module is already being built.
        if (myCarCtr.getPassDistance() >= checkDis && !isBeginCreatePart && moduleArrIndex < moduleIndexArr.Length)
        {
            isBeginCreatePart = true;
            int partIndex = Int32.Parse(moduleIndexArr[moduleArrIndex].Split(",".ToCharArray())[0]);
            // 4000 spread over the group count of the next module's first part, e.g. 8 groups give
            // 500.
            int interval = (4000 ) / partList[partIndex].groupList.Count;
            checkPartCreate.SetInterval(interval);
            checkPartCreate.SetIsBeginCreate(true);
        }

        if(lastCarCtr != null)
        {
            for (int j = 0; j < stayDestroyPartArr.Length; j++)
            {
                StayDestroyPart sdpart = stayDestroyPartArr[j];
                if (sdpart != null && sdpart.partName != null)
                {
                    RevivePoint lastRevivePoint = lastCarCtr.getRevivePoint();
                    // A desDistance of 0 means not yet scheduled; once the last car's revive point
                    // lists j, destruction is set 40 further on, e.g. at 1270 for a car at 1230.
                    if (sdpart.desDistance == 0)
                    {
                        if (lastRevivePoint.passDestroyDict.ContainsKey(j))
                        {
                            sdpart.desDistance = lastCarCtr.getPassDistance() + DESTROY_MOVE_DISTANCE;
                        }
                    }else
                    {
                        if(lastCarCtr.getPassDistance() >= sdpart.desDistance)
                        {
                            // callDestroyPart clears partName, so this entry is skipped from then
                            // on.
                            callDestroyPart(j);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 销毁前面的场景快
    /// </summary>
    /// <param name="partIndex">销毁哪个索引前的场景</param>
    public void callDestroyPart(int partIndex)
    {
        // Entry partIndex recycles the objects of part partIndex and drops its waiting motions.
        // Recycling deactivates the objects, so executeDynSport then drops any running motion on
        // them and returns its SportInfo to the pool.
        StayDestroyPart sdpart = stayDestroyPartArr[partIndex];
        if (sdpart != null && sdpart.partName != null)
        {
            if (curScene != null && moduleIndexArr != null && partHinderKeyDict != null)
            {
                layAllOccupyObj(partIndex);

                if (partHinderKeyDict.ContainsKey(partIndex))
                {
                    List<string> partHinderList = partHinderKeyDict[partIndex];
                    for (int j = 0; j < partHinderList.Count; j++)
                    {
                        string key = partHinderList[j];
                        curSceneHinderDict.Remove(key);
                    }
                    partHinderKeyDict.Remove(partIndex);
                }
            }
            // Cleared even when the scene checks fail, so the entry is never processed again.
            sdpart.partName = null;
        }
    }

    /// <summary>
    /// Returns the index of the destroy entry whose stored name equals partName, which is one less
    /// than that part's index. Returns -1 for an empty name, no match or an entry already
    /// destroyed, since a destroyed entry's name is null.
    /// </summary>
    public int checkPassDestroyPart(string partName)
    {
        if (!string.IsNullOrEmpty(partName))
        {
            for (int j = 0; j < stayDestroyPartArr.Length; j++)
            {
                StayDestroyPart sdpart = stayDestroyPartArr[j];
                if (sdpart != null && partName == sdpart.partName)
                {
                    return j;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Reused between calls; keys are removed after the loop because removing from a Dictionary
    /// while enumerating it throws.
    /// </summary>
    List<int> removeList;
    /// <summary>
    /// 场景中运动物体运动
    /// </summary>
    public void executeDynSport()
    {
        if (exeSportDict.Count > 0)
        {
            if(removeList == null)
            {
                removeList = new List<int>();
            }
            removeList.Clear();
            foreach (KeyValuePair<int, SportInfo> item in exeSportDict)
            {
                bool removeItem = true;
                // A motion whose node is inactive, e.g. after its part was recycled, is dropped
                // without being advanced.
                if (item.Value.node.gameObject.activeInHierarchy)
                {
                    removeItem = exeSportOne(item.Value);
                }

                if (removeItem)
                {
                    laySportInfoObj(item.Value);
                    removeList.Add(item.Key);
                }
            }

            if(removeList.Count > 0)
            {
                for (int i = 0; i < removeList.Count; i++)
                {
                    exeSportDict.Remove(removeList[i]);
                }
            }
        }
    }

    /// <summary>
    /// 执行一个场景运动块运动
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    bool exeSportOne(SportInfo info)
    {
        bool isRemoveItem = false;
        // Ordered: only the current step runs. When it completes, the next step starts; after the
        // last step a looping motion restarts at step 0 and a non-looping one is removed.
        if (info.isOrderly)
        {
            if (exeSportTwo(info, info.curRunIndex))
            {
                if (info.curRunIndex + 1 < info.runInfoArr.Length)
                {
                    info.curRunIndex++;
                }
                else if (!info.isLoop)
                {
                    isRemoveItem = true;
                }
                else
                {
                    info.curRunIndex = 0;
                }
            }
        }
        else
        {
            // An unordered non-looping motion is removed once every step has reached its own
            // count; a finished step stays where it ended while the longer ones go on.
            isRemoveItem = !info.isLoop;
            for (int i = 0; i < info.runInfoArr.Length; i++)
            {
                if (info.runInfoArr[i].alreadyCount < info.runInfoArr[i].needExeCount && !exeSportTwo(info, i))
                {
                    isRemoveItem = false;
                }
            }
        }

        // The colour change is delayed: colorTime drops by 20 on each call and the colour is
        // applied on the first call after it reaches 0, e.g. 100 applies it on the sixth call; -1
        // marks it as done. A motion removed earlier never changes colour.
        if (info.color > 0)
        {
            if (info.colorTime > 0)
            {
                info.colorTime -= 20;
            }
            else
            {
                changeColor(info);
                info.color = -1;
            }
        }
        return isRemoveItem;
    }
     
    /// <summary>
    /// Applies one tick of the given step to the node and reports whether that tick completed the
    /// step. Move and Turn act in world space, SizeVary adds to localScale, and any other type only
    /// counts ticks. E.g. a Move with minUnit (0,0,0.2) and 50 ticks moves the node 10 along z.
    /// </summary>
    bool exeSportTwo(SportInfo info, int index)
    {
        bool isDone = false;
        RunInfo runInfo = info.runInfoArr[index];
        MixedSport.SportType sportType = info.sportElemArr[index].sportType;
        if (sportType == MixedSport.SportType.Move)
        {
            info.node.Translate(runInfo.minUnit, Space.World);
        }
        else if (sportType == MixedSport.SportType.Turn)
        {
            info.node.Rotate(runInfo.minUnit, Space.World);
        }
        else if (sportType == MixedSport.SportType.SizeVary)
        {
            info.node.localScale += runInfo.minUnit;
        }

        // Pre-increment, so the step completes on exactly the needExeCount-th tick; a looping step
        // then starts counting again from 0.
        if (++runInfo.alreadyCount == runInfo.needExeCount)
        {
            isDone = true;
            if (info.isLoop) { runInfo.alreadyCount = 0; }
        }

        return isDone;
    }

    /// <summary>
    /// Finds a renderer below the motion's pivot: the first grandchild when the pivot has one
    /// child, otherwise the first child of the first active child, and one level deeper if that has
    /// children. The material comes from the colour id through ClientTools and is cached by name,
    /// including failed loads.
    /// </summary>
    void changeColor(SportInfo info)
    {
        Transform partTran = null;
        if (info.node.childCount == 1)
        {
            partTran = info.node.GetChild(0).GetChild(0);
        }else
        {
            for(int i = 0; i < info.node.childCount; i++)
            {
                Transform tran = info.node.GetChild(i);
                if(tran.gameObject.activeInHierarchy)
                {
                    partTran = tran.GetChild(0);
                    break;
                }
            }
        }

        if (partTran != null)
        {
            if (partTran.childCount > 0)
            {
                partTran = partTran.GetChild(0);
            }
            Renderer renderer = partTran.GetComponent<Renderer>();
            if (renderer != null)
            {
                string matStr = ClientTools.GetColorMaterial(info.color);
                if (!materialCacheDict.ContainsKey(matStr))
                {
                    string mPath = StringDefine.GetMaterialPrefabPath(matStr);
                    materialCacheDict.Add(matStr, Resources.Load(mPath) as Material);
                }
                renderer.material = materialCacheDict[matStr];
            }
        }
    }

    public static string toJson(object obj)
    {
        return LitJson.JsonMapper.ToJson(obj);
    }

    /// <summary>
    /// 给动态节点添加运动信息
    /// </summary>
    void addDynHinder(GameObject pivot, MixedSportData data, Vector3 defR, Vector3 defS)
    {
        // The key uses the current partIndex and groupIndex, so it matches the part and group
        // being built only while the caller has them set.
        string hinderKey = string.Format("{0}_{1}_{2}", partIndex, groupIndex, data.belongName);
        pivot.transform.position = UITools.converV3(data.center.x, data.center.y, data.center.z);
        UITools.SetTransformWorldRotation(pivot, defR);
        UITools.SetTransformScale(pivot, Vector3.one);

        bool isSport = true;
        // A motion is kept only if some element has oneV3 different from twoV3; with no elements,
        // or only equal pairs, no SportInfo is taken.
        if (data.sportElemArr.Length != 0)
        {
            for (int i = 0; i < data.sportElemArr.Length; i++)
            {
                SportElemData elemData = data.sportElemArr[i];
                if (elemData.oneV3.x != elemData.twoV3.x || elemData.oneV3.y != elemData.twoV3.y || elemData.oneV3.z != elemData.twoV3.z)
                {
                    isSport = true;
                    break;
                }
                isSport = false;
            }
        }
        else
        {
            isSport = false;
        }

        if (isSport)
        {
            SportInfo sportInfo = takeSportInfoObj();
            mixedSportDataConvertMixedSport(pivot.transform, data, sportInfo);
            // Named motions are registered both by key and under their part, so callDestroyPart
            // can drop them.
            if (!string.IsNullOrEmpty(data.belongName))
            {
                if (!curSceneHinderDict.ContainsKey(hinderKey))
                {
                    curSceneHinderDict.Add(hinderKey, new List<SportInfo>(30));
                }
                curSceneHinderDict[hinderKey].Add(sportInfo);

                if (!partHinderKeyDict.ContainsKey(partIndex))
                {
                    partHinderKeyDict.Add(partIndex, new List<string>());
                }
                partHinderKeyDict[partIndex].Add(hinderKey);
            }
        }
    }

    /// <summary>
    /// Destroy entry for one part boundary: a null partName means already destroyed, and a
    /// desDistance of 0 means not yet scheduled.
    /// </summary>
    class StayDestroyPart
    {
        public string partName;
        public float desDistance;
        public StayDestroyPart(string partName) { this.partName = partName; }
    }

    /// <summary>
    /// Progress of one step: needExeCount ticks of minUnit each, of which alreadyCount are done.
    /// </summary>
    class RunInfo
    {
        public int needExeCount;
        public int alreadyCount;
        public Vector3 minUnit;
        public RunInfo(int needExeCount, Vector3 minUnit)
        {
            this.alreadyCount = 0;
            this.needExeCount = needExeCount;
            this.minUnit = minUnit;
        }
    }
    /// <summary>
    /// Pooled motion state; setParam sets every field, so a reused object starts clean. A color
    /// above 0 is a pending colour id, and -1 means it has been applied.
    /// </summary>
    class SportInfo
    {
        public Transform node;
        public string belongName;
        public bool isOrderly;
        public bool isLoop;
        public SportElem[] sportElemArr;
        public RunInfo[] runInfoArr;

        public int curRunIndex;
        public int colorTime;
        public int color;
        public void setParam(Transform node, string belongName, bool isOrderly, bool isLoop, SportElem[] sportElemArr)
        {
            this.curRunIndex = 0;
            this.color = 0;
            this.colorTime = 0;
            this.node = node;
            this.belongName = belongName;
            this.isOrderly = isOrderly;
            this.isLoop = isLoop;
            this.sportElemArr = sportElemArr;
            initParam();
        }

        /// <summary>
        /// Turns each step's duration into ticks of 20; e.g. a duration of 1000 gives 50 ticks. A
        /// Move (type 0) spreads twoV3 - oneV3 over those ticks, while other types spread oneV3. A
        /// trailing ColorVary is not a motion: its duration becomes the colour delay and oneV3.x
        /// becomes the colour id. A duration under 20 gives a single tick.
        /// </summary>
        void initParam()
        {
            int eachRunL = 20;
            int count = sportElemArr.Length;
            // Reads the last element; addDynHinder skips empty element arrays, so one always
            // exists here.
            if (sportElemArr[count - 1].sportType == MixedSport.SportType.ColorVary)
            {
                count--;
                colorTime = sportElemArr[count].duration;
                color = (int)sportElemArr[count].oneV3.x;
            }
            runInfoArr = new RunInfo[count];
            for (int i = 0; i < runInfoArr.Length; i++)
            {
                SportElem sportElem = sportElemArr[i];
                // Integer division: a duration of 30 gives 1 tick and 59 gives 2.
                int needExCount = Math.Max(1, sportElem.duration / eachRunL);
                Vector3 minUnit;
                if (sportElem.sportType == MixedSport.SportType.Move) minUnit = (sportElem.twoV3 - sportElem.oneV3) / needExCount;
                else minUnit = sportElem.oneV3 / needExCount;
                runInfoArr[i] = new RunInfo(needExCount, minUnit);
            }
        }
    }

    /// <summary>
    /// Keeps the pool key with the object, so layObjCache returns it to the queue it came from.
    /// </summary>
    struct UserGameObj
    {
        public string type;
        public GameObject obj;

        public UserGameObj(string type, GameObject obj)
        {
            this.type = type;
            this.obj = obj;
        }
    }

    struct SportElem
    {
        public MixedSport.SportType sportType;
        public Vector3 oneV3;
        public Vector3 twoV3;
        public int duration;
    }

    //========================================================
    //========================对象管理=========================
    //========================================================

    GameObject takeObjCache(string objType = "EmptyObj", string paramVal = "")
    {
        GameObject obj = null;
        // A prefab uses its path as the key and anything else uses its kind, so prefabs with
        // different paths never share a pool.
        string key = paramVal != "" ? paramVal : objType;
        if (!gameObjPool.ContainsKey(key))
        {
            // Pools whose path contains "special" start with room for 60 objects, others with room
            // for 16.
            int initSize = paramVal.Contains("special") ? POOL_INIT_SIZE : 16;
            gameObjPool.Add(key, new Queue<GameObject>(initSize));
        }

        Queue<GameObject> queObj = gameObjPool[key];
        if (queObj.Count > 0)
        {
            obj = queObj.Dequeue();
            // Reused money prefabs get their hidden money children shown again; reused special box
            // prefabs get their first child's material reset to the colour for this key.
            if (key.Contains("money"))
            {
                for (int i = 0; i < obj.transform.childCount; i++)
                {
                    Transform child = obj.transform.GetChild(i);
                    if (child.name.Contains("money") && !child.gameObject.activeInHierarchy)
                    {
                        child.gameObject.SetActive(true);
                    }
                }
            }else if (key.Contains("special_box_"))
            {
                Renderer render = obj.transform.GetChild(0).GetComponent<Renderer>();
                string matStr = ClientTools.GetColorMaterial(key);
                if (!render.material.name.Contains(matStr))
                {
                    if (!materialCacheDict.ContainsKey(matStr))
                    {
                        string mPath = StringDefine.GetMaterialPrefabPath(matStr);
                        materialCacheDict.Add(matStr, Resources.Load(mPath) as Material);
                    }
                    render.material = materialCacheDict[matStr];
                }
            }
        }
        else
        {
            if (objType == "Collider")
            {
                obj = GameObject.CreatePrimitive(PrimitiveType.Cube);
                // The renderer is removed so the box acts as an invisible trigger.
                GameObject.Destroy(obj.GetComponent<MeshRenderer>());
                obj.GetComponent<BoxCollider>().isTrigger = true;
            }
            else if(objType == "Prefab")
            {
                // The path must already be in matrixCacheDict, put there by loadPrefab, or the
                // lookup throws.
                obj = GameObject.Instantiate(matrixCacheDict[paramVal]);
            }
            else {
                obj = new GameObject();
            }
        }

        // Every object, new or reused, is recorded under the current partIndex and activated.
        if (!partOccupyDict.ContainsKey(partIndex))
        {
            partOccupyDict.Add(partIndex, new List<UserGameObj>(POOL_INIT_SIZE));
        }
        partOccupyDict[partIndex].Add(new UserGameObj(key, obj));
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// 回收指定部中的所有对象
    /// </summary>
    /// <param name="partId">部id</param>
    void layAllOccupyObj(int partId)
    {
        // Keys are never removed, so Count is the number of parts that have taken objects; e.g.
        // with parts 0 to 3 recorded only parts 0, 1 and 2 pass, and the newest recorded part is
        // never recycled here.
        if (partOccupyDict.ContainsKey(partId) && partId < partOccupyDict.Count - 1)
        {
            List<UserGameObj> userGOList = partOccupyDict[partId];
            for (int i = 0; i < userGOList.Count; i++)
            {
                layObjCache(userGOList[i]);
            }
            // The list is cleared but its key is kept, so Count above does not shrink.
            userGOList.Clear();
        }
    }

    void layObjCache(UserGameObj userObj)
    {
        // Objects whose key has no pool are left as they are.
        if (gameObjPool.ContainsKey(userObj.type))
        {
            userObj.obj.SetActive(false);
            gameObjPool[userObj.type].Enqueue(userObj.obj);
        }
    }

    //运动物体池对象管理
    SportInfo takeSportInfoObj()
    {
        // Reuses a finished SportInfo when one is pooled; setParam then overwrites its state.
        if (sportPool.Count <= 0)
            return new SportInfo();
        else
            return sportPool.Dequeue();
    }

    void laySportInfoObj(SportInfo laySport)
    {
        sportPool.Enqueue(laySport);
    }
}
