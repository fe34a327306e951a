/*
 * Runs the wait for opponents before a race. OnShow takes a map id, the MatchingData and a
 * callback, shows the player's own card, empties the four opponent slots built in Awake and
 * requests four players through PlayerManager. Replies come in through the singleton event handled
 * by OnGameChangeHandler: a non-empty list is dropped into random empty slots by the SetData
 * coroutine, while an empty one moves the search to another map. Each slot fakes a loading bar and
 * reports to OnTryGameEnter, and Update retries through TryGameEnter on a timer. Once every slot
 * is filled and loaded, the placed players go to RobotTraceSaveManager and the callback receives
 * the map id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 匹配界面
/// </summary>
public class UIMatchingPlayer : UIPanelBase
{
    private UIMatchingPlayerView _View;
    private UIGrid _UIGrid;
    private UIEventListener _ItemTrans;
    private int _MapId;
    private MatchingData _MatchingData;
    private ItemDataStruct _LimitData;

    List<GameObject> _Items = new List<GameObject>();

    List<MatchingPlayerData> _List = new List<MatchingPlayerData>();


    private CommonDelegate.IntDelegate _Func;

    private bool _IsFirst;

    private GameObject _EffectObj;

    private float _retryInterval;

    int cangetplayercount = 2;
    /// <summary>
    /// Total wait before giving up, in whole seconds (configured in milliseconds).
    /// </summary>
    private int _allwaitTime;

    private void Awake()
    {
        // The config value is in milliseconds and is integer-divided, so 20000 gives 20 and 20900
        // also gives 20.
        _allwaitTime = ConstValueDataManager.GetInstance().GetIntValueEx("time_allpipei", 20000) / 1000;
        // This is in seconds and is compared with retryTimer, which adds up Time.deltaTime.
        _retryInterval = ConstValueDataManager.GetInstance().GetFloatValueEx("time_intervalGetpipeiwanjiaData", 5);
        _View = gameObject.AddComponent<UIMatchingPlayerView>();
        UITools.AddOnclick(_View.Anchor_btn_closed_UIEventListener, OnClosedBtnClick);

        _UIGrid = _View.Anchor_Grid_UIGrid;

        _ItemTrans = _View.Grid_item_UIEventListener;

        UITools.setActive(_ItemTrans, false);

        if (_UIGrid != null && _ItemTrans != null)
        {
            // There are always four opponent slots. Each one reports to OnTryGameEnter and starts
            // empty.
            for (int i = 1; i <= 4; i++)
            {
                GameObject itemObj = UITools.GetOneCached(_Items, _UIGrid.gameObject, _ItemTrans.gameObject);
                UITools.setActive(itemObj, true);
                UIMatchingPlayerItem item = itemObj.GetComponent<UIMatchingPlayerItem>();
                if (item == null)
                {
                    item = itemObj.AddComponent<UIMatchingPlayerItem>();
                }
                if (item != null)
                {
                    item.SetFunc(OnTryGameEnter);
                    item.SetData(null);
                }
            }
        }

        UITools.GridReposition(_UIGrid);

        
        var effectParent = UITools.GetChildComponent<Transform>(gameObject, "Anchor/my/effect");
        _EffectObj = UnityEngine.Object.Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_ui_diandian"))) as GameObject;
        if (_EffectObj != null)
        {
            _EffectObj.transform.SetParent(effectParent);
            UITools.setActive(_EffectObj, true);
            UITools.SetTransformPosition(_EffectObj, Vector3.zero);
            UITools.SetTransformRotation(_EffectObj, Vector3.zero);
            UITools.SetTransformScale(_EffectObj, Vector3.one);
        }
        Shaderutility.ChangeQueue(effectParent.gameObject, 3020);
    }



    // 界面显示，OnShow() 会自动触发
    public override void OnShow(params object[] paramsList)
    {
        // The timers and flags are reset on every show, so a reopened panel counts from zero and
        // Update can retry again.
        _IsEndUpdate = false;
        retryTimer = 0;
        waitedTime = 0;
        _IsFirst = true;
        cangetplayercount = ConstValueDataManager.GetInstance().GetIntValueEx("canGetPiPiPlayerTime", 2);
        // The handler is added on every show and removed in OnClose; a second show without a close
        // in between would subscribe it twice.
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
        if (paramsList == null || paramsList.Length < 3)
        {
            CloseWithAni();
            return;
        }
        
        // The expected order is a boxed int map id, the MatchingData, then the int callback. A
        // boxed value of any other type throws InvalidCastException in these casts.
        _MapId = (Int32)paramsList[0];
        _MatchingData = (MatchingData)paramsList[1];
        _Func = (CommonDelegate.IntDelegate)paramsList[2];

        if (_MatchingData == null)
        {
            return;
        }
        // The limit data supplies the id and count sent with every player request; when it is
        // missing, no request is made.
        _LimitData = _MatchingData.GetLimitData();

        if (_LimitData == null)
        {
            return;
        }

        // A fresh list means only players placed during this show are handed to the race.
        _List = new List<MatchingPlayerData>();

        SetMyItem();

        if (_Items != null && _Items.Count > 0)
        {
            for (int i = 0; i < _Items.Count; i++)
            {
                if (_Items[i] == null)
                    continue;
                if(!_Items[i].activeInHierarchy)
                    continue;
                var item = _Items[i].GetComponent<UIMatchingPlayerItem>();
                if(item == null)
                    continue;

                // Slots may still hold players from a previous show. Emptying them makes all four
                // count as empty for the first reply.
                item.SetData(null);
            }
        }

        cangetplayercount--;
        // The first request asks for four players and passes no names yet.
        PlayerManager.GetInstance().onSendGetMatchingPlayers(_MapId, _LimitData._Id, _LimitData._Num, 4, "");


    }

    float retryTimer;
    float waitedTime;
    private bool _IsEndUpdate;
    private void Update()
    {
        retryTimer += Time.deltaTime;
        waitedTime += Time.deltaTime;

        // The title keeps counting even after _IsEndUpdate is set, because it is updated before
        // the early return.
        UITools.SetLabText(_View.Anchor_title_UILabel, string.Format(StringManager.GetInstance().GetValueEx("txt_pipeidesc", "匹配中，已等待{0}s"),(int)waitedTime));

        if (_IsEndUpdate)
        {
            return;
        }
        // Retries every _retryInterval seconds, and on every frame once the timeout is reached, until
        // _IsEndUpdate stops it.
        if (retryTimer >= _retryInterval || (int)waitedTime >= _allwaitTime)
        {
            TryGameEnter();
            retryTimer = 0;
        }
        // The floored wait equals _allwaitTime for about one second of frames, and the flag set
        // here stops the block from running again. With 20, it fires on the first frame between
        // 20.0 and 21.0 s, after this frame's TryGameEnter has already made its last attempt.
        if ((int)waitedTime == _allwaitTime)
        {
            _IsEndUpdate = true;

            int emptyCount = 0;
            //超时失败
            if (_Items != null && _Items.Count > 0)
            {
                for (int i = 0; i < _Items.Count; i++)
                {
                    if (_Items[i] == null)
                        continue;
                    if (!_Items[i].activeInHierarchy)
                        continue;
                    var item = _Items[i].GetComponent<UIMatchingPlayerItem>();
                    if (item == null)
                        continue;
                    if(item.GetData() == null)
                    {
                        emptyCount++;
                    }
                }
            }
            // Any slot still empty at the timeout shows the failure tip. Slots that are filled but
            // still loading do not count.
            if(emptyCount > 0)
            {
                //匹配失败
                ClientTools.ShowTips("txt_pipeishibai");
            }
        }
    }

    // 界面关闭, OnClose()会自动触发
    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }

    /// <summary>
    /// ------------------------------------------------------------
    /// 设置数据
    /// </summary>
    private void SetMyItem()
    {
        // The own card is built from the current player and the selected car.
        MatchingPlayerData playerData = new MatchingPlayerData(PlayerManager.GetInstance().GetPlayerName(), PlayerManager.GetInstance().GetPlayerCountryId(), PlayerManager.GetInstance().GetDuanWeiId(),
            0, BattleManager.GetInstance()._CurCarId, "");

        var myItem = _View.Anchor_my_UIEventListener.gameObject.GetComponent<UIMatchingPlayerItem>();
        if(myItem == null)
        {
            myItem = _View.Anchor_my_UIEventListener.gameObject.AddComponent<UIMatchingPlayerItem>();
        }
        // isMySelf makes the card skip its own Update. Anchor_my is not in _Items, so the slot
        // scans never count this card.
        myItem.SetData(playerData,true);
        UITools.setActive(myItem, true);
    }

    /// <summary>
    /// Places the received players into empty slots one at a time, 0.5 s apart, adding each one to
    /// _List. It sets _addcount to the number placed so that OnTryGameEnter waits for that many
    /// slot reports.
    /// </summary>
    private IEnumerator SetData(List<MatchingPlayerData> list)
    {
        float delay = 0.5f;

        // Counts how many slot callbacks OnTryGameEnter must see before it re-evaluates: one for
        // each player placed below.
        _addcount = 0;

        List<UIMatchingPlayerItem> nullItems = new List<UIMatchingPlayerItem>();
        List<int> nullPosIndexList = new List<int>();
        // Empty slots are gathered in _Items order, and nullPosIndexList holds positions 0 to n-1
        // into nullItems. Picking a random position and removing it fills the slots in random
        // order without reusing one. For example, with slots A and C empty the positions are
        // [0,1]; a pick of 1 fills C and leaves [0].
        if (_Items != null && _Items.Count > 0)
        {
            int index = 0;
            for (int i = 0; i < _Items.Count; i++)
            {
                if (_Items[i] == null)
                    continue;
                if (!_Items[i].activeInHierarchy)
                    continue;

                var item = _Items[i].GetComponent<UIMatchingPlayerItem>();
                if (item != null)
                {
                    if(item.GetData() == null)
                    {
                        nullItems.Add(item);
                        nullPosIndexList.Add(index);
                        index++;
                    }
                }
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                // When the list has more players than there are empty slots, the rest are dropped
                // once every slot is taken.
                if (nullPosIndexList == null || nullPosIndexList.Count == 0)
                {
                    break;
                }
                // The int Range excludes its upper bound, so with n empty slots the pick is from 0
                // to n-1.
                int index = UnityEngine.Random.Range(0, nullPosIndexList.Count);
                if (nullPosIndexList.Count > index)
                {
                    int nullindex = nullPosIndexList[index];
                    nullPosIndexList.RemoveAt(index);
                    var item = nullItems[nullindex];
                    if (item != null)
                    {
                        item.SetData(list[i]);
                        // Only the players placed in a slot go into the race.
                        _List.Add(list[i]);
                        _addcount++;
                    }
                }
                // The wait also follows the last placement, so the grid is repositioned 0.5 s
                // after the last player appears.
                yield return new WaitForSeconds(delay);
            }
        }

       

        UITools.GridReposition(_UIGrid);

        // The first reply after a show never shows the failure tip. A later reply with fewer
        // players than empty slots does; for example, 3 empty slots and 2 players shows it.
        if (!_IsFirst)
        {
            if (list.Count < nullItems.Count)
            {
                //匹配失败
                ClientTools.ShowTips("txt_pipeishibai");
            }
        }
        _IsFirst = false;
    }

    /// <summary>
    /// This count is set by the SetData coroutine and counted down by OnTryGameEnter.
    /// </summary>
    private int _addcount;
    /// <summary>
    /// 是否能开始比赛
    /// </summary>
    /// <returns></returns>
    private void TryGameEnter()
    {
        if (_LimitData == null)
        {
            return;
        }

        int emptyCount = 0;
        int loadingCount = 0;
        string names = "";
        // The scan joins the names of the filled slots with commas, giving for example "A,B".
        int nameCount = 0;
        //还有未匹配到的玩家
        if (_Items != null && _Items.Count > 0)
        {
            for (int i = 0; i < _Items.Count; i++)
            {
                if (_Items[i] == null)
                    continue;
                if (!_Items[i].activeInHierarchy)
                    continue;
                var item = _Items[i].GetComponent<UIMatchingPlayerItem>();
                if (item == null)
                    continue;
                if (item.GetData() == null)
                {
                    emptyCount++;
                }
                else
                {
                    if(nameCount == 0)
                    {
                        names = item.GetData().GetName();
                    }
                    else
                    {
                        names = string.Format("{0},{1}", names, item.GetData().GetName());
                    }
                    nameCount++;
                    if (!item._isOk)
                    {
                        loadingCount++;
                    }
                }
            }
        }
        if(emptyCount > 0)
        {
            // It asks for exactly as many players as there are empty slots and passes the names
            // already shown, then waits for the next reply.
            PlayerManager.GetInstance().onSendGetMatchingPlayers(_MapId, _LimitData._Id, _LimitData._Num, emptyCount, names);
            return;
        }

        // Filled slots whose _isOk is still false mean some cards are loading, so the next tick
        // tries again.
        if(loadingCount > 0)
        {
            return;
        }

        // Snapshots every player placed in this search for the race.
        MatchingPlayerData[] players = new MatchingPlayerData[_List.Count];
        // Entries keep their _List positions, and a null entry would stay null in the array.
        for (int i = 0; i < _List.Count; i++)
        {
            if(_List[i] != null)
            {
                players[i] = _List[i];
            }
        }
        RobotTraceSaveManager.getInstance().setOtherPlayerOperateArr(players);

        // _IsEndUpdate is set only when there is a callback; without one, Update keeps calling
        // this method.
        if (_Func != null)
        {
            _IsEndUpdate = true;
            _Func(_MapId);
        }
       
    }

    /// <summary>
    /// Slot items call this when their bar reaches 100% or when they empty themselves. Counting
    /// down _addcount means that with three players placed, the first two calls return and the
    /// third one evaluates. Unlike TryGameEnter, it never requests more players and leaves empty
    /// slots to the retries in Update.
    /// </summary>
    private void OnTryGameEnter()
    {
        _addcount--;
        if(_addcount > 0)
        {
            return;
        }
        int emptyCount = 0;
        int loadingCount = 0;
        string names = "";
        int nameCount = 0;
        //还有未匹配到的玩家
        if (_Items != null && _Items.Count > 0)
        {
            for (int i = 0; i < _Items.Count; i++)
            {
                if (_Items[i] == null)
                    continue;
                if (!_Items[i].activeInHierarchy)
                    continue;
                var item = _Items[i].GetComponent<UIMatchingPlayerItem>();
                if (item == null)
                    continue;
                if (item.GetData() == null)
                {
                    emptyCount++;
                }
                else
                {
                    if (nameCount == 0)
                    {
                        names = item.GetData().GetName();
                    }
                    else
                    {
                        names = string.Format("{0},{1}", names, item.GetData().GetName());
                    }
                    nameCount++;
                    if (!item._isOk)
                    {
                        loadingCount++;
                    }
                }
            }
        }
        if (emptyCount > 0)
        {
            return;
        }

        if (loadingCount > 0)
        {
            return;
        }

        // Here the retries stop before the callback check, even when _Func is null.
        _IsEndUpdate = true;
        MatchingPlayerData[] players = new MatchingPlayerData[_List.Count];
        for (int i = 0; i < _List.Count; i++)
        {
            if (_List[i] != null)
            {
                players[i] = _List[i];
            }
        }
        RobotTraceSaveManager.getInstance().setOtherPlayerOperateArr(players);

        if (_Func != null)
        {
            _Func(_MapId);
        }

    }

    /// <summary>
    /// ------------------------------------------------------------  
    /// 功能：关闭按鈕，点击则隐藏当前界面
    /// ------------------------------------------------------------
    /// </summary>
    private void OnClosedBtnClick()
    {
        // In the gameplay scene, closing sets the pattern type and loads the menu scene instead of
        // only hiding the panel.
        if(ScenesManager.GetInstance()._CurSceneType == CommonEnum.SceneType.GamePlay)
        {
            BattleManager.GetInstance().GamePatternType = CommonEnum.GamePatternType.PiPei;
            ScenesManager.GetInstance().LoadScene(CommonEnum.SceneType.GameMenu);
            return;
        }
        CloseWithAni();
    }


    /// <summary>
    /// Empties the filled slots one at a time, 0.3 s apart, for a staggered exit animation, and then
    /// asks for four players on the new map, so that they find every slot empty.
    /// </summary>
    private IEnumerator OnPlayerExit(int mapId)
    {
        float delay = 0.3f;
        if (_Items != null && _Items.Count > 0)
        {
            for (int i = 0; i < _Items.Count; i++)
            {
                if (_Items[i] == null)
                    continue;
                if (!_Items[i].activeInHierarchy)
                    continue;

                var item = _Items[i].GetComponent<UIMatchingPlayerItem>();
                if (item != null)
                {
                    if (item.GetData() != null)
                    {
                        item.SetData(null);
                        yield return new WaitForSeconds(delay);
                    }
                }
            }
        }
        // This uses the current _LimitData, so it relies on OnShow having set it.
        PlayerManager.GetInstance().onSendGetMatchingPlayers(mapId, _LimitData._Id, _LimitData._Num, 4, "");
    }
    private void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // Unity's overloaded equality makes this == null true once the component is destroyed. The
        // check matters because the handler sits on a singleton event and may be called after the
        // panel is gone; it is also skipped while the panel is hidden.
        if (this == null || gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }

        if (e == null)
        {
            return;
        }

        if (e.m_type == GameEventArgs.GameEventType.OnGetPiPeiPlayerListSucc)
        {
            // An empty result switches to another map in the same tier and, once the room is
            // empty, requests four players again. If no valid map is returned, nothing is retried
            // here.
            if(MatchingManager.GetInstance()._Players == null || MatchingManager.GetInstance()._Players.Count == 0)
            {
                int newMapId = MapManager.GetInstance().GetRandomMapIdByMatchId(_MatchingData.id, _MapId);
                if(MapManager.GetInstance().GetMapDataByID(newMapId) != null)
                {
                    StartCoroutine(OnPlayerExit(newMapId));
                    Debug.LogError(string.Format("换id {0}-{1}", _MapId, newMapId));
                    _List.Clear();
                    // _MapId changes at once while OnPlayerExit is still emptying slots. Its final
                    // request uses the newMapId that was passed in.
                    _MapId = newMapId;
                }
            }
            else
            {
                // The coroutine keeps a reference to the MatchingManager list and reads it across
                // its 0.5 s delays.
                StartCoroutine(SetData(MatchingManager.GetInstance()._Players));
            }
        }
    }
}
