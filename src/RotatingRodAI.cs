/*
 * Spins the object endlessly about one axis with a rotation tween set up in Awake; no events
 * control it. The tween runs from zero to _AngleRuler degrees on the axis that _RotateType picks
 * and loops every _duration seconds.
 */
using UnityEngine;

/// <summary>
/// 障碍：任意轴旋转
/// </summary>
public class RotatingRodAI : MonoBehaviour
{
    /// <summary>
    /// 动画移动周期时间 浮点型控制动画时长，
    /// </summary>
    public float _duration = 1f;
    /// <summary>
    /// 旋转动画的角度
    /// </summary>
    public int _AngleRuler = 90;
    /// <summary>
    /// 旋转类型
    /// 枚举类型
    /// </summary>
    public CommonEnum.RotateType _RotateType = CommonEnum.RotateType.Y;
    /// <summary>
    /// TweenRotation 脚本组件
    /// </summary>
    private TweenRotation _TweenRotationScript;
    private Vector3 _From;
    private Vector3 _To;
    void Awake()
    {
        PlayAnim();
    }
    /// <summary>
    /// 播放旋转动画
    /// </summary>
    private void PlayAnim()
    {
        // Reuses a rotation tween already on the object or adds one.
        _TweenRotationScript = gameObject.GetComponent<TweenRotation>();

        if (_TweenRotationScript == null)
        {
            _TweenRotationScript = gameObject.AddComponent<TweenRotation>();
        }
        if (_TweenRotationScript != null)
        {
            // The sweep starts from a zero rotation rather than the object's own. With the default
            // 90 and Y, each cycle goes from (0,0,0) to (0,90,0).
            _From = Vector3.zero;
            _To = Vector3.zero;

            if (_RotateType == CommonEnum.RotateType.X)
            {
                _To.x = _AngleRuler;
            }
            else if (_RotateType == CommonEnum.RotateType.Y)
            {
                _To.y = _AngleRuler;
            }
            else if (_RotateType == CommonEnum.RotateType.Z)
            {
                _To.z = _AngleRuler;
            }

            _TweenRotationScript.from = _From;
            _TweenRotationScript.to = _To;

            _TweenRotationScript.style = UITweener.Style.Loop;//循环播放方式
            _TweenRotationScript.duration = _duration;//播放时长
            _TweenRotationScript.PlayForward();
        }
    }

    void Update()
    {
    }
}
