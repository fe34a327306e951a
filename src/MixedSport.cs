/*
 * Drives this transform through a list of motions set in the inspector (translate, rotate or scale
 * change). Each motion is split into equal increments, and one increment is applied per
 * FixedUpdate. Start builds a RunInfo holding the step count and increment for each element.
 * FixedUpdate either runs the elements one after another through curRunIndex or steps all
 * unfinished ones together, and sportElemRun reports when an element has used up its steps. With
 * isLoop the run starts again; otherwise the component disables itself.
 */
using UnityEngine;

/// <summary>
/// 混合运动 先移动 再转向
/// </summary>
public class MixedSport : MonoBehaviour
{
    //由哪一个目标物体引起的运动
    public string belongName;
    /// <summary>
    /// When set, finished elements reset their counters and the ordered sequence wraps back to the
    /// first element instead of ending.
    /// </summary>
    public bool isLoop;
    public Vector3 center;

    //是否按顺序执行混合物体
    public bool isOrderly = true;

    public SportElem[] sportElemArr = new SportElem[1];

    //运动状态的数组
    RunInfo[] runInfoArr;
    /// <summary>
    /// Index of the element stepped in ordered mode; it advances only on the tick when that element
    /// completes.
    /// </summary>
    int curRunIndex;
    bool isEnd;

    void Start()
    {
        isEnd = false;

        if (sportElemArr.Length == 0) 
        {
            isEnd = true;  
            return; 
        }

        curRunIndex = 0;

        int gap = 20;
        int maxLen = sportElemArr.Length;

        // A ColorVary element in the last slot gets no RunInfo, so the loops below never reach it.
        if (sportElemArr[maxLen - 1].sportType == SportType.ColorVary) 
        {
            maxLen--;
        }

        runInfoArr = new RunInfo[maxLen];
        for (int i = 0; i < runInfoArr.Length; ++i) 
        {
            SportElem elem = sportElemArr[i];

            // A duration under 20 gives a single step.
            int needExeCount = System.Math.Max(1, elem.duration / gap);
            // Move spreads the gap between the two vectors over the steps, while Turn and SizeVary
            // spread oneV3 alone. For example, duration 1500 gives 1500 / 20 = 75 steps, and a
            // Move from (0,0,0) to (15,0,0) adds 0.2 on x per step.
            Vector3 minUnit = (elem.sportType == SportType.Move) ? ((elem.twoV3 - elem.oneV3) / needExeCount) : (elem.oneV3 / needExeCount);
            runInfoArr[i] = new RunInfo(needExeCount, minUnit);
        }
    }

    void FixedUpdate()
    {
        // A disabled component gets no more FixedUpdate calls until it is enabled again.
        if (isEnd) {
            this.enabled = false; 
            return; 
        }

        if (isOrderly)
        {
            if (sportElemRun(curRunIndex))
            {
                if (curRunIndex + 1 < runInfoArr.Length)
                {
                    curRunIndex++;
                }
                else 
                {
                    if (!isLoop)
                    { 
                        isEnd = true;
                    }
                    else 
                    { 
                        curRunIndex = 0;
                    }
                }
            }
        }
        else 
        {
            // Unordered mode steps every unfinished element each tick; without looping it ends
            // once every element has finished.
            isEnd = !isLoop;
            for (int i = 0; i < runInfoArr.Length; ++i) 
            {
                if (runInfoArr[i].alreadyCount < runInfoArr[i].needExeCount && !sportElemRun(i)) 
                { 
                    isEnd = false;
                }
            }
        }

    }

    //返回当前执行元素是否执行完毕
    bool sportElemRun(int index) 
    {
        bool isExeComplete = false;

        RunInfo runInfo = runInfoArr[index];

        SportType curSportType = sportElemArr[index].sportType;

        switch (curSportType) 
        {
            // Move and Turn act in world space, while SizeVary adds to the local scale.
            case SportType.Move: this.transform.Translate(runInfo.minUnit, Space.World); break;
            case SportType.Turn: this.transform.Rotate(runInfo.minUnit, Space.World); break;
            case SportType.SizeVary: this.transform.localScale += runInfo.minUnit; break;

        }

        // Counts steps, not time, so the result depends on the fixed timestep. Without loop the
        // counter stays at its target and the element is not run again.
        if (++runInfo.alreadyCount == runInfo.needExeCount)
        {
            isExeComplete = true;
            if (isLoop) 
            { 
                runInfo.alreadyCount = 0;
            }
        }

        return isExeComplete;
    }

     /// <summary>
     /// 运动类型
     /// </summary>
    public enum SportType
    { 
        Move = 0,
        Turn = 1,
        SizeVary = 2,
        ColorVary = 3
    }

    // 运动状态
    class RunInfo
    {
        public int needExeCount;
        public int alreadyCount;
        public Vector3 minUnit;

        public RunInfo(int needExeCount, Vector3 minUnit) 
        {
            this.needExeCount = needExeCount;
            this.minUnit  = minUnit;
        }
    }

    [System.Serializable]
    public class SportElem
    {
        public SportType sportType;
        public Vector3 oneV3;
        public Vector3 twoV3;
        public int duration = 1500; 
    }
}
