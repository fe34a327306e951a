/*
 * Keeps a camera above and behind a car. Each physics step, FixedUpdate starts a coroutine that
 * waits until that step ends, then places and aims the camera. Nothing moves until setTarget
 * supplies the car and its controller. In the finish state, the camera uses the side and forward
 * directions stored by the first nearHeightAndDis call, plus the shrinking height and distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    private Transform target;//汽车

    private float height = 30;//相机高度

    private float distance = 37;//距离

    public float smoothSpeed = 4f;//跟随平滑度

    private CarController carCtr;


    private void FixedUpdate()
    {
        if (target == null)
            return;

        // A new coroutine starts every step, so the camera reads the car's position only after
        // physics has moved it.
        StartCoroutine(AfterFixedUpdate());

    }

    /// <summary>
    /// With isRevive the camera sits 30 up and 37 behind the car; otherwise it sits 15 up and 15 to
    /// the car's left.
    /// </summary>
    public void setTarget(Transform target, CarController carCtr, bool isRevive)
    {
        this.target = target;
        this.carCtr = carCtr;

        if (isRevive)
            transform.position = target.position + Vector3.up * height - target.forward.normalized * distance;
        else//出生时相机位置
            transform.position = target.position + Vector3.up * 15 - target.right.normalized * 15;
    }


    bool isFinish = false;
    Vector3 finishCarForwardV3, finishCarRightV3;
    /// <summary>
    /// Each call lowers height by 0.5 while it is above 6, and distance by 0.8 while it is above 6.
    /// The finish directions are stored only on the first call.
    /// </summary>
    public void nearHeightAndDis(bool isFinishLeft)
    {
        if (!isFinish)
        {
            isFinish = true;
            finishCarRightV3 = isFinishLeft ? target.right.normalized : -target.right.normalized;
            finishCarForwardV3 = target.forward.normalized;
        }

        if (height > 6)
            height -= 0.5f;
        if (distance > 6)
            distance -= 0.8f;


    }


    IEnumerator AfterFixedUpdate()
    {
        yield return new WaitForFixedUpdate();

        Vector3 carPosV3 = target.position;//车辆位置

        //相机所在位置
        Vector3 newPos = Vector3.zero;
        //相机看向的点
        Vector3 lookPoint = Vector3.zero;

        if (carCtr.curCarState == CarState.Fnish)//结束时
        {
            Vector3 carForwardV3 = target.forward;
            carForwardV3.y = 0;

            newPos = target.position + Vector3.up * height - finishCarForwardV3 * distance /*等于车的右边*/+ finishCarRightV3 * 8;

            lookPoint = carPosV3;
        }
        else
        {
            Vector3 currentCameraPos = transform.position;

            Vector3 cameraForward = transform.forward.normalized;
            Vector3 carForward = target.forward.normalized;
            //xz平面角度趋近
            cameraForward.y = 0;
            carForward.y = 0;
            cameraForward = cameraForward.normalized;
            carForward = carForward.normalized;
            // The heading closes a fixed share of the gap each step. For example, 4 × 0.02 moves
            // it 8% of the way toward the car's heading.
            Vector3 cameraLookAheadV3 = Vector3.Lerp(cameraForward, carForward, smoothSpeed * Time.fixedDeltaTime);

            if (!carCtr.enabled)
                cameraLookAheadV3 = carForward;


            newPos = carPosV3 + Vector3.up * height - cameraLookAheadV3 * distance;
            lookPoint = carPosV3 + cameraLookAheadV3 * 15;//观察的位置

            // When the controller is disabled, the heading snaps to the car, but the position
            // still eases toward its target.
            if (!carCtr.enabled)
            {
                newPos = Vector3.Lerp(currentCameraPos, newPos, 1.2f * Time.deltaTime);

                lookPoint = carPosV3 + cameraLookAheadV3 * 10;//观察的位置
            }
        }

        transform.position = newPos;
        transform.LookAt(lookPoint);
    }
}
