using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

public class EasyGenerateMapConfig {
    public class MapRule {
        public string map_id;//"表根id",
        public int isgenerate;//"是否生成关卡  0不生成 1生成  ",
        public string road_percent;//"xx-xx 路面出现占比 ",
        public string piaoyi_num;//"xx-xx 飘移点出现 个数最大最小 ",
        public string piaoyiqu_percent;//"xx-xx 飘移区域占比  ",
        public string size;//"xx-xx 轨道宽度 缩放系数最大最小值  ",
        public string zhangaiwu_file;//"xx-xx-xx 障碍物文件 ",
        public string zhangaiwu_chufa;//"xx-xx 障碍物触发  ",
        public string zhangaiwu_juli;//"xx-xx 障碍物出现间距xx表示 value*0.1 m ",
        public string jiasu_zhangai_juli;//"xx-xx 加速区域与障碍物距离 ",
        public string energy_zhangai_juli;//"xx-xx 加速值与障碍物距离 ",
        public int part_num;//"每个路口随机次数 部件数量
   }
   public class HinderFile {
        public string belong;//"标记属于哪个类型",
        public int sort;//"标记在配置中的位置 第一个是 1",
        public string res;//"当前的部件名称",
        public int move;//动(1 随机 0只能动 2 不动)",
        public int time;//"标记基础为多少秒 系数为1 ",
        public int is_change;//1 允许变大变小 0 不允许变大变小",
        public string size_min;//"最小值 0.1 表示每个数值为 x/10  ",
        public string size_max;//"最大值 2 表示每个数值为 2",
        /// <summary>
        /// float.Parse throws on an empty or non-numeric string; the decimal separator is always
        /// a dot, whatever the device's culture.
        /// </summary>
        public float getMinSize () {
            return float.Parse (size_min, System.Globalization.CultureInfo.InvariantCulture);
        }
        public float getMaxSize () {
            return float.Parse (size_max, System.Globalization.CultureInfo.InvariantCulture);
        }
   }

    private List<MapRule> mapRuleList;
    private Dictionary<string , List<HinderFile>> hinderFileDict;
    public EasyGenerateMapConfig () {
        onLoad ();
    }
    /// <summary>
    /// 载入随机地图规则 和障碍物规则
    /// </summary>
    private void onLoad () {
        // Each file is optional: a missing asset leaves its field null, and getHinderFileList then
        // throws on a null dictionary.
        TextAsset txtAsset = Resources.Load("json/map_rule") as TextAsset;
        if (txtAsset != null) {
            string jsonData = txtAsset.text;
            mapRuleList = JsonMapper.ToObject<List<MapRule>>(jsonData);
        }
        txtAsset = Resources.Load("json/zhangaiwu_file") as TextAsset;
        if (txtAsset != null) {
            string jsonData = txtAsset.text;
            hinderFileDict = new Dictionary<string, List<HinderFile>> ();
            // Groups obstacle entries by belong, so several files can share one key and one list.
            List<HinderFile> list = JsonMapper.ToObject<List<HinderFile>> (jsonData);
            foreach (HinderFile hinder in list) {
                if (!hinderFileDict.ContainsKey (hinder.belong)) {
                    hinderFileDict.Add (hinder.belong , new List<HinderFile>());
                }
                hinderFileDict[hinder.belong].Add (hinder);
            }
            // Each group is sorted by sort, so list index 0 holds the entry with the lowest sort
            // value, the first in the config.
            foreach (string key in hinderFileDict.Keys) {
                hinderFileDict[key].Sort (delegate (HinderFile x , HinderFile y) {
                    return x.sort.CompareTo (y.sort);
                });
            }
        }
    }

    public List<MapRule> getMapRuleList () {
        return mapRuleList;
    }    
    /// <summary>
    /// 根据 map_id 随机 zhangaiwu_move 获取自定义障碍物list
    /// </summary>
    public List<HinderFile> getHinderFileList (string key) {
        // Returns null, not an empty list, for an unknown key; callers must check.
        if (hinderFileDict.ContainsKey (key)) {
            return hinderFileDict[key];
        } else {
           return null;
        }
    }
}
