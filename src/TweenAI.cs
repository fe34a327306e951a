/*
 * Drives up to four tween channels on this object (position, rotation, scale and alpha). Each
 * channel is switched on by its own _IsHave flag and has its own style, duration and endpoints.
 * Awake replaces unset start values with the object's current local position, rotation and scale
 * and subscribes to the game change event. Start plays every flagged channel, a CD_START event
 * disables them, and CD_End plays them again.
 */
using UnityEngine;

public class TweenAI : MonoBehaviour
{
    /// <summary>
    /// 是否支持位置移动
    /// </summary>
    public bool _IsHavePos;

	/// <summary>
    /// TweenPosition 脚本组件
    /// </summary>
    private TweenPosition _TweenPositionScript;
    /// <summary>
    /// 位置移动类型
    /// </summary>
    public UITweener.Style _posStyleType = UITweener.Style.PingPong;
    /// <summary>
    /// 位置移动周期时间
    /// </summary>
    public float _posDuration = 1f;
    /// <summary>
    /// 起始位置
    /// </summary>
    public Vector3 _posFrom;//从哪开始
    /// <summary>
    /// 结束位置
    /// </summary>
    public Vector3 _posTo;//到哪结尾

    /// <summary>
    /// 是否支持旋转
    /// </summary>
    public bool _IsHaveRot;

    /// <summary>
    /// TweenRotation 脚本组件
    /// </summary>
    private TweenRotation _TweenRotationScript;
    /// <summary>
    /// 旋转类型
    /// </summary>
    public UITweener.Style _rotStyleType = UITweener.Style.Loop;
    /// <summary>
    /// 动画移动周期时间
    /// </summary>
    public float _rotDuration = 1f;
    /// <summary>
    /// 自定义从哪旋转开始
    /// </summary>
    public Vector3 _rotFrom;
    /// <summary>
    /// 自定义到哪旋转结束
    /// </summary>
    public Vector3 _rotTo;

    /// <summary>
    /// 是否支持缩放
    /// </summary>
    public bool _IsHaveScale;

    /// <summary>
    /// TweenScale 脚本组件
    /// </summary>
    private TweenScale _TweenScaleScript;
    /// <summary>
    /// 缩放类型
    /// </summary>
    public UITweener.Style _scaleStyleType = UITweener.Style.Loop;
    /// <summary>
    /// 缩放周期时间
    /// </summary>
    public float _scaleDuration = 1f;
    /// <summary>
    /// 自定义从哪大小开始
    /// </summary>
    public Vector3 _scaleFrom = Vector3.one;
    /// <summary>
    /// 自定义缩放到哪大小结束
    /// </summary>
    public Vector3 _scaleTo = Vector3.one;

    /// <summary>
    /// 是否支持透明变化
    /// </summary>
    public bool _IsHaveAlpha;

    /// <summary>
    /// TweenAlpha 脚本组件
    /// </summary>
    private TweenAlpha _TweenAlphaScript;
    /// <summary>
    /// 透明类型
    /// </summary>
    public UITweener.Style _alphaStyleType = UITweener.Style.Loop;
    /// <summary>
    /// 开始透明度
    /// </summary>
    public float _alphaFrom = 1f;
    /// <summary>
    /// 结束透明度
    /// </summary>
    public float _alphaTo = 1f;
    /// <summary>
    /// 透明变化周期时间
    /// </summary>
    public float _alphaDuration = 1f;


    void Awake()
    {
        // Zero marks an unset position start and the current local position is used instead, so
        // the local origin can't be picked as an explicit start.
        if (_posFrom == Vector3.zero)
        {
            _posFrom = this.transform.localPosition;
        }

        // Like the position, the rotation default is local, as the tween applies it.
        if (_rotFrom == Vector3.zero)
        {
            _rotFrom = this.transform.localEulerAngles;
        }

        // For scale the unset marker is one, matching the field's default, so a start of exactly
        // (1,1,1) is replaced by the current local scale.
        if (_scaleFrom == Vector3.one)
        {
            _scaleFrom = this.transform.localScale;
        }

        // Added once here and removed in OnDestroy.
        SendEventManager.GetInstance()._GameChangeHandler += new GameChangeHandler(OnGameChangeHandler);
    }

    void Start()
    {
        // Every flagged channel starts playing as soon as the object starts; later pauses and
        // resumes come only from events.
        PlayAnim();
    }

