/*
 * Plain public-field shapes describing a scene: a PartScene holds groups, and each group holds
 * BaseData children. Each child has an owner, string position, rotation and scale triples, a
 * parameter wrapper and an optional MixedSportData of timed motion steps around a centre.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class DiyV3 {
    public string x;
    public string y;
    public string z;
    public DiyV3 () {}
    public DiyV3 (string x,string y,string z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}
public class SportElemData {
    public string type;
    public DiyV3 oneV3;
    public DiyV3 twoV3;
    public int duration;
    public SportElemData () {}
    public SportElemData (string type,int duration) {
        this.type = type;
        this.duration = duration;
    }
}
public class MixedSportData {
    public bool isOrderly;//true 按顺序轮动 false 一口气做完
    public bool isLoop;//无限循环
    public DiyV3 center;
    public string belongName;
    public SportElemData[] sportElemArr;
}
public class BaseData {
    public string own;
    public DiyV3 p;
    public DiyV3 r;
    public DiyV3 s;
    public ParamWrap param;
    public MixedSportData script;
    public BaseData () {}
    public BaseData (string own,ParamWrap param) {
        this.own = own;
        this.param = param;
    }
    /// <summary>
    /// Selects the transform slot by the letter p, r or s and replaces it with a new triple; any
    /// other type string leaves all three slots unchanged.
    /// </summary>
    public void setTran (string type,string x,string y,string z) {
        if (type == "p") {
            p = new DiyV3 (x,y,z);
        } else if (type == "r") {
            r = new DiyV3 (x,y,z);
        } else if (type == "s") {
            s = new DiyV3 (x,y,z);
        }
    }
}
public class GroupData {
    public string groupType;
    public List<BaseData> childList;
    /// <summary>
    /// Only this class creates its list in the constructor; PartScene's parameterless constructor
    /// leaves groupList null.
    /// </summary>
    public GroupData () {
        childList = new List<BaseData> ();
    }
}
public class PartScene {
    public string name;
    public List<GroupData> groupList;
    public PartScene () {}
    public PartScene (string name,List<GroupData> groupList) {
        this.name = name;
        this.groupList = groupList;
    }
}
