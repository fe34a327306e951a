/*
 * Drives one race car on each physics step. carCtr picks its behaviour from curCarState, which the
 * trigger and collision callbacks set. It then applies drift turning and automatic straightening,
 * boost and slow multipliers, and sideways moves, and finally moves the Rigidbody. A player car
 * polls touch or mouse input in Update and records timestamped EventPart entries into
 * traceRecordList, keyed by loopCount. A robot car instead replays such a queue through
 * executeTrack. Reaching Over runs OnGameEnd once, which saves a DieKeepData snapshot built from
 * the older revive point so a later car can resume through extendsBeforeData; reaching the finish
 * runs SetWin, which reports the win and saves the recorded trace. Start reads revive, isRobot and
 * orderId, so initMustInfo and extendsBeforeData need to run before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class CarController : MonoBehaviour
{
    /** 主摄像机 **/
    Camera mainCamera;
    /// <summary>
    /// Set only when initMustInfo gets a camera, so robot cars leave it null; the Fnish branch of
    /// carCtr checks mainCamera before using it.
    /// </summary>
    CameraFollow cameraFollow;
    /// <summary>
    /// Camera-side boost overlays; slot i belongs to boost type i+1. They stay null for robot cars,
    /// which is why openOrCloseQuickenEffect checks each slot before using it.
    /// </summary>
    GameObject[] cameraQuickenEffectArr = new GameObject[3];
    /** 车身刚体 **/
    Rigidbody carRigidbody;
    /// <summary>
    /// Visual model root; sideways-move leaning rotates only this transform, never the Rigidbody.
    /// </summary>
    Transform reveal; //控制模型上下左右旋转
    WheelCollider flWheelCollider, frWheelCollider, rlWheelCollider, rrWheelCollider;
    /// <summary>
    /// Filled by initProperty in the order front-left, front-right, rear-left, rear-right, so
    /// indexes 0 and 2 are the left wheels and 1 and 3 the right ones; isTouchRoad, SetWin and the
    /// side-push branches of carCtr rely on this order.
    /// </summary>
    Transform[] wheelModelArr = new Transform[4]; //轮模型
    /// <summary>
    /// Per-wheel result of the last isTouchRoad raycasts, indexed like wheelModelArr; true means a
    /// non-car object lies within 15 units below that wheel.
    /// </summary>
    bool[] wheelTouchArr = new bool[4];
    Transform getGoldCoinTrans;
    /// <summary>
    /// Car-side boost effects; slot i is shown for boost type i+1 (1 = boost area, 2 = perfect
    /// drift, 3 = full energy).
    /// </summary>
    GameObject[] quickenEffectArr = new GameObject[3];
    GameObject dieEffect, hollowEffect, smoke, leftMoveEffect, rightMoveEffect;

    /// <summary>
    /// Degrees turned so far in the current left or right drift. A nonzero value means a 90-degree
    /// turn is still open; both drop back to 0 only when carCtr snaps the car onto the new heading.
    /// </summary>
    float angleLeft = 0, angleRight = 0; //记录自动修正角度左拐与右拐
    /** 核心状态 **/
    public CarState curCarState;

    /// <summary>
    /// True while the drift input is held (player) or after a replayed HoldShift event (robot);
    /// carCtr turns the car only while this is set inside a drift area.
    /// </summary>
    bool isHoldShifting = false;

    /// <summary>
    /// Event type codes written to EventPart by recordTrack and compared with ep.t in executeTrack
    /// and OnGameEnd.
    /// </summary>
    const int LeftRightMove = 1;
    const int HoldShift = 2;
    const int ReleaseShift = 3;
    const int NearTarget = 4;
    const int SectionTag = 5;
    /** 完美飘移 **/
    int perfectShiftCount = 0;
    /// <summary>
    /// Incremented once per FixedUpdate that passes the state switch. It timestamps recorded
    /// events, and executeTrack compares it with ep.c to know when a replayed event is due.
    /// </summary>
    int loopCount = 0; //循环计数
    /** 日慢记录 **/
    int perfectCount, quickenCount, costTime, revive, energyCount = 0;
    /** 复活点逻辑 **/
    RevivePoint[] revivePointArr = new RevivePoint[]{new RevivePoint(), new RevivePoint()};
    /** 修正左右各除出界的判断 **/
    int awayGroundCount = 0;
    /** 自动校准参数.不能超出90度 **/
    float leftCorrect = 0, rightCorrect = 0;
    //是否处于漂移状态
    bool isShifting = false;
    /// <summary>
    /// Forward-speed multiplier; each drift step sets it to CarParam appendScale, and it goes back
    /// to 1 when the turn completes.
    /// </summary>
    float shiftSpeed = 1f;
    //记录当前车的Y角度值
    int curYAngle;
    //记录四个轮子是否接触地面
    bool flIsGrounded, frIsGrounded, rlIsGrounded, rrIsGrounded;
    //记录前进速度
    float forwardScaleGather;

    /// <summary>
    /// NONE switches guide prompts off; any other value, together with a GameYinDao battle, makes
    /// carCtr skip the whole step.
    /// </summary>
    GUIDE_TYPE guideType;
    /// <summary>
    /// One-shot flags so each guide prompt is shown at most once per car.
    /// </summary>
    bool isGuide1 = false, isGuide2 = false;

    /// <summary>
    /// Identifies this car to BattleManager, GameUIManager and RobotTraceSaveManager, and selects
    /// its physics layer through CarParam.
    /// </summary>
    int orderId;
    bool isRobot, isMatch;
    int curMapId, curCarId;
    /// <summary>
    /// Created by initMustInfo only when a camera is supplied, or handed over by extendsBeforeData;
    /// robot cars keep it null and never record into it.
    /// </summary>
    List<EventPart> traceRecordList = null; //轨迹数据记录
    /// <summary>
    /// Replay events consumed from the front, at most one per step; null or empty makes
    /// executeTrack return a zero move.
    /// </summary>
    Queue<EventPart> traceQueueExecute = null; //轨迹数据
    /// <summary>
    /// Set by OnGameEnd so the death handling runs once even though carCtr reaches the Over case on
    /// every later step.
    /// </summary>
    bool isDie = false;
    /// <summary>
    /// Cleared while the car is inside a left or right drift trigger, so recordRevivePoint never
    /// stores a point in the middle of a turn.
    /// </summary>
    bool isTakeRevivePoint = true;
    /// <summary>
    /// Starts true; changeIsJustReleaseShift acts only when the value flips, so each press and
    /// release is recorded and sounded once.
    /// </summary>
    bool isJustReleaseShift = true;
    int slitherLength = Screen.width / 5; //判断为滑动的阀值
    /// <summary>
    /// Starts true so the setCarPhysics(false) call in initCarRigidBody counts as a change and
    /// really applies the locked constraints.
    /// </summary>
    bool isOpenCarPhysics = true;
    /// <summary>
    /// Created lazily by checkClickMove; each tap adds four one-unit steps, and horMoveControl
    /// takes one per physics step.
    /// </summary>
    Queue<Vector3> clickMoveQueue = null; //记录点击位移操作

    /// <summary>
    /// calcBuffAddition reads this without a null check, so initMustInfo has to supply a dictionary
    /// before the first physics step.
    /// </summary>
    Dictionary<BUFF_TYPE, BuffBar> buffDict = null;

    /// <summary>
    /// Pending part to destroy, stored as "index=distance"; an empty string means nothing is
    /// pending.
    /// </summary>
    string prepareDesPart = "";
    /// <summary>
    /// While true, losing ground contact in isTouchRoad does not end the race; it is cleared on
    /// every normally grounded step and set again when the road under the wheels belongs to
    /// SlopeRoadGroup.
    /// </summary>
    bool isInSlopRoad = false;
    /// <summary>
    /// True while ShowGetMoneyEffect is running, so a new coin can stop it and restart the full
    /// one-second display.
    /// </summary>
    bool isShowMoneyEffect = false;

    /// <summary>
    /// Remaining finish turn in degrees: SetWin sets 180 and the Fnish branch subtracts 4 per step.
    /// The values 176 down to 4 turn the car for 44 steps, and the step that reaches 0 switches the
    /// effects off.
    /// </summary>
    int finishRotate = 0;
    bool isFinishLeft = false;
    /// <summary>
    /// Last road collider found under a RoadGroup; SetWin reads its position to decide which way to
    /// turn after the finish.
    /// </summary>
    Transform finishOutHit;

    /// <summary>
    /// Times compared with ClientTools.GetCurMilliTime(); 0 means the boost, slow or hollow state
    /// is not active.
    /// </summary>
    long endQuickenTime = 0;
    long endSlowTime = 0;
    long hollowEndTime = 0;

    /// <summary>
    /// Shared by boosts (1 to 3) and slows (1 or 2), because opening a slow overwrites it; carCtr
    /// reads it to pick either the boost scale or the slow scale.
    /// </summary>
    int quickenType = 0;

    /// <summary>
    /// Sum of forwardScaleGather over grounded steps, rounded to one decimal after each addition;
    /// it drives ranking, guides, revive points and the 30-unit recording threshold.
    /// </summary>
    float passDistance = 0;
    /// <summary>
    /// Net yaw that sideways moves have applied to reveal; on steps without a move carCtr eases it
    /// back toward zero by at most one degree.
    /// </summary>
    float moveCorrectAngle = 0;

    /// <summary>
    /// isBeginCheckShiftState is the edge latch for perfectShiftDeal: true from the drift release
    /// until the turn completes.
    /// </summary>
    bool isBeginCheckShiftState = false, isBreakHoldShift = false;

    /// <summary>
    /// lastPointX holds the pointer x from the previous swipe frame; 0 means there is no reference
    /// yet, and the next frame uses itself as the reference.
    /// </summary>
    float beginPointX = 0, lastPointX = 0;

    private void Awake()
    {
        // createChild must run first because it finds the Reveal child that initProperty searches
        // for wheel models.
        this.createChild();
        this.initProperty();
    }
    // Use this for initialization
    void Start()
    {
        // initCarRigidBody left the body kinematic during setup; physics starts here.
        this.carRigidbody.isKinematic = false;
        // revive is above zero only after extendsBeforeData has restored a previous life, so a
        // resumed car starts with temporary invulnerability.
        if (this.revive > 0)
            this.setCarHollowState(true);
        // Robot cars ignore the obstacle layer for the whole run; setCarHollowState therefore
        // leaves their layer collision untouched.
        if (isRobot)
            Physics.IgnoreLayerCollision(CarParam.get().getCarLayerByOrderId(orderId), CarParam.HinderLayer);
    }

    private void FixedUpdate()
    {
        // All motion, state handling and replay happen at the fixed physics rate; input is polled
        // in Update.
        this.carCtr();
    }

    private void Update()
    {
        // Only the player car reads input, and it stops once the race is over or finished.
        if (!this.isRobot && this.curCarState != CarState.Over && this.curCarState != CarState.Fnish)
        {
            this.shiftingControl(); //漂移状态控制
            // With false, this only clears the swipe reference on release and its return value is
            // not used; the actual swipe move is read in FixedUpdate through horMoveControl.
            this.followHorMove(false);
            this.checkClickMove();
        }
    }

    void recordTrack(int trackType, Vector3 rightV3)
    {
        if (!this.isRobot)
        {
            // Nothing is recorded before 30 units of travel; carCtr then writes a NearTarget with
            // the current position as the first event.
            if (passDistance < 30f)
                return;
            // The event is stamped with loopCount, which executeTrack later compares with ep.c,
            // and with the type code read back as ep.t.
            EventPart ep = new EventPart(this.loopCount, trackType);
            // Moves store the delta (NearTarget stores a position) at full precision in invariant
            // culture, so the replay parses the same numbers on any device locale.
            if (trackType == LeftRightMove || trackType == NearTarget)
            {
                ep.x = rightV3.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
                ep.z = rightV3.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (trackType == HoldShift || trackType == ReleaseShift)
            {
                // Drift events store the car position rounded to two decimals, so the replay can
                // place the robot exactly where the drift began or ended.
                Vector3 curPos = this.transform.position;
                ep.x = curPos.x.ToString("#0.00", System.Globalization.CultureInfo.InvariantCulture);
                ep.z = curPos.z.ToString("#0.00", System.Globalization.CultureInfo.InvariantCulture);
            }
            this.traceRecordList.Add(ep);
        }
    }
    /**执行机器人动作*/
    Vector3 executeTrack()
    {
        // Returns this step's sideways move for a robot. Only the front event is examined, so at
        // most one event is handled per step.
        Vector3 horMove = Vector3.zero;
        if (this.isRobot && this.traceQueueExecute != null && this.traceQueueExecute.Count > 0)
        {
            bool isRemove = false;
            EventPart ep = this.traceQueueExecute.Peek();
            // NearTarget steers along the axis that the car's right vector follows, spreading the
            // remaining gap evenly over the steps left until ep.c. For example, target x 12,
            // position 10, loopCount 40 and ep.c 44 give dis 2 and subDis 0.5 toward +x; from ep.c
            // onward the whole gap is closed in one step and the event is removed.
            if (ep.t == NearTarget)
            { //靠近终点
                Vector3 rightDir = this.transform.right.normalized;
                float curVal = 0.0f;
                float targetVal = 0.0f;
                // Headings are kept on multiples of 90 degrees, so after rounding the right vector
                // lies along either x or z.
                bool isX = Mathf.Round(rightDir.x) != 0;
                if (isX)
                {
                    targetVal = Convert.ToSingle(ep.x, System.Globalization.CultureInfo.InvariantCulture);
                    curVal = this.transform.position.x;
                }
                else
                {
                    targetVal = Convert.ToSingle(ep.z, System.Globalization.CultureInfo.InvariantCulture);
                    curVal = this.transform.position.z;
                }

                isRemove = this.loopCount >= ep.c;

                float dis = Mathf.Abs(targetVal - curVal);
                float subDis = (!isRemove) ? (dis / ((float)ep.c - (float)this.loopCount)) : dis;

                if (targetVal > curVal)
                {
                    if (!isX)
                        horMove.z = subDis;
                    else
                        horMove.x = subDis;
                }
                else
                {
                    if (!isX)
                        horMove.z = -subDis;
                    else
                        horMove.x = -subDis;
                }
            }
            else if (this.loopCount >= ep.c)
            {
                isRemove = true;
                if (ep.t == LeftRightMove)
                {
                    horMove.x = Convert.ToSingle(ep.x, System.Globalization.CultureInfo.InvariantCulture);
                    horMove.z = Convert.ToSingle(ep.z, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (ep.t == HoldShift)
                {
                    // The robot is snapped to the recorded position, keeping its current height,
                    // so the drift starts from the same spot as in the recorded run.
                    Vector3 newPos = new Vector3(Convert.ToSingle(ep.x, System.Globalization.CultureInfo.InvariantCulture), this.transform.position.y, Convert.ToSingle(ep.z, System.Globalization.CultureInfo.InvariantCulture));
                    this.carRigidbody.MovePosition(newPos);
                    this.setHoldShifting(true);
                }
                else if (ep.t == ReleaseShift)
                {
                    Vector3 newPos = new Vector3(Convert.ToSingle(ep.x, System.Globalization.CultureInfo.InvariantCulture), this.transform.position.y, Convert.ToSingle(ep.z, System.Globalization.CultureInfo.InvariantCulture));
                    this.carRigidbody.MovePosition(newPos);
                    this.setIsShifting(false);
                    this.setHoldShifting(false);
                }
                else if (ep.t == SectionTag)
                {                                                 
                    // The SectionTag stays queued; OnGameEnd later drains the queue through it.
                    // Setting loopCount far below zero keeps any later event from becoming due
                    // before the state change ends the robot's life.
                    isRemove = false;
                    this.loopCount = -9999;
                    this.changeCarState(CarState.Over);
                }
            }

            if (isRemove)
                this.traceQueueExecute.Dequeue();
        }
        return horMove;
    }

    /**切换状态*/
    void changeCarState(CarState state)
    {
        // Over is terminal: this method never moves the car out of it.
        if (this.curCarState == CarState.Over)
            return;
        if (this.curCarState != state)
            this.curCarState = state;
        // Entering a drift area while the input is already held marks the hold as broken, and the
        // first guide may show its drift prompt.
        if (state == CarState.LeftShiting || state == CarState.RightShiting)
        { //进入漂移区域
            if (this.isHoldShifting)
                this.setIsBreakHoldShift(true);
            this.checkNoobGuide(true);
        }
    }

    void showGetGoldEffect()
    {
        // A coin picked up during the display stops the running coroutine and hides the effect, so
        // the new pickup gets a full second. Because the coroutine is started by name, it can be
        // stopped by the same name.
        if (this.isShowMoneyEffect)
        {
            this.isShowMoneyEffect = false;
            this.StopCoroutine("ShowGetMoneyEffect");
            UITools.setActive(this.getGoldCoinTrans, false);
        }
        this.StartCoroutine("ShowGetMoneyEffect");
    }
    IEnumerator ShowGetMoneyEffect()
    {
        UITools.setActive(this.getGoldCoinTrans, true);
        this.isShowMoneyEffect = true;
        yield return new WaitForSeconds(1f);
        this.isShowMoneyEffect = false;
        UITools.setActive(this.getGoldCoinTrans, false);
    }
    void setHoldShifting(bool keyState)
    {
        if (this.isHoldShifting != keyState)
            this.isHoldShifting = keyState;
    }
    public void setIsShifting(bool keyState)
    {
        if (this.isShifting != keyState)
        {
            this.isShifting = keyState;
        }
    }

    /// <summary>
    /// Waits 0.1 s after the finish trigger and switches to Fnish; from then on carCtr runs only
    /// the finish turn.
    /// </summary>
    IEnumerator SetWin()
    {
        yield return new WaitForSeconds(0.1f);
        this.changeCarState(CarState.Fnish);
        Transform outHit = this.finishOutHit;
        Vector3 carRight = this.transform.right.normalized;
        Vector3 finishPos = outHit.position;
        Transform[] childs = outHit.GetComponentsInChildren<Transform>();
        // This 180-degree budget is spent 4 degrees per step by the Fnish branch of carCtr.
        this.finishRotate = 180;
        // Comparing the front-left and front-right wheel positions shows which way the car's right
        // points along the axis, and comparing the car with the finish road centre then picks the
        // turn side. For example, with right along +x, FL.x < FR.x and car x 5 against road x 3,
        // isFinishLeft is true and the car turns by -4 each step.
        if (Mathf.Round(carRight.x) != 0)
        {
            if (this.wheelModelArr[0].position.x < this.wheelModelArr[1].position.x)
                this.isFinishLeft = this.transform.position.x > finishPos.x;
            else
                this.isFinishLeft = !(this.transform.position.x > finishPos.x);
        }
        else if (Mathf.Round(carRight.z) != 0)
        {
            if (this.wheelModelArr[0].position.z < this.wheelModelArr[1].position.z)
                this.isFinishLeft = this.transform.position.z > finishPos.z;
            else
                this.isFinishLeft = !(this.transform.position.z > finishPos.z);
        }
        //单机胜利
        if (BattleManager.GetInstance().OnGameTryWin(1))
        {
            float moneyAddition = calcBuffAddition(BUFF_TYPE.BUF_TYPE_11);
            float expAddition = this.isMatch ? this.calcBuffAddition(BUFF_TYPE.BUF_TYPE_12) : 0f;
            GamePlay.GetInstance().OnResultByGameWin(this.orderId, moneyAddition, expAddition);
        }
        // Only a player car that recorded events saves its trace, one second later through
        // SendRobotData.
        if (!this.isRobot && this.traceRecordList.Count > 0)
            base.StartCoroutine(SendRobotData());
        this.closeAllQuickenEffect();
    }
    IEnumerator SendRobotData()
    {
        yield return new WaitForSeconds(1f);
        // Buffs, map, car, revive count, cost time and the recorded event list are bundled with a
        // local timestamp and saved per map through PlayerPrefsManager.
        String[] buffStrArr = MatchBuffManager.getInstance().convertBuffStrArr(this.buffDict);
        RobotTraceData rtd = new RobotTraceData(5
            , this.curMapId, this.curCarId, this.revive, this.costTime, this.traceRecordList, buffStrArr, ClientTools.GetLocalTimeStamp());
        PlayerPrefsManager.GetInstance().SaveNewlyCarTrackByMap(rtd);
    }
    /**
     * 碰撞障碍物的位置处理
     **/
    void OnCollisionEnter(Collision other)
    {
        // Collisions that are ignored by layer (robots, and hollow player cars against
        // HinderLayer) never reach this callback.
        if (other.transform.tag == StringDefine.Obstacles)
        {
            this.changeCarState(CarState.Over);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        string tag = other.transform.tag;
        switch (tag)
        {
            case StringDefine.LeftArea:
                // Revive-point recording pauses inside drift areas and resumes in OnTriggerExit.
                this.setIsTakeRevivePoint(false);
                this.changeCarState(CarState.LeftShiting);
                break;
            case StringDefine.RightArea:
                this.setIsTakeRevivePoint(false);
                this.changeCarState(CarState.RightShiting);
                break;
            case StringDefine.QuickenArea:
                // Zeroing the boost timer lets the Quicken branch of carCtr, which starts a boost
                // only when the timer is 0, restart it even if a boost is running.
                this.endQuickenTime = 0;
                this.changeCarState(CarState.Quicken);
                break;
            case StringDefine.SlowArea:
                // In the slow areas the boost timer is cleared as well; the Slow branches then
                // call openOrCloseSlow, which also switches the boost effects off.
                this.endQuickenTime = 0;
                this.changeCarState(CarState.Slow);
                break;
            case StringDefine.SlowArea2:
                this.endQuickenTime = 0;
                this.changeCarState(CarState.Slow2);
                break;
            case StringDefine.Finish:
                // Skips starting another win sequence once the car is already in the finish state.
                if (this.curCarState != CarState.Fnish)
                    base.StartCoroutine(SetWin());
                break;
            case StringDefine.Strike:
                // The trigger object's name selects which obstacles DynamicCreateSceneManager
                // activates.
                DynamicCreateSceneManager.GetInstance().activateHinderArr(other.transform.gameObject.name);
                break;
            case StringDefine.Gold:
                //加上已经领取的吃金币技能奖励
                BattleManager.GetInstance().OnAddGameGoldCoinCount(this.orderId, 1, true);
                this.showGetGoldEffect();
                this.gainEnergy(false);
                // Outside match mode the coin is hidden at once; in every mode it is passed to
                // AddObjToEatMoneyTrans.
                if (!this.isMatch)
                    UITools.setActive(other.transform, false);
                GamePlay.GetInstance().AddObjToEatMoneyTrans(other.gameObject);
                if (!this.isRobot)
                {
                    MusicManager.GetInstance().PlaySoundEffect(CarParam.EAT_GOLD);
                    if (BattleManager.GetInstance().GamePatternType == CommonEnum.GamePatternType.ChuangGuan)//闯关模式检测动画
                    {
                        GameUIManager.GetInstance().ShowUITemplate();
                    }
                }
                break;
        }
    }

    void OnTriggerExit(Collider other)
    {
        string tag = other.transform.tag;
        // Leaving a drift area clears the drift input but keeps angleLeft and angleRight, so
        // carCtr still completes or corrects a turn that has begun.
        if (tag == StringDefine.LeftArea || tag == StringDefine.RightArea)
        {
            this.setIsTakeRevivePoint(true);
            this.leaveShiftingArea();
        }
        else if (tag == StringDefine.QuickenArea)
        {
            this.changeCarState(CarState.NotInArea);
        }
        else if (tag == StringDefine.SlowArea || tag == StringDefine.SlowArea2)
        {
            this.changeCarState(CarState.NotInArea);
        }
    }
    /** 离开漂移区域 **/
    void leaveShiftingArea()
    {
        this.changeCarState(CarState.NotInArea);
        this.setHoldShifting(false);
        this.setIsShifting(false);
    }

    void OnGameEnd()
    {
        // carCtr calls this on every step in the Over state; the isDie latch limits the work to
        // the first call.
        if (this.isDie)
            return;
        this.isDie = true; //正在死亡状态
        this.dieEffect.SetActive(true);
        // The car is thrown upward and backward in proportion to its last forward speed; for
        // example, forwardScaleGather 0.3 gives (up - forward) * 1.5, a speed of about 2.1.
        this.carRigidbody.velocity = (transform.up + -transform.forward) * 0.5f * 10f * this.forwardScaleGather;
        this.closeAllQuickenEffect(); //关闭所有加速器
        // After 3.8 s the body is made kinematic and stops moving.
        this.StartCoroutine(closeKinematic());
        //保存复活数据
        RevivePoint rp = this.getRevivePoint();
        DieKeepData dieKeepData = new DieKeepData(this.revive, this.energyCount, this.costTime, rp.distance
                                              , this.perfectCount, this.quickenCount, this.prepareDesPart, this.revivePointArr);
        dieKeepData.p = rp.p;
        dieKeepData.r = new Vector3(0f, rp.r, 0f);
        dieKeepData.loopCount = rp.loopCount;
        RobotTraceSaveManager.getInstance().putDieBeforeData(this.orderId, dieKeepData);
        // After death the car passes through obstacles.
        Physics.IgnoreLayerCollision(CarParam.HinderLayer, CarParam.get().getCarLayerByOrderId(orderId));
        // For a player car that has been revived, the recorded trace holds each life's events
        // followed by a SectionTag. A robot therefore drops everything up to and including the
        // next tag, and its next life replays the rest.
        if (this.isRobot)
        {
            //删除所有过去的操作
            while (this.traceQueueExecute != null && this.traceQueueExecute.Count > 0)
            {
                EventPart ep = this.traceQueueExecute.Peek();
                this.traceQueueExecute.Dequeue();
                if (ep.t == SectionTag)
                {
                    break;
                }
            }
            dieKeepData.exeQueue = this.traceQueueExecute;
            SendEventManager.GetInstance().robotAgain(this.orderId);
        }
        else
        {
            MusicManager.GetInstance().PlaySoundEffect(CarParam.EXPLOSION);
            // The player's list goes on to the next life, which keeps appending to it after
            // extendsBeforeData.
            dieKeepData.recordList = this.traceRecordList;
            //发失败消息
            GamePlay.GetInstance().OnResultByGameLose();
            this.stopEffectAndBGM();
        }
    }

    public void stopEffectAndBGM()
    {
        // Robot cars never start these sounds, so only the player car stops them.
        if (!this.isRobot) //关闭漂移声音
        {
            MusicManager.GetInstance().StopMutexSoundEffect(CarParam.DRIFT_SOUND);
            MusicManager.GetInstance().StopMutexSoundEffect(CarParam.SPEED_UP);
            MusicManager.GetInstance().StopMutexSoundEffect(CarParam.ENGINE_SOUND);
        }
    }
    /** 打开或关闭加速效果 **/
    void openOrCloseQuickenEffect(bool isOpen, int type)
    {
        // Boost type 1 to 3 maps to slot 0 to 2; for example, type 2 toggles quickenEffectArr[1]
        // and the second camera overlay.
        int arrIndex = type - 1;
        if (this.quickenEffectArr.Length > arrIndex && this.cameraQuickenEffectArr.Length > arrIndex)
        {
            this.quickenEffectArr[arrIndex].SetActive(isOpen);
            if (this.cameraQuickenEffectArr[arrIndex] != null)
                this.cameraQuickenEffectArr[arrIndex].SetActive(isOpen);
        }
    }

    IEnumerator closeKinematic()
    {
        // Until then, physics keeps moving the car after its death push.
        yield return new WaitForSeconds(3.8f); //在此之前修改无效
        this.carRigidbody.isKinematic = true;

    }


    /**车轮旋转**/
    void SteerWheel()
    {
        // Wheel spin per step grows with speed; for example, forwardScaleGather 0.2 turns each
        // wheel model 3 degrees about its x axis.
        float wheelAngle = this.forwardScaleGather * 15f;
        Vector3 v3 = new Vector3(wheelAngle, 0f, 0f);
        for (int i = 0; i < this.wheelModelArr.Length; i++)
        {
            this.wheelModelArr[i].Rotate(v3); //每一帧车轮滚动的角度
        }
    }
    /**
     * 车身旋转
     **/
    void carTurn(float y, bool isAuto)
    {
        // The turn is relative to the current rotation; negative y turns left, as the LeftShiting
        // branch shows.
        Quaternion rot = Quaternion.Euler(new Vector3(0, y, 0));
        this.carRigidbody.MoveRotation(this.transform.rotation * rot);
        if (!this.smoke.activeInHierarchy && !isAuto)
            this.smoke.SetActive(true); //開啓噴霧效果
        // Only manual player turns show the drift tip, using the angle accumulated on that side.
        if (!this.isRobot && !isAuto) //手动
        {
            if (y < 0)
                GameUIManager.GetInstance().TryShowUICarDriftTip(this.angleLeft);
            else
                GameUIManager.GetInstance().TryShowUICarDriftTip(this.angleRight);
        }
    }
    void changeIsJustReleaseShift(bool isJustReleaseShift)
    {
        // false marks a drift press (records HoldShift, starts the drift sound) and true a release
        // (records ReleaseShift, ends the drift event, stops the sound); the zero vector is passed
        // because drift events store the car position.
        if (this.isJustReleaseShift != isJustReleaseShift)
        {
            this.isJustReleaseShift = isJustReleaseShift;
            if (!this.isRobot)
            {
                this.recordTrack(!isJustReleaseShift ? CarController.HoldShift : CarController.ReleaseShift, Vector3.zero);
                if (!isJustReleaseShift)
                {
                    MusicManager.GetInstance().PlayMutexSoundEffect(CarParam.DRIFT_SOUND, CarParam.DRIFT_SOUND);
                }
                else
                {
                    SendEventManager.GetInstance().OnTryEndDrift();
                    MusicManager.GetInstance().StopMutexSoundEffect(CarParam.DRIFT_SOUND);
                }
            }
        }
    }

    /** 将位移兑换成角度 **/
    float moveConvertTurn(Vector3 moveV3)
    {
        bool isX;
        float rightComponent = 0.0f;
        float tilt = 0.0f;
        // Same axis choice as the other movement methods: the right vector is rounded to decide
        // whether x or z carries sideways motion.
        if (Mathf.Round(this.transform.right.normalized.x) != 0)
        {
            rightComponent = this.transform.right.normalized.x;
            isX = true;
        }
        else
        {
            rightComponent = this.transform.right.normalized.z;
            isX = false;
        }

        // Only the sign of signedMove is used; the 1.5 factor does not change the result. The
        // returned tilt equals the move size, with its sign flipped when the car's right points
        // along the negative axis.
        float signedMove = isX ? (moveV3.x * 1.5f) : (moveV3.z * 1.5f);
        float absMove = isX ? (Mathf.Abs(moveV3.x)) : (Mathf.Abs(moveV3.z));
        // For example, with right along -x (rightComponent -1) and move x 0.5, signedMove is
        // positive and the tilt is -0.5.
        if (rightComponent > 0)
        {
            tilt = signedMove > 0 ? absMove : -absMove;
        }
        else
        {
            tilt = signedMove > 0 ? -absMove : absMove;
        }
        return tilt;
    }

    /** 判断是否接触地面 **/
    bool isTouchRoad()
    {
        // In the Over state the method reports no contact and leaves wheelTouchArr as it was.
        if (this.curCarState == CarState.Over)
            return false;
        bool isAnyTouch = false;
        RaycastHit hit;
        int length = this.wheelModelArr.Length;
        for (int i = 0; i < length; i++)
        {
            // Each ray starts one unit above a wheel model and reaches 15 units down. A hit whose
            // object name contains "Car" does not count as road, and no hit leaves hit.transform
            // null. One wheel over road is enough for a true result.
            Physics.Raycast(this.wheelModelArr[i].position + Vector3.up, -Vector3.up, out hit, 15f);
            wheelTouchArr[i] = hit.transform != null && !hit.transform.name.Contains("Car");
            if (!isAnyTouch && wheelTouchArr[i])
                isAnyTouch = true;
        }
        return isAnyTouch;
    }

    void carCtr()
    {
        // In a guide battle with a guide set, the whole step is skipped and the car does not move.
        if (this.guideType != GUIDE_TYPE.NONE && BattleManager.GetInstance().BattleType == CommonEnum.BattleType.GameYinDao) //新手引导
            return;
        CarState carState = this.curCarState;
        switch (carState)
        {
            case CarState.Over:
                if (!this.isDie)
                {
                    this.OnGameEnd();
                    if (!this.isRobot)
                        this.recordTrack(SectionTag, Vector3.zero);
                }
                return;
            case CarState.Fnish:
                // Each finishing step moves the car 0.18 forward and turns it 4 degrees; returning
                // early skips the forward move, ranking and loopCount for the rest of the race.
                if ((this.finishRotate -= 4) > 0)
                {
                    this.carRigidbody.MovePosition(this.carRigidbody.position + this.transform.forward * 0.18f); //移动
                    if (this.isFinishLeft)
                        this.carTurn(-4f, true);
                    else
                        this.carTurn(4f, true);
                    if (this.mainCamera != null)
                        this.cameraFollow.nearHeightAndDis(this.isFinishLeft);
                }
                else
                {
                    this.leftMoveEffect.SetActive(false);
                    this.rightMoveEffect.SetActive(false);
                    this.smoke.SetActive(false);
                    if (!this.isRobot)//关闭引擎
                        MusicManager.GetInstance().StopMutexSoundEffect(CarParam.ENGINE_SOUND);
                }
                return;
            case CarState.LeftShiting:
                {
                    // Each held step adds shiftingAngle to angleLeft and turns the car left by the
                    // same amount. Any amount past 90 is kept in leftCorrect so it can be turned
                    // back later; for example, a step ending at 92 leaves leftCorrect at 2.
                    if (this.isHoldShifting)
                    {
                        this.changeIsJustReleaseShift(false);
                        this.setIsShifting(true); //进入向左漂移状态
                        this.angleLeft += CarParam.get().shiftingAngle; //记录左拐角度
                        this.checkGuide(2, this.angleLeft);
                        if (this.angleLeft > 90)
                        {
                            this.leftCorrect = this.angleLeft - 90;
                        }
                        this.carTurn(-CarParam.get().shiftingAngle, false);
                        this.carRigidbody.velocity = this.carRigidbody.transform.right * CarParam.get().shiftingInertia; //给一个向左的力	
                        // The drift speed multiplier stays in force until the turn completes.
                        this.shiftSpeed = CarParam.get().appendScale;
                    }
                }
                break;
            case CarState.RightShiting:
                {
                    // Mirror of the left drift, with the turn sign and the push direction
                    // reversed.
                    if (this.isHoldShifting)
                    {
                        this.changeIsJustReleaseShift(false);
                        this.setIsShifting(true); //进入向右漂移状态
                        this.angleRight += CarParam.get().shiftingAngle; //记录右拐角度
                        this.checkGuide(2, this.angleRight);
                        if (this.angleRight > 90)
                        {
                            this.rightCorrect = this.angleRight - 90;
                        }
                        this.carTurn(CarParam.get().shiftingAngle, false);
                        this.carRigidbody.velocity = -this.carRigidbody.transform.right * CarParam.get().shiftingInertia;
                        this.shiftSpeed = CarParam.get().appendScale;
                    }
                }
                break;
            case CarState.Quicken:
                {
                    // A boost starts only when the timer is 0, so staying inside the area does not
                    // restart it every step; buff 6 lengthens it.
                    if (this.endQuickenTime == 0)
                    {
                        int quickenTime = (int)this.calcBuffAddition(BUFF_TYPE.BUF_TYPE_6);
                        this.openOrCloseQuicken(true, 1, CarParam.get().quickenTime + quickenTime);
                    }
                }
                break;
            case CarState.Slow:
                {
                    // Same once-per-entry rule for slows; quickenType 1 or 2 later picks slowScale
                    // or slow2Scale.
                    if (this.endSlowTime == 0)
                        this.openOrCloseSlow(true, 1, CarParam.get().slowTime);
                }
                break;
            case CarState.Slow2:
                {
                    if (this.endSlowTime == 0)
                        this.openOrCloseSlow(true, 2, CarParam.get().slow2Time);
                }
                break;
        }
        // With no wheel over road and no slope flag, the car has left the track and the race ends.
        if (!this.isTouchRoad() && !this.isInSlopRoad)
            this.changeCarState(CarState.Over);
        // Robot cars take their sideways move from the replay queue, player cars from input.
        Vector3 horMove =  this.isRobot? this.executeTrack() : this.horMoveControl();
        if(horMove != Vector3.zero)
        {
            float turnAngle = this.moveConvertTurn(horMove);
            this.moveCorrectAngle += turnAngle;
            this.revealTurn(turnAngle);
        }
        else if(this.moveCorrectAngle != 0f)
        {
            float turnAngle = this.moveCorrectAngle > 0f? (((this.moveCorrectAngle - 1f) > 0) ? -1f : -this.moveCorrectAngle)
                :((this.moveCorrectAngle + 1f) < 0) ? 1f : this.moveCorrectAngle * -1; 
            this.moveCorrectAngle += turnAngle;
            this.revealTurn(turnAngle);
        }
        // The WheelHit results are used further down to find which road the car stands on.
        this.flIsGrounded = flWheelCollider.GetGroundHit(out WheelHit flhit);
        this.frIsGrounded = frWheelCollider.GetGroundHit(out WheelHit frhit);
        this.rlIsGrounded = rlWheelCollider.GetGroundHit(out WheelHit rlhit);
        this.rrIsGrounded = rrWheelCollider.GetGroundHit(out WheelHit rrhit);

        // Release handling needs a diagonal wheel pair on the ground;
        // changeIsJustReleaseShift(true) fires only on the first such step.
        if (!this.isShifting)
        {
            if ((this.flIsGrounded && this.rrIsGrounded) || (this.frIsGrounded && this.rlIsGrounded))
            { //等轮子离开地面时，处理
                this.changeIsJustReleaseShift(true);
                if (this.angleLeft > 0)
                {
                    // perfectShiftDeal acts only on its first true call, so the angle judged is
                    // the one at the moment of release.
                    this.perfectShiftDeal(true, this.angleLeft);
                    if (this.angleLeft >= 90) //左拐角度已达到90
                    {
                        // Any overshoot is turned back in steps of at most correctAngle; for
                        // example, leftCorrect 5 with correctAngle 2 turns back 2, 2, then 1.
                        if (this.leftCorrect > 0)
                        {
                            float turnAngle = this.leftCorrect >= CarParam.get().correctAngle ? CarParam.get().correctAngle : this.leftCorrect;
                            this.leftCorrect -= turnAngle;
                            this.carTurn(turnAngle, true); //自动修正方向
                        }
                        else
                        {
                            // Once the overshoot is gone, the heading is snapped to exactly 90
                            // degrees left of the previous one, keeping curYAngle on a 90-degree
                            // grid; perfectShiftDeal(false) can then grant the perfect-drift
                            // boost.
                            this.angleLeft = 0;
                            this.leftCorrect = 0;
                            this.curYAngle = this.curYAngle - 90;
                            this.shiftSpeed = 1;
                            this.resetLastPointX();
                            this.smoke.SetActive(false);
                            this.perfectShiftDeal(false);
                            this.changeCarState(CarState.NotInArea);
                            this.carRigidbody.MoveRotation(Quaternion.Euler(new Vector3(0, this.curYAngle, 0)));
                        }
                    }
                    else if (this.angleLeft >= 60 && this.angleLeft < 90) //向左车速干预
                    {
                        float turnAngle = (this.angleLeft + CarParam.get().correctAngle) > 90 ? (90 - this.angleLeft) : CarParam.get().correctAngle;
                        this.angleLeft += turnAngle;
                        this.carTurn(-turnAngle, true); //自动修正方向
                        this.carRigidbody.velocity = this.carRigidbody.transform.right * CarParam.get().shiftingInertia; //速度干预
                    }
                }
                else if (this.angleRight > 0)
                {
                    // Mirror of the left branch, with the turn signs swapped and curYAngle
                    // advanced by 90.
                    this.perfectShiftDeal(true, this.angleRight);
                    if (this.angleRight >= 90) //右拐角度已达到90
                    {
                        if (this.rightCorrect > 0)
                        {
                            float turnAngle = this.rightCorrect >= CarParam.get().correctAngle ? CarParam.get().correctAngle : this.rightCorrect;
                            this.rightCorrect -= turnAngle;
                            this.carTurn(-turnAngle, true); //自动修正方向
                        }
                        else
                        {
                            this.angleRight = 0;
                            this.rightCorrect = 0;
                            this.curYAngle = this.curYAngle + 90;
                            this.shiftSpeed = 1;
                            this.resetLastPointX();
                            this.smoke.SetActive(false);
                            this.perfectShiftDeal(false);
                            this.changeCarState(CarState.NotInArea);
                            this.carRigidbody.MoveRotation(Quaternion.Euler(new Vector3(0, this.curYAngle, 0)));
                        }
                    }
                    else if (this.angleRight >= 60 && this.angleRight < 90) //向右车速干预
                    {
                        float turnAngle = (this.angleRight + CarParam.get().correctAngle) > 90 ? (90 - this.angleRight) : CarParam.get().correctAngle;
                        this.angleRight += turnAngle;
                        this.carTurn(turnAngle, true); //自动修正方向
                        this.carRigidbody.velocity = -this.carRigidbody.transform.right * CarParam.get().shiftingInertia; //速度干预
                    }
                }
            }
        }
        // A running boost adds its type's buff to its base scale and ends itself once the timer
        // passes; a slow is checked only when no boost is running.
        float quickenScale = 1f;
        if (this.endQuickenTime > 0)
        { //加速器加速中
            if (ClientTools.GetCurMilliTime() < this.endQuickenTime)
            {
                quickenScale = this.quickenType == 1 ? CarParam.get().quickenScale : this.quickenType == 2 ? CarParam.get().quicken2Scale : CarParam.get().quicken3Scale;
                BUFF_TYPE addBuffType = this.quickenType == 1? BUFF_TYPE.BUF_TYPE_5 : this.quickenType == 2 ? BUFF_TYPE.BUF_TYPE_3 : BUFF_TYPE.BUF_TYPE_7;
                quickenScale += this.calcBuffAddition(addBuffType);
            }
            else
                this.openOrCloseQuicken(false, this.quickenType);
        }
        else if (this.endSlowTime > 0)
        {
            if (ClientTools.GetCurMilliTime() < this.endSlowTime)
                quickenScale = this.quickenType == 1 ? CarParam.get().slowScale : CarParam.get().slow2Scale;
            else
                this.openOrCloseSlow(false);
        }
        // Ends invulnerability once its time has passed.
        if (this.hollowEndTime > 0 && ClientTools.GetCurMilliTime() >= this.hollowEndTime)
            this.setCarHollowState(false);
        // The y component is zeroed so the car moves only horizontally; the vector is not
        // renormalized afterwards.
        Vector3 gatherNormalized = this.transform.forward.normalized;
        gatherNormalized.y = 0;
        // Step distance is (forwardScale + buff 1) * quickenScale * shiftSpeed; for example, (0.3
        // + 0.05) * 1.5 * 1 moves 0.525 per step.
        this.forwardScaleGather = (CarParam.get().forwardScale + calcBuffAddition(BUFF_TYPE.BUF_TYPE_1)) * quickenScale * this.shiftSpeed;
        Vector3 forwardV3 = gatherNormalized * this.forwardScaleGather;
        // The airborne step count is used below: after more than 10 such steps the heading is
        // re-snapped once the car lands outside a drift.
        if (!this.flIsGrounded && !this.frIsGrounded && !this.rlIsGrounded && !this.rrIsGrounded)
        { //四个轮子都接触不到地面
            this.awayGroundCount++;
        }
        else if(!this.wheelTouchArr[0] && !this.wheelTouchArr[2]) 
        {
            this.setCarPhysics(true);
            //左派侧拿
            this.carRigidbody.velocity = -this.carRigidbody.transform.right * 8f;
        }
        else if(!this.wheelTouchArr[1] && !this.wheelTouchArr[3])
        {
            this.setCarPhysics(true);
            //右派侧拿
            this.carRigidbody.velocity = this.carRigidbody.transform.right * 8f;
        }
        else
        {
            // On normal ground, rotation is locked again and yaw and roll spin are cleared,
            // keeping only pitch.
            this.setCarPhysics(false);
            this.carRigidbody.angularVelocity = new Vector3(this.carRigidbody.angularVelocity.x, 0f, 0f);
            
            if (this.isInSlopRoad)
                this.isInSlopRoad = false;
            // The road is taken from the first wheel collider with a hit, in the order FL, FR, RL,
            // RR. Its grandparent's name tells plain roads, which can become revive points and
            // finish references, from slope roads.
            Transform roadTrans = null;
            if (flhit.collider)
                roadTrans = flhit.collider.transform;
            else if (frhit.collider)
                roadTrans = frhit.collider.transform;
            else if (rlhit.collider)
                roadTrans = rlhit.collider.transform;
            else if (rrhit.collider)
                roadTrans = rrhit.collider.transform;
            if (roadTrans.parent.parent.name == GroupType.RoadGroup.ToString())
            {
                this.finishOutHit = roadTrans;
                this.recordRevivePoint(roadTrans.parent);
            }
            else if (roadTrans.parent.parent.name == GroupType.SlopeRoadGroup.ToString() && !this.isInSlopRoad)
                this.isInSlopRoad = true;
            if (this.angleLeft == 0 && this.angleRight == 0 && this.awayGroundCount > 10)
            {
                this.carRigidbody.MoveRotation(UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, this.curYAngle, 0)));
                this.awayGroundCount = 0;
            }
            // Time, distance and ranking advance only on normally grounded steps, by 20 units of
            // time per step.
            this.addCostTime();
            this.passDistance += this.forwardScaleGather;
            this.passDistance = Convert.ToSingle(this.passDistance.ToString("#0.0"));
            if (!this.isRobot)
            {
                // The first player event, a NearTarget holding the position, is written once at 30
                // units, which is when recording starts.
                if (this.passDistance >= 30f && this.traceRecordList.Count == 0)
                {
                    this.recordTrack(CarController.NearTarget, this.carRigidbody.position);
                }
            }
            BattleManager.GetInstance().OnUpdataRankByIdAndDistance(this.orderId, this.passDistance, this.costTime);
            this.checkGuide(1, this.passDistance);
        }
        // A single MovePosition applies the forward and sideways moves together.
        this.carRigidbody.MovePosition(this.carRigidbody.position + (forwardV3 + horMove));
        if (!this.isRobot)
        {
            if (horMove != Vector3.zero)
                this.recordTrack(CarController.LeftRightMove, horMove);
        }
        this.SteerWheel(); //滚轮
        // Over and Fnish return earlier, so the step counter advances only in the other states.
        this.addLoopCount();
    }

    public bool isShiftingEnd()
    {
        // True only with no drift running and both turn angles back at zero; it gates sideways
        // moves, tap moves and revive points.
        return (!this.isShifting && this.angleLeft == 0f && this.angleRight == 0f);
    }

    void recordRevivePoint(Transform road)
    {
        RevivePoint tempRp = this.revivePointArr[0];
        // Two-slot history: slot 0 is the newest point and slot 1 the previous one. A new point
        // needs recording allowed, no drift, a different road name and more distance than slot 0;
        // slot 0 then moves into slot 1 and is refilled.
        if (this.isTakeRevivePoint && this.isShiftingEnd() && tempRp.roadName != road.name && this.passDistance > tempRp.distance)
        {
            string belongPart = road.parent.parent.name; //所属普通赛道组
            RevivePoint rp = this.revivePointArr[1];
            rp.belongPart = tempRp.belongPart;
            rp.roadName = tempRp.roadName;
            rp.p = tempRp.p;
            rp.r = tempRp.r;
            rp.distance = tempRp.distance;
            rp.loopCount = tempRp.loopCount;
            //记录关掉对象
            if (!rp.passDestroyDict.ContainsValue(rp.belongPart))
            {
                int pdIndex = DynamicCreateSceneManager.GetInstance().checkPassDestroyPart(rp.belongPart);
                if (pdIndex != -1)
                {
                    rp.passDestroyDict.Add(pdIndex, rp.belongPart);
                    if (!this.isRobot && !this.isMatch)
                        this.prepareDesPart = pdIndex + "=" + (rp.distance + 20);
                }
            }
            //看是后记录的必须关掉的
            if (!string.IsNullOrEmpty(this.prepareDesPart))
            {
                String[] arrVal = this.prepareDesPart.Split("=".ToCharArray());
                float needDis = float.Parse(arrVal[1]);
                if(rp.distance >= needDis)
                {
                    this.prepareDesPart = "";
                    this.StartCoroutine(this.callDestroyPart(int.Parse(arrVal[0])));
                }
            }
            //补全坐标
            Vector3 rpPos = this.transform.position;
            if (Mathf.Round(this.transform.right.normalized.x) != 0)
                rpPos.x = road.position.x;
            else
                rpPos.z = road.position.z;
            
            tempRp.belongPart = belongPart;
            tempRp.roadName = road.name;
            tempRp.p = rpPos;
            tempRp.r = this.curYAngle;
            tempRp.distance = this.passDistance;
            tempRp.loopCount = this.loopCount;
        }
    }

    IEnumerator callDestroyPart(int desIndex)
    {
        // Destruction is delayed to the next physics step rather than done inside the current
        // step.
        yield return new WaitForFixedUpdate();
        DynamicCreateSceneManager.GetInstance().callDestroyPart(desIndex);
    }
    /// <summary>
    /// Returns the older slot, which OnGameEnd uses as the resume point.
    /// </summary>
    public RevivePoint getRevivePoint()
    {
        return this.revivePointArr[1];
    }
    void openOrCloseQuicken(bool isOpen, int type, int quickenTime = 0)
    {
        if (isOpen)
        {
            // Other boost types are closed first; each close zeroes endQuickenTime, so the timer
            // has to be set after this. Type 1 (boost area) is the only type counted in
            // quickenCount.
            this.closeAllQuickenEffect(type);
            this.openOrCloseSlow(false);
            this.quickenType = type;
            this.openOrCloseQuickenEffect(true, type);
            this.endQuickenTime = ClientTools.GetCurMilliTime() + quickenTime;
            if (!this.isRobot)
            {
                MusicManager.GetInstance().PlayMutexSoundEffect(CarParam.SPEED_UP, CarParam.SPEED_UP);
                SendEventManager.GetInstance().OnSetSceneBgTex();
            }
            if (type == 1)
                this.addQuickenCount();
        }
        else
        {
            // Only the given type's effects are hidden.
            this.endQuickenTime = 0;
            this.openOrCloseQuickenEffect(false, type);
            if (!this.isRobot)
                MusicManager.GetInstance().StopMutexSoundEffect(CarParam.SPEED_UP);
        }
    }

    void closeAllQuickenEffect(int keepType = 0)
    {
        // Boost types run from 1 to 3 and match quickenEffectArr slots 0 to 2. keepType of 0 or less
        // turns off all of them.
        for (int i = 1; i <= this.quickenEffectArr.Length; i++)
        {
            if (keepType <= 0 || i != keepType)
                this.openOrCloseQuicken(false, i);
        }
    }

    void openOrCloseSlow(bool isOpen, int type = 1, int slowTime = 0)
    {
        if (isOpen)
        {
            // A slow cancels every boost, and its type overwrites quickenType.
            this.closeAllQuickenEffect();
            this.quickenType = type;
            this.endSlowTime = ClientTools.GetCurMilliTime() + slowTime;
        }
        else
            this.endSlowTime = 0;
    }
    /** 记录左右漂移单圈完美的个数 **/
    void perfectShiftDeal(bool isBegin, float angle = 0f)
    {
        // Acts only on a change of the latch: true at release and false when the turn completes. A
        // release within 5 + buff 2 degrees of 90 (for example at 88) counts as perfect and
        // extends the chain; a miss resets it.
        if (this.isBeginCheckShiftState != isBegin)
        {
            this.isBeginCheckShiftState = isBegin;
            if (this.isBeginCheckShiftState)
            {
                if ((Mathf.Abs(90 - angle) < (5f + this.calcBuffAddition(BUFF_TYPE.BUF_TYPE_2))))
                {
                    this.perfectShiftCount++;
                    this.addPerfectCount();
                    if (!this.isRobot)
                        MusicManager.GetInstance().PlaySoundEffect(CarParam.PERFECT);
                }
                else
                    this.perfectShiftCount = 0;
            }
            else if (this.perfectShiftCount > 0)
            {
                int quickenTime = (int)this.calcBuffAddition(BUFF_TYPE.BUF_TYPE_4);
                this.openOrCloseQuicken(true, 2, CarParam.get().quicken2Time + quickenTime);
                if (!this.isRobot)
                    SendEventManager.GetInstance().OnShowEffectPerfect(this.perfectShiftCount);
            }
            
        }
    }
    /** 获得能量释放益处 **/
    void gainEnergy(bool isBig)
    {
        //记录
        this.energyCount += isBig ? CarParam.get().energy_big_num : CarParam.get().energy_num;
        // Buff 9 adds to every gain; energy above the maximum is discarded when the bar resets.
        this.energyCount += (int)calcBuffAddition(BUFF_TYPE.BUF_TYPE_9);
        GameUIManager.GetInstance().ShowUIEnergyTip(this.orderId, this.energyCount);
        // A full bar resets to zero and grants the energy boost (type 3), lengthened by buff 8.
        if (this.energyCount >= CarParam.get().energy_max)
        {
            this.energyCount = 0;
            GameUIManager.GetInstance().ShowUIEnergyTip(this.orderId, this.energyCount);
            int quickenTime = (int)this.calcBuffAddition(BUFF_TYPE.BUF_TYPE_8);
            this.openOrCloseQuicken(true, 3, CarParam.get().quicken3Time + quickenTime);
        }
    }

    public float getPassDistance()
    {
        return this.passDistance;
    }
    void setIsBreakHoldShift(bool isBreakHoldShift)
    {
        if (this.isBreakHoldShift != isBreakHoldShift)
            this.isBreakHoldShift = isBreakHoldShift;
    }
    void shiftingControl()
    {
        // Drift input is read only inside a drift area, and all four wheels being airborne cancels
        // it.
        if (this.curCarState != CarState.LeftShiting && this.curCarState != CarState.RightShiting)
            return;
        if (!this.flIsGrounded && !this.frIsGrounded && !this.rlIsGrounded && !this.rrIsGrounded)
        {
            this.setHoldShifting(false);
            this.setIsShifting(false);
            return;
        }
        if (CarParam.get().curRunPlatform == RunPlatform.Android)
        { //安卓平台
            if (Input.touchCount > 0)
            {
                // On Android only the first touch counts: its end releases the drift, and a new,
                // moving or stationary touch holds it.
                if (this.isHoldShifting && Input.touches[0].phase == TouchPhase.Ended)
                {
                    this.setHoldShifting(false);
                    this.setIsShifting(false);
                    return;
                }
                if ((!this.isHoldShifting && Input.touches[0].phase == TouchPhase.Began)
                || (Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary))
                {
                    this.setHoldShifting(true);
                    return;
                }
            }
        }
        else if (CarParam.get().curRunPlatform == RunPlatform.PC)
        {
            // On PC the left mouse button acts the same way: release ends the drift and holding
            // starts it.
            if (this.isHoldShifting && Input.GetMouseButtonUp(0))
            {
                this.setHoldShifting(false);
                this.setIsShifting(false);
                return;
            }

            if (!this.isHoldShifting && Input.GetMouseButton(0))
            {
                this.setHoldShifting(true);
            }
        }
    }
    Vector3 horMoveControl()
    {
        // Sideways moves are allowed only after a drift is fully over.
        if (this.isShiftingEnd())
        {
            // If either side's wheel pair is off the ground, no move is made and the swipe
            // reference is reset, so the next swipe starts fresh.
            if ((!this.flIsGrounded && !this.rlIsGrounded) || (!this.frIsGrounded && !this.rrIsGrounded)) //如果没在水平面
            {
                if (this.lastPointX != 0)
                    this.resetLastPointX();
                return Vector3.zero;
            }
            // Swipe mode reads the pointer delta directly; tap mode plays back the steps queued by
            // checkClickMove.
            if (CarParam.get().moveType == CommonEnum.OperationType.HuaDong)
                return this.followHorMove(true);
            else
            {
                if (this.clickMoveQueue != null && this.clickMoveQueue.Count > 0)
                    return this.clickMoveQueue.Dequeue();
            }
        }
        return Vector3.zero;
    }
    void checkClickMove()
    {
        // Active only in tap mode and outside a drift.
        if (CarParam.get().moveType == CommonEnum.OperationType.HuaDong || !this.isShiftingEnd())
            return;
        int screenMark = Screen.width / 2;

        int moveVal = 0;
        if (CarParam.get().curRunPlatform == RunPlatform.Android)
        {
            if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
            {
                // A release on the right half of the screen moves 4 units toward the car's right,
                // and one on the left half moves 4 units toward its left.
                moveVal = (Input.touches[0].position.x > screenMark) ? 4 : -4;
            }
        }
        else if (CarParam.get().curRunPlatform == RunPlatform.PC)
        {
            if (Input.GetMouseButtonUp(0))
                moveVal = (Input.mousePosition.x > screenMark) ? 4 : -4;
        }
        if (moveVal != 0)
        {
            bool isX;
            float rightComponent = 0.0f;
            if (Mathf.Round(this.transform.right.normalized.x) != 0)
            {
                rightComponent = this.transform.right.normalized.x;
                isX = true;
            }
            else
            {
                rightComponent = this.transform.right.normalized.z;
                isX = false;
            }
            if (clickMoveQueue == null)
                clickMoveQueue = new Queue<Vector3>(6);
            int joinCount = 4;
            // The 4 units are split into four steps of 1 each. The sign converts a screen side
            // into a world direction; for example, with right along -z, a right-half tap queues
            // four (0, 0, -1) moves.
            float allPer = 4 / joinCount;
            if (moveVal > 0)
                allPer = (rightComponent > 0) ? allPer : -allPer;
            else
                allPer = (rightComponent > 0) ? -allPer : allPer;
            for (int i = 0; i < joinCount; i++)
            {
                Vector3 moveV3 = isX ? new Vector3(allPer, 0, 0) : new Vector3(0, 0, allPer);
                this.clickMoveQueue.Enqueue(moveV3);
            }
        }
    }
    Vector3 followHorMove(bool isHold)
    {
        bool isX;
        float rightComponent = 0.0f;
        if (Mathf.Round(this.transform.right.normalized.x) != 0)
        {
            rightComponent = this.transform.right.normalized.x;
            isX = true;
        }
        else
        {
            rightComponent = this.transform.right.normalized.z;
            isX = false;
        }
        // The move is the pointer's x delta in pixels since the last frame, times rightComponent
        // and rightScale; deltas of 0.5 px or less are ignored. For example, 300 to 320 with right
        // along +x and rightScale 0.01 gives 0.2 along x.
        float diffDis = 0f;
        if (CarParam.get().curRunPlatform == RunPlatform.Android)
        {
            if (isHold)
            {
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved)
                {
                    float curPos = Input.touches[0].position.x;
                    // With no reference, the current position becomes the reference, so the first
                    // frame of a swipe moves nothing.
                    if (this.lastPointX == 0) this.lastPointX = curPos;
                    float swipeDelta = curPos - this.lastPointX;
                    diffDis = Mathf.Abs(swipeDelta) > 0.5f ? (rightComponent * swipeDelta * CarParam.get().rightScale) : 0;
                    if (swipeDelta != 0)
                        this.lastPointX = curPos;
                }
            }
            else
            {
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
                {
                    this.resetLastPointX();
                }
            }
        }
        else if (CarParam.get().curRunPlatform == RunPlatform.PC)
        {
            if (isHold)
            {
                if (Input.GetMouseButton(0))
                {
                    float curPos = Input.mousePosition.x;
                    if (this.lastPointX == 0) this.lastPointX = curPos;
                    float swipeDelta = curPos - this.lastPointX;
                    diffDis = Mathf.Abs(swipeDelta) > 0.5f ? (rightComponent * swipeDelta * CarParam.get().rightScale) : 0;
                    if (swipeDelta != 0)
                        this.lastPointX = curPos;
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    this.resetLastPointX();
                }
            }
        }
        // The move is rounded to two decimals before use.
        diffDis = float.Parse(diffDis.ToString("#0.00"));
        if (!isX)
            return new Vector3(0, 0, diffDis);
        else
            return new Vector3(diffDis, 0, 0);
    }
    /** 车模转弯 **/
    void revealTurn(float angle)
    {
        // Only the visual model turns; the Rigidbody heading is unchanged.
        this.reveal.Rotate(new Vector3(0, angle, 0));
    }

    public void resetLastPointX()
    {
        // Robot cars keep their value, since they never read pointer input.
        if (!this.isRobot)
            this.lastPointX = 0f;
    }
    int GetWuDiTime()
    {
        // Default invulnerability length read from constants, falling back to 2000; the IsWuDi
        // mode replaces it.
        int hollowTime = ConstValueDataManager.GetInstance().GetIntValueEx("hollowTime", 2000);
        if (BattleManager.GetInstance().IsWuDi)
            return 600000; //十分钟
        else
            return hollowTime;
    }
    /** 设置车辆空体状态 **/
    void setCarHollowState(bool isHollow)
    {
        if (isHollow)
        {
            // While hollow, a player car ignores collisions between its layer and HinderLayer;
            // robot cars already ignore that layer from Start, so their setting is left alone.
            this.hollowEndTime = ClientTools.GetCurMilliTime() + this.GetWuDiTime();
            ClientTools.SetObjectActive(this.hollowEffect, true);
            if (!this.isRobot)
                Physics.IgnoreLayerCollision(CarParam.get().getCarLayerByOrderId(this.orderId), CarParam.HinderLayer);
        }
        else
        {
            this.hollowEndTime = 0;
            ClientTools.SetObjectActive(this.hollowEffect, false);
            if (!this.isRobot)
                Physics.IgnoreLayerCollision(CarParam.get().getCarLayerByOrderId(this.orderId), CarParam.HinderLayer, false);
        }
    }
    //--获取buff加成
    float calcBuffAddition(BUFF_TYPE buffType)
    {
        // A buff that is not present adds 0, so every formula that uses it falls back to its base
        // value.
        float bufAddition = 0f;
        if (this.buffDict.ContainsKey(buffType))
            bufAddition = this.buffDict[buffType].bufVal;
        return bufAddition;
    }

    public void initMustInfo(int orderId, Camera mainCamera, bool isRobot, bool isMatch, GUIDE_TYPE guideType, int curMapId, int curCarId, List<EventPart> traceExecuteList, Dictionary<BUFF_TYPE, BuffBar> buffDict)
    {
        this.orderId = orderId;
        // Robot cars get no camera, which leaves cameraFollow, the camera overlays and
        // traceRecordList unset.
        this.mainCamera = isRobot ? null : mainCamera;
        this.isRobot = isRobot;
        this.isMatch = isMatch;
        this.guideType = guideType;
        this.curMapId = curMapId;
        this.curCarId = curCarId;
        this.buffDict = buffDict;
        if (!this.isRobot)//开启引擎
            MusicManager.GetInstance().PlayMutexSoundEffect(CarParam.ENGINE_SOUND, CarParam.ENGINE_SOUND);
        if (this.mainCamera != null)
        {
            this.cameraFollow = mainCamera.GetComponent<CameraFollow>();
            this.cameraQuickenEffectArr[0] = ClientTools.GetChildComponent<Transform>(mainCamera.gameObject, "CameraQuicken01", false).gameObject;
            this.cameraQuickenEffectArr[1] = ClientTools.GetChildComponent<Transform>(mainCamera.gameObject, "CameraQuicken02", false).gameObject;
            this.cameraQuickenEffectArr[2] = ClientTools.GetChildComponent<Transform>(mainCamera.gameObject, "CameraQuicken03", false).gameObject;
            this.traceRecordList = new List<EventPart>(80);
        }
        // The list is copied into a queue; null or empty leaves traceQueueExecute unset.
        if (traceExecuteList != null && traceExecuteList.Count > 0)
        {
            this.traceQueueExecute = new Queue<EventPart>(traceExecuteList);
        }
    }

    void addPerfectCount(int count = 1)
    {
        this.perfectCount += count;
        BattleManager.GetInstance().OnAddGameWanMeiPiaoYi(this.orderId, this.perfectCount, true);
    }
    void addQuickenCount(int count = 1)
    {
        this.quickenCount += count;
        BattleManager.GetInstance().OnAddGameJiaSuDai(this.orderId, this.quickenCount, true);
    }

    void addCostTime()
    {
        this.costTime += 20;
    }

    void addLoopCount()
    {
        this.loopCount += 1;
    }

    void setIsTakeRevivePoint(bool isTakeRevivePoint)
    {
        if (this.isTakeRevivePoint != isTakeRevivePoint)
            this.isTakeRevivePoint = isTakeRevivePoint;
    }

    public void extendsBeforeData(DieKeepData dieKeepData)
    {
        // null means a fresh start, with no previous life to restore.
        if (dieKeepData == null)
            return;
        this.traceRecordList = dieKeepData.recordList;
        this.traceQueueExecute = dieKeepData.exeQueue;
        this.passDistance = dieKeepData.passDistance;
        this.costTime = dieKeepData.costTime;
        this.loopCount = dieKeepData.loopCount;
        // Counting this life makes revive positive, so Start gives the resumed car temporary
        // invulnerability.
        this.revive = dieKeepData.revive + 1;
        this.energyCount = dieKeepData.energyCount;
        this.perfectCount = dieKeepData.perfectCount;
        this.quickenCount = dieKeepData.quickenCount;
        // The arrays, list and queue are taken over as they are, so this life keeps extending the
        // previous life's trace and revive history.
        this.revivePointArr = dieKeepData.revivePointArr;
        this.prepareDesPart = dieKeepData.prepareDesPart;
    }

    void checkNoobGuide(bool isShow)
    {
        if (this.guideType == GUIDE_TYPE.Guide1)
        {
            if (isShow && !BattleManager.GetInstance().YinDaoPiaoYiSucc)
                GameUIManager.GetInstance().TryShowUIGuide(CommonEnum.GuideType.Text_IKnowBtn, "txt_yindao_jinrupiaoyi", true);
        }
    }
    void checkGuide(int type, float val)
    {
        if (this.guideType == GUIDE_TYPE.NONE)
            return;
        // The first guide reacts to a drift angle of 85 degrees: it drops the drift input, shows
        // the perfect-drift prompt and marks the guide drift as done.
        if (this.guideType == GUIDE_TYPE.Guide1 && type == 2)
        {
            if (!this.isGuide2 && val >= 85f)
            {
                this.isGuide2 = true;
                this.setHoldShifting(false);
                this.setIsShifting(false);
                GameUIManager.GetInstance().TryShowUIGuide(CommonEnum.GuideType.Text_IKnowBtn, "txt_yindao_wanmeipiaoyi", false);
                BattleManager.GetInstance().YinDaoPiaoYiSucc = true;
            }
        }
        else if (this.guideType == GUIDE_TYPE.Guide2 && type == 1)
        {
            if (!this.isGuide1 && val >= CarParam.get().guideMeter)
            {
                this.isGuide1 = true;
                GameUIManager.GetInstance().TryShowUIGuide(CommonEnum.GuideType.Text_IKnowBtn, CarParam.get().guideContent, false);
            }
        }
    }

    void setCarPhysics(bool isOpen)
    {
        // Acts only on a change. Closed physics locks yaw and roll and caps spin at 1, leaving
        // only pitch; open physics removes all constraints so the car can tumble.
        if(this.isOpenCarPhysics != isOpen)
        {
            this.isOpenCarPhysics = isOpen;
            if(!isOpen)
            {
                this.carRigidbody.angularDrag = 0.5f;
                this.carRigidbody.maxAngularVelocity = 1;
                this.carRigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            } 
            else
            {
                this.carRigidbody.angularDrag = 0.05f;
                this.carRigidbody.maxAngularVelocity = 7;
                this.carRigidbody.constraints = RigidbodyConstraints.None;
            }
        }
    }

    void initCarRigidBody()
    {
        Transform centerControl = ClientTools.GetChildComponent<Transform>(this.gameObject, "HeartCore", false);
        this.carRigidbody = this.transform.GetComponent<Rigidbody>();
        // The centre of mass is moved to the HeartCore child's local position, and the body stays
        // kinematic until Start.
        this.carRigidbody.centerOfMass = centerControl.localPosition;
        this.carRigidbody.isKinematic = true;
        this.carRigidbody.mass = 600;
        this.setCarPhysics(false);
    }
    void initProperty()
    {
        this.initCarRigidBody();
        // Needs reveal, which createChild has already found.
        this.wheelModelArr[0] = ClientTools.GetChildComponent<Transform>(reveal.gameObject, "WheelFL", false); //模型 左前轮
        this.wheelModelArr[1] = ClientTools.GetChildComponent<Transform>(reveal.gameObject, "WheelFR", false);
        this.wheelModelArr[2] = ClientTools.GetChildComponent<Transform>(reveal.gameObject, "WheelRL", false);
        this.wheelModelArr[3] = ClientTools.GetChildComponent<Transform>(reveal.gameObject, "WheelRR", false);
        flWheelCollider = ClientTools.GetChildComponent<WheelCollider>(this.gameObject, "WheelColliders/WheelFLCollider", false); //获得左前轮
        frWheelCollider = ClientTools.GetChildComponent<WheelCollider>(this.gameObject, "WheelColliders/WheelFRCollider", false);
        rlWheelCollider = ClientTools.GetChildComponent<WheelCollider>(this.gameObject, "WheelColliders/WheelRLCollider", false);
        rrWheelCollider = ClientTools.GetChildComponent<WheelCollider>(this.gameObject, "WheelColliders/WheelRRCollider", false);
        flWheelCollider.brakeTorque = 1000;
    }

    void createChild()
    {
        // Starting heading rounded to whole degrees; drift completions move it in steps of 90, and
        // it is the heading used for snapping.
        this.curYAngle = Mathf.RoundToInt(this.transform.eulerAngles.y); //取出y轴正负值
        this.reveal = ClientTools.GetChildComponent<Transform>(this.gameObject, "Reveal", false);
        //漂移特效
        this.leftMoveEffect = Instantiate(Resources.Load(StringDefine.GetMarkPath("effect_lunyin"))) as GameObject;
        // The right wheel-trail effect is a copy of the left one; both sit on the visual model, so
        // they follow its lean.
        this.rightMoveEffect = GameObject.Instantiate<GameObject>(this.leftMoveEffect);
        this.leftMoveEffect.name = "LeftMoveEffect";
        this.rightMoveEffect.name = "RightMoveEffect";
        UITools.setTransParent(this.leftMoveEffect.transform, this.reveal, false);
        UITools.setTransParent(this.rightMoveEffect.transform, this.reveal, false);
        this.leftMoveEffect.transform.localPosition = new Vector3(-0.37f, .36f, -2f);
        this.rightMoveEffect.transform.localPosition = new Vector3(0.42f, .36f, -2f);
        //无敌
        this.hollowEffect = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_car_wudi"))) as GameObject;
        ClientTools.SetObjectActive(this.hollowEffect, false);
        UITools.setTransParent(this.hollowEffect.transform, this.reveal);
        this.hollowEffect.name = "HollowEffect";

        this.smoke = Instantiate(Resources.Load(StringDefine.GetSmokePath("smoke"))) as GameObject;
        ClientTools.SetObjectActive(this.smoke, false);
        UITools.setTransParent(this.smoke.transform, this.transform);
        this.smoke.name = "smoke";

        //加速
        this.quickenEffectArr[0] = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("car_jiasu01"))) as GameObject;
        this.quickenEffectArr[1] = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("car_jiasu02"))) as GameObject; //成功 //車加速特效
        this.quickenEffectArr[2] = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("car_jiasu03"))) as GameObject;
        this.quickenEffectArr[0].SetActive(false);
        this.quickenEffectArr[1].SetActive(false);
        this.quickenEffectArr[2].SetActive(false);
        UITools.setTransParent(this.quickenEffectArr[0].transform, this.reveal);
        UITools.setTransParent(this.quickenEffectArr[1].transform, this.reveal);
        UITools.setTransParent(this.quickenEffectArr[2].transform, this.reveal);
        // The boost effects are turned 180 degrees about y relative to the visual model.
        this.quickenEffectArr[0].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        this.quickenEffectArr[1].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        this.quickenEffectArr[2].transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        this.quickenEffectArr[0].name = "QuickenEffect1";
        this.quickenEffectArr[1].name = "QuickenEffect2";
        this.quickenEffectArr[2].name = "QuickenEffect3";

        //死亡效果
        this.dieEffect = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_die"))) as GameObject;
        UITools.setTransParent(this.dieEffect.transform, this.transform);
        this.dieEffect.name = "DieEffect";
        ClientTools.SetObjectActive(this.dieEffect, false);

        //获得金币特效
        this.getGoldCoinTrans = (Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_get_gold"))) as GameObject).transform;
        UITools.setActive(this.getGoldCoinTrans, false);
        UITools.setTransParent(this.getGoldCoinTrans, this.reveal);
        Vector3 getMoneyPos, getMoneyRot;
        // The coin effect's offset comes from the current car data when present; otherwise
        // configured constants with built-in defaults are used.
        CardData cardData = BattleManager.GetInstance().BattleData.GetCarData();
        if (cardData != null)
        {
            getMoneyPos = cardData.GetGetMoneyEffectPos();
            getMoneyRot = cardData.GetGetMoneyEffectRot();
        }
        else
        {
            getMoneyPos = ConstValueDataManager.GetInstance().GetVector3ValueEx("money_effect_pos", new Vector3(0.1f, 1f, -2f));
            getMoneyRot = ConstValueDataManager.GetInstance().GetVector3ValueEx("money_effect_rot", new Vector3(0f, 180f, 0f));
        }
        UITools.SetTransformPosition(this.getGoldCoinTrans, getMoneyPos);
        UITools.SetTransformRotation(this.getGoldCoinTrans, getMoneyRot);
    }
}
