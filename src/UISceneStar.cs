/*
 * Places twinkling star sprites at fixed positions. Awake hides the template child and parses a
 * built-in list into SceneStarData. Start takes one cached copy per star, positions and scales it,
 * and starts a ping-pong alpha tween that runs for the star's time. The list is parsed only in
 * Awake, so a change to it affects only new instances.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UISceneStar : MonoBehaviour
{
    private Transform _Item;

    private Transform _Parent;


    /// <summary>
    /// Parsed stars, filled in Awake and read in Start.
    /// </summary>
    List<SceneStarData> _List = new List<SceneStarData>();

    private List<GameObject> _Items = new List<GameObject>();
    private void Awake()
    {
        _Item = UITools.GetChildComponent<Transform>(gameObject, "item");
        _Parent = transform;
        UITools.setActive(_Item, false);
        _Items.Clear();
        _List.Clear();
        // The cleared list is dropped and replaced by the new one that GetList returns.
        _List = GetList();
    }

    private SceneStarData GetStarDataByString(string pos)
    {
        // Null or empty text gives null, so GetList skips it; any other text yields a star.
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
        string[] fields = pos.Split(new char[] { ',' });
        if (fields != null && fields.Length >= 5)
        {
            float.TryParse(fields[0], NumberStyles.Float, CultureInfo.InvariantCulture, out posx);
            float.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out posy);
            float.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out posz);
            float.TryParse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture, out size);
            float.TryParse(fields[4], NumberStyles.Float, CultureInfo.InvariantCulture, out time);
        }
        return new SceneStarData(posx, posy, posz, size, time);
    }

    public List<SceneStarData> GetList()
    {
        // Entries are split on ';' and fields on ','. The first entry puts a star at (-244, -135,
        // 0) with scale 0.7 and a time of 1 second.
        string starList = "-244,-135,0,0.7,1;-110,358,0,0.6,2;-260,426,0,0.8,1;-314,466,0,1,2;-284,492,0,0.6,1;-180,492,0,0.4,2;-90,526,0,0.4,1;146,462,0,0.7,2;250,462,0,1,1;226,398,0,1,2;212,196,0,1,1";
        
        List<SceneStarData> list = new List<SceneStarData>();
        if (!string.IsNullOrEmpty(starList))
        {
            string[] entries = starList.Split(new char[] { ';' });
            if (entries != null && entries.Length > 0)
            {
                for (int i = 0; i < entries.Length; i++)
                {
                    string pos = entries[i];
                    // Empty entries, such as one after a trailing ';', are skipped.
                    if (!string.IsNullOrEmpty(pos))
                    {
                        SceneStarData data = GetStarDataByString(pos);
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
        // Every pooled star is hidden first; only those taken again below are set active.
        UITools.HideAllItems(_Items);

        int starCount = 0;

        if (_List != null && _List.Count > 0)
        {
            for (int i = 0; i < _List.Count; i++)
            {
                SceneStarData data = _List[i];
                if (data != null)
                {
                    starCount++;
                    GameObject star = UITools.GetOneCached(_Items, _Parent.gameObject, _Item.gameObject);
                    UITools.setActive(star, true);
                    UITools.SetTransformPosition(star, data._pos);
                    UITools.SetTransformScale(star, data._scale);
                    // Rotation is reset because a cached copy is reused as it is.
                    UITools.SetTransformRotation(star, Vector3.zero);
                    TweenAlpha tween = star.GetComponent<TweenAlpha>();
                    if (tween == null)
                    {
                        tween = star.AddComponent<TweenAlpha>();
                    }
                    // Fades between full and zero opacity back and forth, each leg lasting _time,
                    // so a star with time 2 takes 2 seconds per leg; PlayReverse starts the cycle
                    // in the reverse direction.
                    tween.from = 1f;
                    tween.to = 0f;
                    tween.duration = data._time;
                    tween.style = UITweener.Style.PingPong;
                    tween.PlayReverse();


                }
            }
        }
    }
}

/// <summary>
/// Holds one star's position, uniform scale and tween time; the empty constructor leaves all three
/// at zero.
/// </summary>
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
        // size is applied to all three axes, so 0.7 gives (0.7, 0.7, 0.7).
        _scale = new Vector3(size, size, size);
        _time = time;
    }
}
