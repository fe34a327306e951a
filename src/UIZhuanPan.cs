/*
 * Runs a daily prize wheel with eight slots. Awake maps the nodes item1 to item8 to slot numbers 1
 * to 8 and loads one reward per slot from config; OnShow reads today's spin count through SetPanel
 * and fills the slots through updateConfInfo. A spin, started by the Go button for the free spin
 * or by a finished rewarded ad, draws a slot by weight and turns the items node with a
 * TweenRotation; DesTween then grants the reward, saves, records the spin, refreshes the panel and
 * opens the result panel. StartTurn and MoveNext step a highlight frame around the slots instead
 * of turning the wheel.
 */
using System.Collections.Generic;
using UnityEngine;
using NTFrame;

public class UIZhuanPan : UIPanelBase
{
    UIEventListener _btnClosed;
    UIEventListener _btn_shipin;
    UILabel _btn_shipin_lab;
    Transform _BtnsPanel;

    /// <summary>
    /// _Dic and _datas share slot numbers 1 to 8: slot n shows and grants the nth non-null entry of
    /// the reward config.
    /// </summary>
    Dictionary<int, Transform> _Dic = new Dictionary<int, Transform>();
    Dictionary<int, TurntableRewardData> _datas = new Dictionary<int, TurntableRewardData>();
    List<Transform> _Items = new List<Transform>();

    UILabel _btn_shipin_desc;
    UIEventListener _playbtn;
    UILabel _lab;

    bool _IsCanPlay;
    bool _IsFreeTime;
    

    /// <summary>
    /// Holds the message the Go button shows when it will not spin.
    /// </summary>
    string _IsCanPlayTips = "";
    string needtimestr = "";
    int _CurSelectItemIndex = 0;
    /// <summary>
    /// -1 means no slot has been drawn; OnShow and onBtnClick reset it to that.
    /// </summary>
    private int _RewardIndex = 0;
    int _turntableMaxTime;
    saveZhuanPanData _Data;