    //释放
    void OnDestroy()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }

    void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // The shared event source calls every subscriber, so destroyed or inactive objects return
        // early here.
        if (this == null || this.gameObject == null || !this.gameObject.activeInHierarchy)
        {
            return;
        }
        if (e == null) { return; }

        // Any other event type leaves the tweens as they are.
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
    /// 停止动画
    /// </summary>
    private void StopAnim()
    {
        // Stopping a flagged channel that has no tween yet adds the component and then disables
        // it, so the object ends up with the component either way.
        if (_IsHavePos)
        {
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

        if (_IsHaveRot)
        {
            _TweenRotationScript = gameObject.GetComponent<TweenRotation>();

            if (_TweenRotationScript == null)
            {
                _TweenRotationScript = gameObject.AddComponent<TweenRotation>();
            }
            if (_TweenRotationScript != null)
            {
                _TweenRotationScript.enabled = false;
            }
        }

        if (_IsHaveScale)
        {
            _TweenScaleScript = gameObject.GetComponent<TweenScale>();

            if (_TweenScaleScript == null)
            {
                _TweenScaleScript = gameObject.AddComponent<TweenScale>();
            }

            if (_TweenScaleScript != null)
            {
                _TweenScaleScript.enabled = false;
            }
        }

        if (_IsHaveAlpha)
        {
            _TweenAlphaScript = gameObject.GetComponent<TweenAlpha>();

            if (_TweenAlphaScript == null)
            {
                _TweenAlphaScript = gameObject.AddComponent<TweenAlpha>();
            }

            if (_TweenAlphaScript != null)
            {
                _TweenAlphaScript.enabled = false;
            }
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayAnim()
    {
        // Channels start independently in the order position, rotation, scale, alpha; a channel
        // whose flag is off is left untouched.
        if (_IsHavePos)
        {
            _TweenPositionScript = gameObject.GetComponent<TweenPosition>();

            if (_TweenPositionScript == null)
            {
                _TweenPositionScript = gameObject.AddComponent<TweenPosition>();
            }

            if (_TweenPositionScript != null)
            {
                // Enabling and then reapplying endpoints, style and duration means every resume
                // uses the current field values.
                _TweenPositionScript.enabled = true;

                _TweenPositionScript.from = _posFrom;
                // _posTo is used as set: left at zero, the object tweens toward its parent's
                // origin.
                _TweenPositionScript.to = _posTo;

                _TweenPositionScript.style = _posStyleType;
                _TweenPositionScript.duration = _posDuration;
                _TweenPositionScript.PlayForward();
            }
        }
        if (_IsHaveRot)
        {
            _TweenRotationScript = gameObject.GetComponent<TweenRotation>();

            if (_TweenRotationScript == null)
            {
                _TweenRotationScript = gameObject.AddComponent<TweenRotation>();
            }

            if (_TweenRotationScript != null)
            {
                _TweenRotationScript.enabled = true;

                _TweenRotationScript.from = _rotFrom;
                // _rotTo is used as set: left at zero, the rotation tweens from the object's
                // current local angles to (0,0,0).
                _TweenRotationScript.to = _rotTo;

                _TweenRotationScript.style = _rotStyleType;
                _TweenRotationScript.duration = _rotDuration;
                _TweenRotationScript.PlayForward();
            }
        }
        if (_IsHaveScale)
        {
            _TweenScaleScript = gameObject.GetComponent<TweenScale>();

            if (_TweenScaleScript == null)
            {
                _TweenScaleScript = gameObject.AddComponent<TweenScale>();
            }

            if (_TweenScaleScript != null)
            {
                _TweenScaleScript.enabled = true;

                // _scaleTo defaults to one, so with only the flag set the object tweens from its
                // current scale to (1,1,1).
                _TweenScaleScript.from = _scaleFrom;
                _TweenScaleScript.to = _scaleTo;

                _TweenScaleScript.style = _scaleStyleType;
                _TweenScaleScript.duration = _scaleDuration;
                _TweenScaleScript.PlayForward();
            }
        }

        if (_IsHaveAlpha)
        {
            _TweenAlphaScript = gameObject.GetComponent<TweenAlpha>();

            if (_TweenAlphaScript == null)
            {
                _TweenAlphaScript = gameObject.AddComponent<TweenAlpha>();
            }

            if (_TweenAlphaScript != null)
            {
                _TweenAlphaScript.enabled = true;

                // Both alpha ends default to 1, so nothing visibly changes until one of them is
                // set; with 1 and 0 the alpha fades out over _alphaDuration.
                _TweenAlphaScript.from = _alphaFrom;
                _TweenAlphaScript.to = _alphaTo;

                _TweenAlphaScript.style = _alphaStyleType;
                _TweenAlphaScript.duration = _alphaDuration;

                _TweenAlphaScript.PlayForward();
            }
        }
    }

    void Update()
    {
    }
}
