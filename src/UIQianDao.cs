/*
 * Shows a grid of day slots, each with a reward, and lets the player claim the slot for the
 * current day. OnShow rebuilds _List from a configured reward string, numbers the entries as days
 * from 1, and marks each one claimed, claimable or not yet. Those marks come from the last claim
 * time and index kept by PlayerManager. SetItems then lays out one cached tile per entry at fixed
 * positions. Tile clicks, the claim button and the double button (after a rewarded ad) all go
 * through ClickItem, which grants the reward, saves, and marks the entry claimed in place.
 */
using NTFrame;
using System.Collections.Generic;
using UnityEngine;


public class UIQianDao : UIPanelBase
{
    #region 
    /// <summary>
    /// Local positions for days 1 to 7 in order: days 1-3 form the first row, days 4-6 the second,
    /// and day 7 sits alone near the middle column of a third row.
    /// </summary>
    private List<Vector3> _poslist = new List<Vector3>();
    /// <summary>
    /// Pool of tile objects reused across shows; it also holds tiles that are currently hidden.
    /// </summary>
    private List<GameObject> _Items = new List<GameObject>();

    private List<QianDaoData> _List = new List<QianDaoData>();

    private UIEventListener _btn_Closed;
    private UIEventListener _btn_Reward;
    private UIEventListener _btn_Reward2;
    private UILabel _titleLab;

    private UIGrid _UIGrid;
    private Transform _Item;

    /// <summary>
    /// 1-based day that both claim buttons act on; GetList rewrites it on every show.
    /// </summary>
    public int _CurDayIndex = 0;

    #endregion

