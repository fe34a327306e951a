using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Background stars: copies a hidden template for each configured star and fades its alpha back and
/// forth.
/// </summary>
public class UISceneStar : MonoBehaviour
{
    private Transform _Item;

    private Transform _Parent;


    List<SceneStarData> _List = new List<SceneStarData>();

    private List<GameObject> _Items = new List<GameObject>();
    private void Awake()
    {
        _Item = UITools.GetChildComponent<Transform>(gameObject, "item");
        _Parent = transform;
        UITools.setActive(_Item, false);
        _Items.Clear();
        _List.Clear();
        _List = GetList();
    }

    private SceneStarData GetVector3ByString(string pos)
    {
        if (string.IsNullOrEmpty(pos))
        {
            return null;
        }
        float posx = 0;
        float posy = 0;
        float posz = 0;
        float size = 0;
        float time = 0;

        // Each star is "x,y,z,size,seconds", with a dot for decimals whatever the device's culture;
        // entries with fewer than five fields, or fields that fail to parse, use 0 for those values.
        string[] U3DPosZone = pos.Split(new char[] { ',' });
        if (U3DPosZone != null && U3DPosZone.Length >= 5)
        {
            float.TryParse(U3DPosZone[0], NumberStyles.Float, CultureInfo.InvariantCulture, out posx);
            float.TryParse(U3DPosZone[1], NumberStyles.Float, CultureInfo.InvariantCulture, out posy);
            float.TryParse(U3DPosZone[2], NumberStyles.Float, CultureInfo.InvariantCulture, out posz);
            float.TryParse(U3DPosZone[3], NumberStyles.Float, CultureInfo.InvariantCulture, out size);
            float.TryParse(U3DPosZone[4], NumberStyles.Float, CultureInfo.InvariantCulture, out time);
        }
        return new SceneStarData(posx, posy, posz, size, time);
    }

    public List<SceneStarData> GetList()
    {
        // Stars are split by ';' and fields by ','.
        string poss = "-244,-135,0,0.7,1;-110,358,0,0.6,2;-260,426,0,0.8,1;-314,466,0,1,2;-284,492,0,0.6,1;-180,492,0,0.4,2;-90,526,0,0.4,1;146,462,0,0.7,2;250,462,0,1,1;226,398,0,1,2;212,196,0,1,1";
        
        List<SceneStarData> list = new List<SceneStarData>();
        if (!string.IsNullOrEmpty(poss))
        {
            string[] arr = poss.Split(new char[] { ';' });
            if (arr != null && arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    string pos = arr[i];
                    if (!string.IsNullOrEmpty(pos))
                    {
                        SceneStarData data = GetVector3ByString(pos);
                        if (data != null)
                        {
                            list.Add(data);
                        }
                    }
                }
            }
        }
        return list;
    }

    private void Start()
    {
        // Hides cached copies first, so only the stars built below show.
        UITools.HideAllItems(_Items);

        int size = 0;

        if (_List != null && _List.Count > 0)
        {
            for (int i = 0; i < _List.Count; i++)
            {
                SceneStarData data = _List[i];
                if (data != null)
                {
                    size++;
                    GameObject obj = UITools.GetOneCached(_Items, _Parent.gameObject, _Item.gameObject);
                    UITools.setActive(obj, true);
                    UITools.SetTransformPosition(obj, data._pos);
                    UITools.SetTransformScale(obj, data._scale);
                    UITools.SetTransformRotation(obj, Vector3.zero);
                    TweenAlpha tweens = obj.gameObject.GetComponent<TweenAlpha>();
                    if (tweens == null)
                    {
                        tweens = obj.gameObject.AddComponent<TweenAlpha>();
                    }
                    // PingPong from 1 to 0 played in reverse makes each star fade back and forth
                    // endlessly over its own duration.
                    tweens.from = 1f;
                    tweens.to = 0f;
                    tweens.duration = data._time;
                    tweens.style = UITweener.Style.PingPong;
                    tweens.PlayReverse();


                }
            }
        }
    }
}

public class SceneStarData
{
    public Vector3 _pos;
    public Vector3 _scale;
    public float _time;
    public SceneStarData()
    {

    }
    public SceneStarData(float posx, float posy, float posz, float size, float time)
    {
        _pos = new Vector3(posx, posy, posz);
        // One size value scales all three axes equally.
        _scale = new Vector3(size, size, size);
        _time = time;
    }
}
