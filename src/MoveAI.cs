/*
 * Ping-pongs the object's local position between two points with a position tween that game events
 * pause and resume. Awake fills in any endpoint left at zero and subscribes to the game change
 * event. Start leaves the tween disabled, so movement begins only when a CD_End event arrives, and
 * a CD_START event disables it again. OnDestroy removes the subscription.
 */
using UnityEngine;

/// <summary>
/// 障碍：移动，垂直于移动平面的旋转
/// </summary>
public class MoveAI : MonoBehaviour
{
    /// <summary>
    /// TweenPosition 脚本组件
    /// </summary>
    private TweenPosition _TweenPositionScript;
    /// <summary>
    /// 动画移动周期时间
    /// </summary>
    public float _duration = 1f;
    /// <summary>
    /// 旋转类型
    /// </summary>
    public CommonEnum.RotateType _RotateType = CommonEnum.RotateType.Y;
    /// <summary>
    /// 自定义从哪移动开始
    /// </summary>
    public Vector3 _From;
    /// <summary>
    /// 自定义到哪移动结束
    /// </summary>
    public Vector3 _To;

    /// <summary>
    /// 旋转值，单位为度
    /// </summary>
    public float _value = 6f;

    void Awake()
    {
        // A zero vector counts as unset, so the local origin can't be chosen as an explicit start
        // and is replaced by the current local position.
        if (_From == Vector3.zero)
        {
            _From = this.transform.localPosition;
        }

        // _To is offset from _From by _value along the axis that _RotateType picks, so here
        // _RotateType picks a movement axis. For example, with _From (0,2,0), Y and 6, _To becomes
        // (0,8,0).
        if (_To == Vector3.zero)
        {
            if (_RotateType == CommonEnum.RotateType.X)
            {
                _To = new Vector3(_From.x + _value, _From.y, _From.z);
            }
            else if (_RotateType == CommonEnum.RotateType.Y)
            {
                _To = new Vector3(_From.x, _From.y + _value, _From.z);
            }
            else if (_RotateType == CommonEnum.RotateType.Z)
            {
                _To = new Vector3(_From.x, _From.y, _From.z + _value);
            }
        }

        SendEventManager.GetInstance()._GameChangeHandler += new GameChangeHandler(OnGameChangeHandler);
    }

    void Start()
    {
        StopAnim();
    }

    //释放
    void OnDestroy()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }

    void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // Destroyed or inactive objects return early, because the handler stays subscribed to the
        // shared event source.
        if (this == null || this.gameObject == null || !this.gameObject.activeInHierarchy)
        {
            return;
        }
        if (e == null) { return; }

        if (e.m_type == GameEventArgs.GameEventType.CD_START)
        {
            StopAnim();
        }
        else if (e.m_type == GameEventArgs.GameEventType.CD_End)
        {
            PlayAnim();
        }
    }

    /// <summary>
    /// 停止移动动画
    /// </summary>
    private void StopAnim()
    {
        // The tween is fetched or added on each call, so the first stop creates it.
        _TweenPositionScript = gameObject.GetComponent<TweenPosition>();

        if (_TweenPositionScript == null)
        {
            _TweenPositionScript = gameObject.AddComponent<TweenPosition>();
        }

        if (_TweenPositionScript != null)
        {
            _TweenPositionScript.enabled = false;
        }
    }
    /// <summary>
    /// 播放移动动画
    /// </summary>
    private void PlayAnim()
    {
        _TweenPositionScript = gameObject.GetComponent<TweenPosition>();

        if (_TweenPositionScript == null)
        {
            _TweenPositionScript = gameObject.AddComponent<TweenPosition>();
        }

        if (_TweenPositionScript != null)
        {
            _TweenPositionScript.enabled = true;

            // Endpoints, style and duration are applied again on every resume.
            _TweenPositionScript.from = _From;
            _TweenPositionScript.to = _To;

            _TweenPositionScript.style = UITweener.Style.PingPong;
            _TweenPositionScript.duration = _duration;
            _TweenPositionScript.PlayForward();
        }
    }

    void Update()
    {
    }
}
