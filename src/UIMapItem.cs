/*
 * One map cell in the map grid. It shows the level label, the star marker matching the map's star
 * count, and a lock plus a changed color value when the map cannot be played. A click reports the
 * map id through the callback given to SetData, but only when the map is open or is the highest
 * playable map.
 */
using UnityEngine;

public class UIMapItem : MonoBehaviour
{
    UISprite _bgSp;
    UIEventListener _bg;
    UILabel _lab;
    Transform _star1;
    Transform _star2;
    Transform _star3;
    Transform _star4;
    Transform _lock;

    MapInfo _MapInfo = null;

    CommonDelegate.IntDelegate _Func;

    bool _IsCanPlay = false;
    void Awake()
    {
        _bgSp = UITools.GetChildComponent<UISprite>(gameObject, "bg", false);
        // The click listener is read from the item itself, not from a child. Without one, no click
        // is wired.
        _bg = gameObject.GetComponent<UIEventListener>();
        _lab = UITools.GetChildComponent<UILabel>(gameObject, "Label", false);
        _star1 = UITools.GetChildComponent<Transform>(gameObject, "star1", false);
        _star2 = UITools.GetChildComponent<Transform>(gameObject, "star2", false);
        _star3 = UITools.GetChildComponent<Transform>(gameObject, "star3", false);
        _star4 = UITools.GetChildComponent<Transform>(gameObject, "star4", false);
        _lock = UITools.GetChildComponent<Transform>(gameObject, "lock", false);
        if (_bg != null)
        {
            UITools.AddOnclick(_bg.transform, OnBtnClick);
        }
    }
    public void SetData(MapInfo info, int canMaxPlayId, CommonDelegate.IntDelegate func)
    {
        if (info == null)
        {
            return;
        }
        _MapInfo = info;
        _Func = func;
        bool isOpen = info.IsOpen();
        // Only the marker equal to the star count is shown, so 0 or values above 4 show none.
        // Example: s = 2 shows star2 only.
        int star = _MapInfo.s;
        UITools.setActive(_star1, star == 1);
        UITools.setActive(_star2, star == 2);
        UITools.setActive(_star3, star == 3);
        UITools.setActive(_star4, star == 4);
        if (!isOpen)
        {
            // A closed map still counts as playable when its id equals the highest playable id
            // from UIMap. It then shows unlocked and accepts clicks.
            isOpen = _MapInfo.id == canMaxPlayId;
        }
        _IsCanPlay = isOpen;
        UITools.SetLabText(_lab, info.GetMapLevel());
        UITools.setActive(_lock, !isOpen);
        if (isOpen)
        {
            UITools.SetColor(_lab, 255);
            UITools.SetColor(_bgSp, 255);
        }
        else
        {
            UITools.SetColor(_lab, 130);
            UITools.SetColor(_bgSp, 130);
        }
    }

    void OnBtnClick(GameObject go)
    {
        if (_MapInfo == null)
        {
            return;
        }
        if (!_IsCanPlay)
        {
            ClientTools.ShowTips("txt_zanweikaiqi");
            return;
        }
        if (_Func != null)
        {
            _Func(_MapInfo.id);
        }
    }

    public int GetMapId()
    {
        if (_MapInfo != null)
        {
            return _MapInfo.id;
        }
        // Returns -1 while no data has been set.
        return -1;
    }
}
