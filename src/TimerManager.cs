/*
 * Runs countdown timers against whole-second timestamps from ClientTools.GetLocalTimeStamp,
 * ticking once a second through InvokeRepeating started in Awake. Two lists are kept:
 * AddTimerCounter keeps one counter per owner in _Timers, and _TimersEx holds counters keyed by
 * owner and delegate, with AddTimerCounterEx tying each delegate to one owner. On each tick a
 * counter whose GameObject is null or destroyed is dropped without a call, an expired one is
 * removed and called with 0, and a Second-type one still running gets the remaining seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using NTFrame;
using System;



public class TimerManager : SingletonMono<TimerManager>
{
    private List<TimerCounter> _Timers = new List<TimerCounter>();
    private List<TimerCounter> _WaitingForRemove = new List<TimerCounter>();
    private List<TimerCounter> _TimersEx = new List<TimerCounter>();

    private TimerCounter _TempCounter = null;


    private int _ServerInitTimeStamp = 0;
    /// <summary>
    /// 开始的时候使用服务器时间
    /// </summary>
    private float _TimeStampInitTime;

    /// <summary>
    /// 点击服务器的时间点
    /// </summary>
    public static float gSendTime = 0f;

    public void Clear()
    {
        _Timers.Clear();
        _WaitingForRemove.Clear();
        _TimersEx.Clear();
        _ServerInitTimeStamp = 0;
        _TimeStampInitTime = 0f;
    }

    public int CurrentServerTime
    {
        get
        {
            return ClientTools.GetLocalTimeStamp();
        }
    }

    void Awake()
    {
        // The first tick runs at once, then every second; Clear empties the lists but does not
        // stop these ticks.
        InvokeRepeating("UpdatePerSecond", 0.0f, 1.0f);
    }

    /// <summary>
    /// 每秒计时
    /// </summary>
    void UpdatePerSecond()
    {
        // Count is read on each pass, so a timer added by a callback during this loop is checked
        // in the same tick; removals are deferred to _WaitingForRemove so indexes stay valid.
        for (int i = 0; i < _Timers.Count; i++)
        {
            if (_Timers[i] != null)
            {
                // Equals(null) also catches a destroyed Unity object whose reference is still
                // held.
                if (_Timers[i]._DelObj == null || _Timers[i]._DelObj.Equals(null))
                {
                    _WaitingForRemove.Add(_Timers[i]);
                    continue;
                }
                // Example: _EndTime 1000 at time 997 gives 3, passed to Second-type callbacks; at
                // 1000 or later the callback gets 0 once and the timer is queued for removal.
                // Other types hear only that final 0.
                int subTime = _Timers[i]._EndTime - CurrentServerTime;
                if (subTime <= 0)
                {
                    _WaitingForRemove.Add(_Timers[i]);
                    if (_Timers[i]._Del != null)
                    {
                        _Timers[i]._Del(0, _Timers[i]._Owner);
                    }
                }
                else
                {
                    if (_Timers[i]._Del != null && _Timers[i]._Type == CommonEnum.TimerType.Second)
                    {
                        _Timers[i]._Del(subTime, _Timers[i]._Owner);
                    }
                }
            }
        }

        for (int i = 0, t = _WaitingForRemove.Count; i < t; i++)
        {
            _Timers.Remove(_WaitingForRemove[i]);
        }
        _WaitingForRemove.Clear();

        // Walked backwards so RemoveAt does not skip entries; an expired entry is removed before
        // its callback runs, so a callback that calls AddTimerCounterEx again gets a new counter,
        // appended past the current index and first checked next tick.
        for (int i = _TimersEx.Count - 1; i >= 0; i--)
        {
            _TempCounter = _TimersEx[i];
            if (_TempCounter == null || _TempCounter._DelObj == null || _TempCounter._DelObj.Equals(null))
            {
                _TimersEx.RemoveAt(i);
                continue;
            }
            int subTime = _TempCounter._EndTime - CurrentServerTime;
            if (subTime <= 0)
            {
                _TimersEx.RemoveAt(i);
                if (_TempCounter._Del != null)
                {
                    _TempCounter._Del(0, _TempCounter._Owner);
                }
            }
            else
            {
                if (_TempCounter._Del != null && _TempCounter._Type == CommonEnum.TimerType.Second)
                {
                    _TempCounter._Del(subTime, _TempCounter._Owner);
                }
            }
        }
    }

    public void AddTimer(TimerCounter counter)
    {
        if (counter == null)
        {
            return;
        }
        _Timers.Add(counter);
    }

    public void RemoveTimer(string owner)
    {
        if (string.IsNullOrEmpty(owner))
        {
            return;
        }
        for (int i = 0, t = _Timers.Count; i < t; i++)
        {
            if (_Timers[i]._Owner == owner)
            {
                // Only the first counter with this owner is removed.
                _Timers.Remove(_Timers[i]);
                return;
            }
        }
    }

    public void RemoveTimerDel(string owner, CommonDelegate.IntAndStringDelegate del)
    {
        if (string.IsNullOrEmpty(owner))
        {
            return;
        }
        for (int i = 0, t = _Timers.Count; i < t; i++)
        {
            if (_Timers[i]._Owner == owner)
            {
                // The counter stays in the list even with no delegates left; it then expires
                // without any call.
                _Timers[i]._Del -= del;
                return;
            }
        }
    }

    public void RemoveTimerEx(CommonDelegate.IntAndStringDelegate del)
    {
        for (int i = _TimersEx.Count - 1; i >= 0; i--)
        {
            _TempCounter = _TimersEx[i];
            // Matches every entry using this delegate, under any owner, and also clears null
            // entries.
            if (_TempCounter == null || _TempCounter._Del == del)
            {
                _TimersEx.RemoveAt(i);
            }
        }
    }

    public void InitServerTimeByStamp(int stamp)
    {

        int times = Mathf.CeilToInt(Time.realtimeSinceStartup - gSendTime);
        // A zero stamp is replaced by the current UTC Unix time in seconds.
        if (stamp == 0)
        {
            DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            stamp = Convert.ToInt32((DateTime.UtcNow - unixEpoch).TotalSeconds);
        }

        _TimeStampInitTime = Time.realtimeSinceStartup;
        _ServerInitTimeStamp = stamp;

    }

    public TimerCounter GetTimerCounter(string owner)
    {
        for (int i = 0, t = _Timers.Count; i < t; i++)
        {
            if (_Timers[i]._Owner == owner)
            {
                return _Timers[i];
            }
        }
        return null;
    }

    public TimerCounter GetTimerCounterEx(CommonDelegate.IntAndStringDelegate del)
    {
        for (int i = 0, t = _TimersEx.Count; i < t; i++)
        {
            // Matches by delegate only, returning the first such entry whatever its owner.
            if (_TimersEx[i]._Del == del)
            {
                return _TimersEx[i];
            }
        }
        return null;
    }

    /// <summary>
    /// One timer per owner: an existing one is reset (also from inside its own expiry callback, so
    /// it is no longer removed after that tick), and a delegate it already calls is not added again.
    /// </summary>
    public TimerCounter AddTimerCounter(string owner, int endTime, CommonDelegate.IntAndStringDelegate del, CommonEnum.TimerType type, GameObject obj)
    {
        TimerCounter counter = GetTimerCounter(owner);
        if (counter != null)
        {
            counter._EndTime = endTime;
            counter._Del -= del;
            counter._Del += del;
            counter._Type = type;
            counter._DelObj = obj;
            _WaitingForRemove.Remove(counter);
        }
        else
        {
            counter = new TimerCounter();
            counter._Owner = owner;
            counter._Del += del;
            counter._EndTime = endTime;
            counter._Type = type;
            counter._DelObj = obj;
            // A null del leaves _Del null, so such a timer counts down and is removed without
            // calling anything.
            TimerManager.GetInstance().AddTimer(counter);
        }
        return counter;
    }

    public TimerCounter AddTimerCounterEx(string owner, int endTime, CommonDelegate.IntAndStringDelegate del, CommonEnum.TimerType type, GameObject obj, bool flushImmediately = false)
    {
        TimerCounter counter = null;
        for (int i = _TimersEx.Count - 1; i >= 0; i--)
        {
            _TempCounter = _TimersEx[i];
            if (_TempCounter == null)
            {
                _TimersEx.RemoveAt(i);
            }
            else if (_TempCounter._Owner == owner && _TempCounter._Del == del)
            {
                counter = _TempCounter;
            }
            else if (_TempCounter._Del == del)
            {
                _TimersEx.RemoveAt(i);
            }
        }
        if (counter != null)
        {
            // Only the end time is refreshed; the earlier type and GameObject are kept.
            counter._EndTime = endTime;
        }
        else
        {
            counter = new TimerCounter();
            counter._Owner = owner;
            counter._Del = del;
            counter._EndTime = endTime;
            counter._Type = type;
            counter._DelObj = obj;

            _TimersEx.Add(counter);
        }

        // An immediate call gives the remaining seconds once, whatever the type; for example
        // endTime of now plus 5 calls del(5, owner) at once. When the time has already passed,
        // nothing is called here and the next tick delivers 0 if the GameObject is still alive.
        if (flushImmediately)
        {
            if (del != null)
            {
                int subTime = endTime - CurrentServerTime;
                if (subTime > 0)
                {
                    del(subTime, owner);
                }
            }
        }
        return counter;
    }

}
