/*
 * Shows one player slot in the matching panel and fakes its loading. SetData fills or empties the
 * card and resets the timer. Update then raises a percentage at a random speed, sets _isOk at 100%
 * and calls the function given to SetFunc, or may empty the slot once if it is still loading after
 * 5 s. The panel reads _isOk and GetData to decide when the race can start.
 */
using System;
using UnityEngine;

public class UIMatchingPlayerItem : MonoBehaviour
{
    private CommonDelegate.VoidDelegate _okFunc;

    private MatchingPlayerData _data;
    private bool _IsMe;
    /// <summary>
    /// This is true for an empty slot or a finished bar and false while a placed player is loading.
    /// </summary>
    public bool _isOk;
    private Transform _haveTrans;
    private UILabel _namelab;
    private UILabel _jindulab;
    private UISprite _guojiasp;
    private UISprite _duanweisp;
    private UITexture _CarTex;
    private Transform _nohaveTrans;

    private RenderItem _RenderTrans;

    int _jinsuSpeed;
    private float time;

    /// <summary>
    /// This threshold is compared with a roll from 1 to 99 in Update; it defaults to 30 when the
    /// config has no value.
    /// </summary>
    int _likailimit = 30;
    private void Awake()
    {
        _likailimit = ConstValueDataManager.GetInstance().GetIntValueEx("pipeiplayerlikailimit", 30);
        UITools.AddOnclick(transform, OnBtnClick);
        _haveTrans = UITools.GetChildComponent<Transform>(gameObject, "have");
        _nohaveTrans = UITools.GetChildComponent<Transform>(gameObject, "nohave");
        _jindulab = UITools.GetChildComponent<UILabel>(gameObject, "have/jindu");
        _namelab = UITools.GetChildComponent<UILabel>(gameObject, "have/name");
        _guojiasp = UITools.GetChildComponent<UISprite>(gameObject, "have/guojia");
        _duanweisp = UITools.GetChildComponent<UISprite>(gameObject, "have/duanwei");
        _CarTex = UITools.GetChildComponent<UITexture>(gameObject, "have/car");
    }

    public void SetFunc(CommonDelegate.VoidDelegate func)
    {
        _okFunc = func;
    }

    /// <summary>
    /// ------------------------------------------------------------
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(MatchingPlayerData data, bool isMySelf = false)
    {
        time = 0;
        // An empty slot counts as ready, so the panel scans see it as empty rather than loading.
        _isOk = true;
        _jinsuSpeed = RandomSpeed();
        _IsMe = isMySelf;
        _data = data;

        UITools.setActive(_haveTrans, _data != null);
        UITools.setActive(_nohaveTrans, _data == null);

        if(_data == null)
        {
            return;
        }
        _isOk = false;

        // The single-roll flag is reset only when a player is placed.
        isCalculationExit = false;
        UITools.SetLabText(_namelab, data.GetName());
        UITools.setSpriteName(_guojiasp, data.GetCountryRes());
        UITools.setSpriteName(_duanweisp, data.GetDuanWeiRes(),true);

        // The own card hides the jindu label, since its Update never advances it.
        UITools.setActive(_jindulab, !isMySelf);

        // Car preview render texture, 500 pixels on a side.
        NTFrame.SingletonMono<RenderManager>.GetInstance().SetRenderTex(_CarTex, data.useCarId, 500);
    }
    private bool isCalculationExit;
    private void Update()
    {
        // The own card returns here every frame, so its _isOk stays false after SetData.
        if (_IsMe)
        {
            return;
        }
        if(_data == null)
        {
            return;
        }
        if (_isOk)
        {
            return;
        }
        time += Time.deltaTime;

        // After 5 s of loading there is one roll per placement. Range(1,100) with ints gives 1 to
        // 99, so with 30 the slot empties on a roll of 30 or less, which is 30 of 99 outcomes, and
        // the panel is called just as for a finished bar.
        if(time > 5 && !isCalculationExit)
        {
            isCalculationExit = true;
            if(UnityEngine.Random.Range(1, 100) <= _likailimit)
            {
                SetData(null);
                if (_okFunc != null)
                {
                    _okFunc();
                }
            }
            
            return;
        }
        

        // The cast applies to time before the multiply, so progress moves in whole-second steps. A
        // speed of 45 gives 0, 45 and 90, then 135 at 3 s, which is shown as 100%.
        int progress = (int)time * _jinsuSpeed;
        if (progress < 100)
        {
            _isOk = false;
            UITools.SetLabText(_jindulab, string.Format("{0}%", progress));
        }
        else
        {
            _isOk = true;
             UITools.SetLabText(_jindulab, string.Format("{0}%", 100));
            // Once _isOk is true, Update returns early, so this call happens once per placement.
            if (_okFunc != null)
            {
                _okFunc();
            }
        }
    }

    int RandomSpeed()
    {
        // The int Range excludes its upper bound, so the speed is from 40 to 49 percent per
        // second.
        return UnityEngine.Random.Range(40, 50);
    }

    /// <summary>
    /// ------------------------------------------------------------
    /// 获取数据
    /// </summary>
    /// <returns></returns>
    public MatchingPlayerData GetData()
    {
        return _data;
    }

    /// <summary>
    /// ------------------------------------------------------------  
    /// 功能：按钮
    /// ------------------------------------------------------------
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        if (_data == null)
        {
            return;
        }
    }
}
