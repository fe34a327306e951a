/*
 * Plain data holders with no behavior beyond construction: DieKeepData bundles counters, a
 * distance, a description string, queue and list slots and an array of RevivePoint, and each
 * RevivePoint carries names, numbers and an int-to-string dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class DieKeepData 
{
    public int revive;
    public int energyCount;
    public int costTime;
    public float passDistance;
    public Vector3 p;
    public Vector3 r;

    public int perfectCount;
    public int quickenCount;

    public string prepareDesPart;

    public int loopCount;
    public RevivePoint[] revivePointArr;

    public Queue<EventPart> exeQueue;
    public List<EventPart> recordList;

    /// <summary>
    /// Only eight fields are set here; p and r stay Vector3.zero, loopCount stays 0, and exeQueue
    /// and recordList stay null until a caller assigns them.
    /// </summary>
    public DieKeepData(int revive, int energyCount, int costTime, float passDistance, int perfectCount, int quickenCount, string prepareDesPart, RevivePoint[] revivePointArr)
    {
        this.revive = revive;
        this.energyCount = energyCount;
        this.costTime = costTime;
        this.passDistance = passDistance;
        this.perfectCount = perfectCount;
        this.quickenCount = quickenCount;
        this.prepareDesPart = prepareDesPart;
        this.revivePointArr = revivePointArr;
    }
}

public class RevivePoint
{
    /*准备预制体 */
    public string belongPart;

    public string roadName;
    public Dictionary<int, string> passDestroyDict;

    public int r;
    public float distance;
    public int loopCount;

    public Vector3 p = Vector3.zero;
    /// <summary>
    /// A new point starts at "Part_0" and "child_-1" with an empty passDestroyDict, so the
    /// dictionary needs no null check unless replaced; r, distance and loopCount start at zero.
    /// </summary>
    public RevivePoint()
    {
        belongPart = "Part_0";
        roadName = "child_-1";
        passDestroyDict = new Dictionary<int, string>();
    }


}
