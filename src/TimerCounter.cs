using UnityEngine;

/// <summary>
/// One TimerManager countdown: calls _Del with the seconds left until _EndTime (unix seconds)
/// while _DelObj is alive.
/// </summary>
public class TimerCounter
{
    public string _Owner;
    public int _EndTime;
    public CommonDelegate.IntAndStringDelegate _Del;
    public CommonEnum.TimerType _Type;
    public GameObject _DelObj;
}