    float mDelta = 0.5f;
    float mInitSpeed = 0;
    bool isplaying = false;
    int resultAngle = 0;
    int randomInt;
    private int result = 1;
    TweenRotation mNowTween;
    UnityEngine.Coroutine _TurnCor = null;
    void Awake()
    {
        // Daily spin cap, 5 unless the turntable_max config says otherwise.
        _turntableMaxTime = ConstValueDataManager.GetInstance().GetIntValueEx("turntable_max", 5);
        _btnClosed = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/bg/btn_closed");
        _Dic.Clear();
        _Dic.Add(1, UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/item1"));
        _Dic.Add(2, UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/item2"));
        _Dic.Add(3, UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/item3"));
        _Dic.Add(4, UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/item4"));
        _Dic.Add(5, UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/item5"));
        _Dic.Add(6, UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/item6"));
        _Dic.Add(7, UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/item7"));
        _Dic.Add(8, UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/item8"));

        List<Transform> list = new List<Transform>(_Dic.Values);
        _Items.Clear();
        _Items.AddRange(list);

        _BtnsPanel = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btns");
        _btn_shipin_desc = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/desc", false);
        _btn_shipin = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/btn_shipin");
        _btn_shipin_lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/btn_shipin/lab");
        _playbtn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_GO");
        _lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/desc");
        

        UITools.AddOnclick(_btnClosed, onClosed);
        UITools.AddOnclick(_btn_shipin, onShiPinBtnClick);
        UITools.AddOnclick(_playbtn, OnGOBtnClick);

        // Each ';' entry is read as type,num,min,max: type 1 is coins, 2 is a car, 3 is revive
        // items. min..max is the slot's share of the draw 1..100.
        List<TurntableRewardData> rewardDatas = ClientTools.GetTurntableRewardDatasByStr(ConstValueDataManager.GetInstance().GetStringValueEx("turntable_reward", "1,100,1,20;2,230,21,40;1,500,41,45;1,400,46,53;1,0,54,68;1,1000,69,70;1,100,71,90;1,300,91,100"));
        _datas.Clear();

        if (rewardDatas != null && rewardDatas.Count > 0)
        {
            // index counts only non-null entries, so keys stay contiguous from 1 and a null entry
            // moves every later reward one slot earlier.
            int index = 1;
            for (int i = 0; i < rewardDatas.Count; i++)
            {
                if (rewardDatas[i] != null)
                {
                    _datas.Add(index, rewardDatas[i]);
                    index++;
                }
            }
        }

    }

    void onClosed()
    {
        CloseWithAni();
    }

    public override void OnClose()
    {
      

    }

    public override void OnShow(params object[] paramsList)
    {
        UITools.SetLabText(_btn_shipin_lab, StringManager.GetInstance().GetValueEx("txt_zailaiyici", "再来一次"));
        UITools.SetLabText(UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/btn_reward/Label"), StringManager.GetInstance().GetValueEx("txt_lingqujiangli", "领取奖励"));
        UITools.SetLabText(UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/btn_reward2/Label"), StringManager.GetInstance().GetValueEx("txt_jianglichengyi2", "奖励x2"));
        needtimestr = StringManager.GetInstance().GetValueEx("txt_zaiwanjijunenghuodechoujiangcishu", "再进行{0}局游戏\n可获得1次抽奖次数");
        UITools.setActive(_BtnsPanel, false);
        _IsCanPlay = true;
        _IsCanPlayTips = "";
        _IsFreeTime = false;
        _RewardIndex = -1;
        _CurSelectItemIndex = -1;
        SetPanel();
        updateConfInfo();
    }

    void SetPanel()
    {
        // Spins are counted per day: a save from another day counts as 0 spins.
        int currentime = ClientTools.GetLocalTimeStamp();
        _Data = PlayerManager.GetInstance().GetSaveZhuanPanData();
        int playzhuanpanTime = 0;
        if (_Data != null && ClientTools.IsSameDay(_Data.date, currentime))
        {
            playzhuanpanTime = _Data.playZhuanpPanTime;

        }
        _IsFreeTime = false;
        _IsCanPlay = false;
        _IsCanPlayTips = "";
        int cur= playzhuanpanTime;
        // Three states follow: at or over the cap nothing can be played; 0 spins means the free
        // spin; otherwise the ad button shows the count, such as 2/5 after two spins with the
        // default cap.
        if (cur >= _turntableMaxTime)
        {
            _IsCanPlay = false;
            UITools.setActive(_lab, true);
            UITools.SetLabText(_lab, StringManager.GetInstance().GetValueEx("txt_jinrichoujiangcishuyiyongwan", "今日抽奖次数已用完"));
            UITools.setActive(_BtnsPanel, false);
            _IsCanPlayTips = StringManager.GetInstance().GetValueEx("txt_jinrichoujiangcishuyiman", "每日抽奖次数已满，请明日再来！");
        }
        else
        {
            _IsCanPlayTips = StringManager.GetInstance().GetValueEx("txt_qingguankangunggaohuodechoujiangcishu", "请观看广告获得抽奖次数");
            _IsCanPlay = true;
            if (cur == 0)
            {
                _IsFreeTime = true;
                UITools.SetLabText(_lab, StringManager.GetInstance().GetValueEx("txt_mianfeiwanyici", "本次抽奖免费\n每日登陆游戏可免费抽奖1次"));
                UITools.setActive(_lab, true);
                UITools.setActive(_BtnsPanel, false);
            }
            else
            {
                UITools.setActive(_lab, false);
                UITools.setActive(_BtnsPanel, true);
                string str= string.Format("{0}/{1}", cur, _turntableMaxTime);
                UITools.SetLabText(_btn_shipin_desc, str);
            }
        }        

        UITools.setActive(_playbtn, true);


    }

    void updateConfInfo()
    {
        foreach (var index in _Dic.Keys)
        {
            Transform root = _Dic[index];

            TurntableRewardData data = null;
            // Slots with no reward entry are passed null and hidden by SetData.
            if (_datas.ContainsKey(index))
            {
                data = _datas[index];
            }

            SetData(root, data, index);
        }

    }

    void SetData (Transform item,TurntableRewardData data,int index)
    {
        if (item == null)
            return;
        Transform money = UITools.GetChildComponent<Transform>(item.gameObject, "money");
        Transform car = UITools.GetChildComponent<Transform>(item.gameObject, "car");
        Transform itemTrans = UITools.GetChildComponent<Transform>(item.gameObject, "item");
        UILabel itemnum = UITools.GetChildComponent<UILabel>(item.gameObject, "item/num");
        UISprite itemicon = UITools.GetChildComponent<UISprite>(item.gameObject, "item/icon");

        UILabel moneynum = UITools.GetChildComponent<UILabel>(item.gameObject, "money/num");
        UISprite moneyicon = UITools.GetChildComponent<UISprite>(item.gameObject, "money/icon");
        UITexture texture = UITools.GetChildComponent<UITexture>(item.gameObject, "car/tex");

        // Children are looked up before this check; a null entry hides the slot, and types 1, 2
        // and 3 each show one of the money, car and item children, any other type none.
        if (data == null)
        {
            UITools.setActive(item.gameObject, false);   
            return;
        }
        UITools.setActive(item.gameObject, true);


        UITools.setActive(money, data.type == 1);
        UITools.setActive(car, data.type == 2);
        UITools.setActive(itemTrans, data.type == 3);
        if (data.type == 3)
        {
            UITools.SetLabText(itemnum, ClientTools.GetCountStrByK(data.num));
            UITools.setSpriteName(itemicon, "icon_fuhuo", true);
            UITools.SetTransformScale(itemicon.transform, new Vector3(0.6f, 0.6f, 0.6f));
        }
        else if(data.type == 2)
        {
            // For a car, data.num and 500 go to RenderManager.SetRenderTex together with the
            // slot's texture.
            RenderManager.GetInstance().SetRenderTex(texture, data.num, 500);
        }
        else if (data.type == 1)
        {
            UITools.SetLabText(moneynum, ClientTools.GetCountStrByK(data.num));
            UITools.setSpriteName(moneyicon, "money", true);
            UITools.SetTransformScale(itemicon.transform, new Vector3(1f, 1f, 1f));
        }

        
    }

    /// <summary>
    /// The Go button only spins the free spin; with spins left but none free it shows the ad hint,
    /// since those spins start from the ad button's callback.
    /// </summary>
    void OnGOBtnClick()
    {
        if (!_IsCanPlay)
        {
            ClientTools.ShowTips(_IsCanPlayTips);
            return;
        }
		if (!_IsFreeTime)
		{
            ClientTools.ShowTips(_IsCanPlayTips);
            return;
		}
        OnPlayAnim();
    }

    void OnPlayAnim()
    {
        // A tap while the wheel still turns starts nothing.
        if (isplaying)
        {
            return;
        }
        UITools.setActive(_playbtn, true);
        UITools.setActive(_BtnsPanel, false);
        UITools.setActive(_lab, false);
        // A highlight run from StartTurn is stopped before a new spin.
        if (_TurnCor != null)
        {
            this.StopCoroutine(_TurnCor);
        }
        // The slot is drawn by its weight: min..max is its share of 1..100.
        int lucky = ClientTools.GetRandomNumber(1, 100);
        // With the default table a draw of 45 falls in 41..45, so slot 3 wins. Each matching key
        // overwrites _RewardIndex, so with overlapping ranges the last match wins; if no range
        // covers the draw it stays -1 and the check below returns without spinning.
        foreach (int key in _datas.Keys)
        {
            if (_datas[key].IsChoice(lucky))
            {
                _RewardIndex = key;
            }
        }
        if (_CurSelectItemIndex <= 0)
        {
            _CurSelectItemIndex = 1;
        }
        _CurSelectItemIndex = 1;

        TurntableRewardData data = null;
        if (_datas.ContainsKey(_RewardIndex))
        {
            data = _datas[_RewardIndex];
        }
        else
            return;

        // Slot n sits (n-1) eighths of a turn clockwise from the pointer.
        float angle = (_RewardIndex - 1) * 360f / _Dic.Count;
        // The items node must already carry a TweenRotation; its animation curve is copied to the
        // new tween at the end of setup.
        TweenRotation curveTween = UITools.GetChildComponent<Transform>(gameObject, "Anchor/items").GetComponent<TweenRotation>();
        // A new TweenRotation is added for each spin and destroyed in DesTween, while isplaying
        // blocks further spins until then.
        TweenRotation spinTween = UITools.GetChildComponent<Transform>(gameObject, "Anchor/items").gameObject.AddComponent<TweenRotation>();
        // Each spin starts from 0, so the wheel jumps back from the previous result before
        // turning.
        spinTween.from = new Vector3(0, 0, 0);
        // Five full turns backwards (-1800°), plus the slot angle. With an angle of 45, the target
        // is -1755°.
        spinTween.to = new Vector3(0, 0, -1800 + angle);
        spinTween.duration = 5f;
        spinTween.callWhenFinished = "DesTween";
        spinTween.onFinished.Add(new EventDelegate(DesTween));
        spinTween.animationCurve = curveTween.animationCurve;
        spinTween.Play();
        mNowTween = spinTween;
        isplaying = true;

    }

    void DesTween()
    {
        // Destroying the tween component leaves the items node at its final rotation until the
        // next spin resets it.
        Destroy(mNowTween);
        isplaying = false;
        if (_datas.ContainsKey(_RewardIndex))
        {
            TurntableRewardData data = _datas[_RewardIndex];
            if (data == null)
                return;
            // Type 1 adds coins, 2 gives a car through CarManager and 3 adds revive items; any
            // other type grants nothing but still saves and counts the spin.
            if (data.type == 1)
            {
                int num = data.num;
                PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() + num, false);
            }
            else if (data.type == 2)
            {
                CarManager.GetInstance().UpdataCarsByInfo(data.num, true);
            }
            else if (data.type == 3)
            {
                int num = data.num;
                PlayerManager.GetInstance().SetFuHuoItemCount(PlayerManager.GetInstance().GetFuHuoItemCount() + num, false);
            }
            // The save is written after the grant and before PlayEnd records the spin and
            // refreshes the panel.
            PlayerManager.GetInstance().writeArchive();
            
            PlayEnd();
            // The result panel receives the reward data and ShowTips as a System.Action.
            GameUIManager.GetInstance().ShowPanel("UIZhuanPanResult", new object[] { data,new System.Action(ShowTips)});
        }
    }

    void ShowTips()
    {
        ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_lingqujianglichenggong", "领取奖励成功！"));
    }
    System.Collections.IEnumerator StartTurn()
    {
        int count = 0;
        // Intervals are fixed from Time.deltaTime when each wait is created: half a frame for the
        // first run, two frames for the next two and eight for the last.
        WaitForSeconds interval = new WaitForSeconds(Time.deltaTime / 2);
        // With 8 slots this gives 16 fast steps, then 8 and 8 more; 32 steps from slot 1 land back
        // on slot 1.
        while (count < _Dic.Count*2)
        {
            MoveNext();
            count++;
            yield return interval;
        }

        count = 0;
         interval = new WaitForSeconds(Time.deltaTime *2);
        while (count < _Dic.Count)
        {
            MoveNext();
            count++;
            yield return interval;
        }

        count = 0;
        interval = new WaitForSeconds(Time.deltaTime *2);
        while (count < _Dic.Count)
        {
            MoveNext();
            count++;
            yield return interval;
        }

        interval = new WaitForSeconds(Time.deltaTime*8);
        // The last stage steps until the highlight reaches _RewardIndex, which must be a slot
        // number: with reward 5 after the three stages, that is four more steps.
        while (_RewardIndex != _CurSelectItemIndex)
        {
            MoveNext();
            if (_RewardIndex == _CurSelectItemIndex)
            {
                if (_Dic.ContainsKey(_CurSelectItemIndex))
                {
                    UITools.setSpriteName(_Dic[_CurSelectItemIndex].GetComponent<UISprite>(), "zhuanpan_kuang2");
                }
            }
            yield return interval;
        }

        // Clearing the handle tells OnPlayAnim no highlight run is active.
        _TurnCor = null;
        
        PlayEnd();
    }
    void MoveNext()
    {

        // MoveNext unmarks the current slot, advances with wraparound from 8 to 1 and marks the
        // new one; ContainsKey skips indices such as -1 or 0 that are not slots.
        if (_Dic.ContainsKey(_CurSelectItemIndex))
        {
            UITools.setSpriteName(_Dic[_CurSelectItemIndex].GetComponent<UISprite>(), "zhuanpan_kuang1");
        }
        if (_CurSelectItemIndex == _Dic.Count)
        {
            _CurSelectItemIndex = 1;
        }
        else
        {
            _CurSelectItemIndex++;
        }
        if (_Dic.ContainsKey(_CurSelectItemIndex))
        {
            UITools.setSpriteName(_Dic[_CurSelectItemIndex].GetComponent<UISprite>(), "zhuanpan_kuang2");
        }
    }

    void PlayEnd()
    {
        onBtnClick();
    }

    void onBtnClick()
    {

        UITools.setActive(_playbtn, true);
        UITools.setActive(_lab, false);
        UITools.setActive(_BtnsPanel, false);
       
        _CurSelectItemIndex = 1;
        // The spin is recorded through PlayerManager before SetPanel, which re-reads the save, so
        // the panel shows the new count; both indices then return to -1.
        PlayerManager.GetInstance().SetZhuanPanData_ZhuanPanTime(true);
        SetPanel();
        _RewardIndex = -1;
        _CurSelectItemIndex = -1;
    }

    void onShiPinBtnClick()
    {

        // The SDK is given onRewardSucc_SDK as its callback; that callback spins without
        // OnGOBtnClick's checks.
        SDKManager.GetInstance().OnShowRewardAd_UIZhuanPan_PlayBtn(onRewardSucc_SDK);

    }
    void onRewardSucc_SDK()
    {
        PlayerManager.GetInstance().SetWatchVideosTime(false, 1);
        OnPlayAnim();
    }
}

/// <summary>
/// One slot's reward and its draw range, built from the config string by
/// ClientTools.GetTurntableRewardDatasByStr.
/// </summary>
public class TurntableRewardData
{
    /// <summary>
    /// type selects how the reward is shown and granted; num is the amount for coins and revive
    /// items and is passed on as is for a car.
    /// </summary>
    public int type;
    public int num;

    public int min;
    public int max;

    /// <summary>
    /// Returns true when value falls in the inclusive range [min, max]. For example, 20 matches
    /// 1..20.
    /// </summary>
    public bool IsChoice(int value)
    {
        if (value >= min && value <= max)
        {
            return true;
        }
        return false;
    }

}