    private void Awake()
    {
        {
            _poslist.Add(new Vector3(0f, 0f, 0f));
            _poslist.Add(new Vector3(198f, 0f, 0f));
            _poslist.Add(new Vector3(396f, 0f, 0f));
            _poslist.Add(new Vector3(0f, -208f, 0f));
            _poslist.Add(new Vector3(198f, -208f, 0f));
            _poslist.Add(new Vector3(396f, -208f, 0f));
            _poslist.Add(new Vector3(199f, -416f, 0f));
        }
        _btn_Reward = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_reward");
        _btn_Reward2 = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_reward2");
        _btn_Closed = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/bg/btn_closed");
        _titleLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/bg/title");

        _UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/Grid");
        _Item = UITools.GetChildComponent<Transform>(gameObject, "Anchor/Grid/item");
        // The template tile stays hidden; SetItems gets its tiles from GetOneCached using this one
        // as the template.
        UITools.setActive(_Item, false);

        UITools.AddOnclick(_btn_Closed, CloseWithAni);
        UITools.AddOnclick(_btn_Reward, onRewardBtnClick);
        UITools.AddOnclick(_btn_Reward2, onReward2BtnClick);
    }
    private void SetLab()
    {
        UITools.SetLabText(_titleLab, StringManager.GetInstance().GetValueEx("txt_qiandao", "签到"));
        UITools.SetLabText(UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_reward/Label"), StringManager.GetInstance().GetValueEx("txt_lingqujiangli", "领取奖励"));
        UITools.SetLabText(UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_reward2/Label"), StringManager.GetInstance().GetValueEx("txt_jianglichengyi2", "奖励x2"));
    }
    private void Clear()
    {
    }
    public override void OnClose()
    {
        
    }
    private List<QianDaoData> GetList()
    {
        List<QianDaoData> newlist = new List<QianDaoData>();

        // The fallback string has seven ';'-separated entries, one per day. The day numbers
        // assigned below follow the order that onSort returns.
        newlist = ClientTools.GetQianDaoDatas(ConstValueDataManager.GetInstance().GetStringValueEx("sign_in_reward", "1,100;2,260;3,260;1,250;1,300;1,400;1,500"));
        newlist = ClientTools.onSort(newlist);
        int curtime = ClientTools.GetLocalTimeStamp();

        // The code treats index as the number of days already claimed in the cycle, and issameday
        // as whether the last claim happened on today's date.
        int index = PlayerManager.GetInstance().GetcurSigninIndex();
        bool issameday = ClientTools.IsSameDay(PlayerManager.GetInstance().GetlastSigninTime(), curtime);

        // Worked cases. A new day after day 3 gives canGetIndex 4. A new day after day 7 restarts
        // the cycle with index 0 and canGetIndex 1. On the same day after day 3, canGetIndex is
        // still 4, but below it is marked not yet.
        int canGetIndex = 0;
        if (!issameday)
        {
            if (index == 7)
            {
                index = 0;
                canGetIndex = 1;
            }
            else
            {
                canGetIndex = index + 1;
            }
        }
        else
        {
            if (index == 7)
            {
                canGetIndex = 7;
            }
            else
            {
                canGetIndex = index + 1;
            }
        }

        // On the day of a claim, the buttons point at the day just claimed, which then answers
        // "already claimed". Otherwise they point at the claimable day.
        if (issameday)
        {
            _CurDayIndex = index;
        }
        else
        {
            _CurDayIndex = canGetIndex;
        }

        #region Day states
        if (newlist != null && newlist.Count > 0)
        {
            // day counts only non-null entries, so a null entry does not use up a day number.
            int day = 1;
            for (int i = 0; i < newlist.Count; i++)
            {
                if (newlist[i] != null)
                {

                    int curday = day;
                    newlist[i].day = curday;
                    CommonEnum.RewardType state = CommonEnum.RewardType.NotGet;

                    bool isSet = true;
                    // Index 0 marks nothing as claimed. Index 3 marks days 1-3 as claimed and
                    // leaves day 4 onward to the checks below.
                    if (index > 0)
                    {
                        if (curday <= index)
                        {
                            isSet = false;
                            state = CommonEnum.RewardType.YesGet;
                        }
                    }

                    if (isSet)
                    {
                        // Only the canGetIndex day can become claimable, and only on a new day.
                        if (curday == canGetIndex)
                        {
                            if (issameday)
                            {
                                state = CommonEnum.RewardType.NotGet;
                            }
                            else
                            {
                                state = CommonEnum.RewardType.canGet;
                            }
                        }
                        else
                        {
                            state = CommonEnum.RewardType.NotGet;
                        }
                    }
                    newlist[i].state = state;

                    day++;
                }
            }
        }
        #endregion

        return newlist;
    }
    public override void OnShow(params object[] paramsList)
    {
        SetLab();

        _List.Clear();
        _List = GetList();


        SetItems();
    }
    private Vector3 GetPosByIndex(int index)
    {
        // Maps a 1-based day to its slot, so day 1 returns _poslist[0]. Day 0 or any day past the
        // list's size returns Vector3.zero, which is also day 1's position.
        int i = 1;
        if (_poslist != null && _poslist.Count > 0)
        {
            for (int k = 0; k < _poslist.Count; k++)
            {
                if (index == i)
                {
                    return _poslist[k];
                }
                i++;
            }
        }
        return Vector3.zero;
    }
    private void SetItems()
    {
        // Every pooled tile is hidden first, so tiles not taken again for this list stay hidden.
        UITools.SetCachedItemHide(_Items);
        int day = 1;
        if (_UIGrid != null && _Item != null)
        {

            for (int i = 0; i < _List.Count; i++)
            {
                QianDaoData data;

                UIQianDaoItem script;
                if (_List[i] != null)
                {
                    data = _List[i];
                    GameObject target = UITools.GetOneCached(_Items, _UIGrid.gameObject, _Item.gameObject);
                    UITools.SetTransformPosition(target, GetPosByIndex(day));
                    script = target.GetComponent<UIQianDaoItem>();
                    if (script == null)
                    {
                        script = target.AddComponent<UIQianDaoItem>();
                    }
                    if (script != null)
                    {
                        // data and script are declared inside the loop, so each closure captures
                        // its own pair and each tile claims its own day.
                        script.SetData(data, () =>
                        {
                            ClickItem(script, data);
                        });
                    }
                    // Advances only for non-null entries, matching the numbering done in GetList.
                    day++;
                }

            }
        }
    }

    /// <summary>
    /// Linear search by day number; returns null when no entry has that day, including when the
    /// list is empty.
    /// </summary>
    private QianDaoData GetData(int day)
    {
        if (_List != null && _List.Count > 0)
        {
            for (int i = 0; i < _List.Count; i++)
            {
                if (_List[i] != null)
                {
                    if (_List[i].day == day)
                    {
                        return _List[i];
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the first pooled tile whose data has this day, or null. A tile with no data reports
    /// -1, which matches no real day.
    /// </summary>
    private UIQianDaoItem GetScriptByDay(int day)
    {
        if (_Items != null && _Items.Count > 0)
        {
            for (int i = 0; i < _Items.Count; i++)
            {
                if (_Items[i] != null)
                {
                    UIQianDaoItem item = _Items[i].GetComponent<UIQianDaoItem>();
                    if (item.GetDay() == day)
                    {
                        return item;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Shared claim path for tile clicks and both buttons. istwo doubles the amount for types 1 and
    /// 3; type 2 passes num unchanged to CarManager.
    /// </summary>
    private void ClickItem(UIQianDaoItem script, QianDaoData data, bool istwo = false)
    {
        if (data == null)
        {

            return;
        }
        if (script == null)
        {
            return;
        }
        // Only a claimable entry gets past these checks; the other two states just show a tip and
        // change nothing.
        if (data.state == CommonEnum.RewardType.NotGet)
        {
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_bunengliangqu", "不能领取。"));
            return;
        }
        else if (data.state == CommonEnum.RewardType.YesGet)
        {
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_yijingliangqu", "已经领取。"));
            return;
        }
        ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_liangquchenggong", "领取成功。"));
        int curtime = ClientTools.GetLocalTimeStamp();
        // The claim is recorded with data.day and the current timestamp before the reward is
        // granted.
        PlayerManager.GetInstance().SetSigninSucc(data.day, curtime, false);
        if (data.type == 1)
        {
            int coinnum = data.num;
            if (istwo)
            {
                // Example: 100 coins with istwo becomes 200.
                coinnum = coinnum * 2;
            }
            PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() + coinnum, false);
        }
        else if (data.type == 2)
        {
            CarManager.GetInstance().UpdataCarsByInfo(data.num, true, 0, false, true);
        }
        else if (data.type == 3)
        {
            int fuhuonum = data.num;
            if (istwo)
            {
                fuhuonum = fuhuonum * 2;
            }
            PlayerManager.GetInstance().SetFuHuoItemCount(PlayerManager.GetInstance().GetFuHuoItemCount() + fuhuonum, false);
        }
        // A single save runs after both the claim record and the reward have been applied.
        PlayerManager.GetInstance().writeArchive();
        if (_List != null && _List.Count > 0)
        {
            for (int i = 0; i < _List.Count; i++)
            {
                if (_List[i] != null)
                {
                    // Only the matching entry becomes claimed and its tile is redrawn. The other
                    // entries keep their states until the panel is shown again.
                    if (_List[i].day == data.day)
                    {
                        _List[i].state = CommonEnum.RewardType.YesGet;
                        script.UpdataData(_List[i]);
                        return;
                    }
                }
            }
        }
    }
    private void onBtnClick(bool istwo)
    {
        QianDaoData data = GetData(_CurDayIndex);
        if (data == null)
        {
            return;
        }
        // GetScriptByDay can return null, and then ClickItem returns without claiming. On a
        // same-day visit the day is already claimed, so the player only sees the "already claimed"
        // tip.
        ClickItem(GetScriptByDay(_CurDayIndex), data, istwo);
    }
    private void onRewardBtnClick()
    {
        onBtnClick(false);
    }
    private void onReward2BtnClick()
    {
        // The doubled claim runs only from the ad's success callback.
        SDKManager.GetInstance().OnShowRewardAd_UIQianDao_DoubleReward(onRewardSucc_SDK);
    }
    private void onRewardSucc_SDK()
    {
        // The ad watch is recorded before claiming, so it counts even if ClickItem then refuses
        // the day.
        PlayerManager.GetInstance().SetWatchVideosTime(false, 1, true);
        onBtnClick(true);
    }
}
