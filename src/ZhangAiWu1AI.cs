/*
 * Animates a child transform with a looping rotation tween and a looping position tween. The child
 * is the one set as _RotationTrans, or else the child named "xuanzhuan". Awake adds the position
 * tween to that child and records its local rotation and position. It then fills any zero
 * component of the four endpoint vectors from those values and subscribes to the game change
 * event. Start plays both tweens, CD_START disables them and CD_End restarts them.
 */
using UnityEngine;

/// <summary>
/// 障碍：转动
/// </summary>
public class ZhangAiWu1AI : MonoBehaviour
{
    public float _rotDuration = 1f;
    public float _posDuration_up = 1f;
    public float _posDuration_down = 0.3f;

    private Vector3 _LocalRot;
    private Vector3 _LocalPos;

    /// <summary>
    /// TweenRotation 脚本组件
    /// </summary>
    private TweenRotation _TweenRotScript;
    public Vector3 _RotFrom;//从哪开始
    public Vector3 _RotTo;//到哪结尾

    private TweenPosition _TweenPos1Script;
    public Vector3 _PosFrom;//从哪开始
    public Vector3 _PosTo;//到哪结尾

    public Transform _RotationTrans;//旋转物体对象
    void Awake()
    {
        if (_RotationTrans == null)
        {
            _RotationTrans = UITools.GetChildComponent<Transform>(gameObject, "xuanzhuan", false);
        }
        // The position tween is created here once and kept in _TweenPos1Script, while the rotation
        // tween is looked up or added each time it is played or stopped.
        _TweenPos1Script = _RotationTrans.gameObject.AddComponent<TweenPosition>();

        // Recorded before any tween runs, these local values fill every endpoint component left at
        // zero.
        _LocalRot = _RotationTrans.gameObject.transform.localEulerAngles;
        _LocalPos = _RotationTrans.gameObject.transform.localPosition;

        // An all-zero vector takes the recorded rotation whole; otherwise each zero component is
        // filled on its own. For example, with local angles (10,20,30), a _RotFrom of (0,90,0)
        // becomes (10,90,30).
        if (_RotFrom == Vector3.zero)
        {
            _RotFrom = _LocalRot;
        }
        else
        {
            if (_RotFrom.x == 0)
            {
                _RotFrom.x = _LocalRot.x;
            }
            if (_RotFrom.y == 0)
            {
                _RotFrom.y = _LocalRot.y;
            }
            if (_RotFrom.z == 0)
            {
                _RotFrom.z = _LocalRot.z;
            }
        }

        if (_RotTo == Vector3.zero)
        {
            _RotTo = _LocalRot;
        }
        else
        {
            if (_RotTo.x == 0)
            {
                _RotTo.x = _LocalRot.x;
            }
            if (_RotTo.y == 0)
            {
                _RotTo.y = _LocalRot.y;
            }
            if (_RotTo.z == 0)
            {
                _RotTo.z = _LocalRot.z;
            }
        }


        // Position endpoints follow the same rule against the recorded local position, so a
        // component can't be set to exactly zero. With local position (1,0,2), a _PosTo of (0,3,0)
        // becomes (1,3,2).
        if (_PosFrom == Vector3.zero)
        {
            _PosFrom = _LocalPos;
        }
        else
        {
            if (_PosFrom.x == 0)
            {
                _PosFrom.x = _LocalPos.x;
            }
            if (_PosFrom.y == 0)
            {
                _PosFrom.y = _LocalPos.y;
            }
            if (_PosFrom.z == 0)
            {
                _PosFrom.z = _LocalPos.z;
            }
        }

        if (_PosTo == Vector3.zero)
        {
            _PosTo = _LocalPos;
        }
        else
        {
            if (_PosTo.x == 0)
            {
                _PosTo.x = _LocalPos.x;
            }
            if (_PosTo.y == 0)
            {
                _PosTo.y = _LocalPos.y;
            }
            if (_PosTo.z == 0)
            {
                _PosTo.z = _LocalPos.z;
            }
        }

        // Subscribed only once the endpoints are final; OnDestroy removes the handler.
        SendEventManager.GetInstance()._GameChangeHandler += new GameChangeHandler(OnGameChangeHandler);
    }

    void Start()
    {
        PlayAnim();
    }

    //释放
    void OnDestroy()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }

    void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // Destroyed or inactive objects return early, because the shared event source calls every
        // subscriber.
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
    /// 停止动画
    /// </summary>
    private void StopAnim()
    {
        _TweenRotScript = _RotationTrans.gameObject.GetComponent<TweenRotation>();

        if (_TweenRotScript == null)
        {
            _TweenRotScript = _RotationTrans.gameObject.AddComponent<TweenRotation>();
        }

        if (_TweenRotScript != null)
        {
            _TweenRotScript.enabled = false;
        }

        // Only the position tween created in Awake is stopped; no position tween is added here.
        if (_TweenPos1Script != null)
        {
            _TweenPos1Script.enabled = false;
        }
    }

    private void PlayAnim()
    {
        _TweenRotScript = _RotationTrans.gameObject.GetComponent<TweenRotation>();

        if (_TweenRotScript == null)
        {
            _TweenRotScript = _RotationTrans.gameObject.AddComponent<TweenRotation>();
        }

        if (_TweenRotScript != null)
        {
            _TweenRotScript.enabled = true;

            _TweenRotScript.from = _RotFrom;
            _TweenRotScript.to = _RotTo;

            // Both tweens loop, the rotation every _rotDuration seconds and the position every
            // _posDuration_up seconds.
            _TweenRotScript.style = UITweener.Style.Loop;
            _TweenRotScript.duration = _rotDuration;
            _TweenRotScript.PlayForward();
        }

        if (_TweenPos1Script != null)
        {
            _TweenPos1Script.enabled = true;

            _TweenPos1Script.from = _PosFrom;
            _TweenPos1Script.to = _PosTo;

            _TweenPos1Script.style = UITweener.Style.Loop;
            _TweenPos1Script.duration = _posDuration_up;
            _TweenPos1Script.PlayForward();
        }
    }

    void Update()
    {
    }
}
