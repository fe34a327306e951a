/*
 * Loads json/ConstValue from Resources into a string dictionary keyed by id and serves typed
 * lookups from it through one lazily created instance. InitDatas must run before the getters;
 * until then the table is empty and every getter returns its default. Each getter goes through
 * TryGetValue, then parses with the invariant culture so that "1.5" reads the same on any device
 * locale.
 */
using UnityEngine;
using System.Globalization;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Game settings table (json/ConstValue): one string value per key, read as int, float, string or
/// vector. Every getter returns the caller's default when the key is absent or does not parse.
/// </summary>
public class ConstValueDataManager
{
    private static ConstValueDataManager m_Manager;

    private Dictionary<string, string> _Dic = new Dictionary<string, string>();

    /// <summary>
    /// The first row wins for a duplicate id; calling again adds only new ids.
    /// </summary>
    public void InitDatas()
    {
        List<ConstValueData> datas = TryInitDatas();
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                ConstValueData data = datas[i];
                // Rows with a null or empty id are skipped; a row with a null value is stored, but
                // TryGetValue then reports it as absent.
                if (data != null && !string.IsNullOrEmpty(data.id) && !_Dic.ContainsKey(data.id))
                {
                    _Dic.Add(data.id, data.value);
                }
            }
        }
    }

    List<ConstValueData> TryInitDatas()
    {
        TextAsset txtAsset = Resources.Load("json/ConstValue") as TextAsset;
        if (txtAsset != null)
        {
            string jsonData = txtAsset.text;
            if (!string.IsNullOrEmpty(jsonData))
            {
                return JsonMapper.ToObject<List<ConstValueData>>(jsonData);
            }
        }
        // A missing asset or empty text gives null, which leaves the table unchanged.
        return null;
    }

    private bool TryGetValue(string key, out string value)
    {
        value = null;
        // The null key is checked first because Dictionary.TryGetValue throws
        // ArgumentNullException on a null key.
        if (key == null || !_Dic.TryGetValue(key, out value))
        {
            return false;
        }
        return value != null;
    }

    public int GetIntValueEx(string key, int defaultValue)
    {
        string value;
        int result;
        // Trim lets " 12 " parse as 12; "12.5" fails the integer style and yields the default.
        if (TryGetValue(key, out value) && int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return defaultValue;
    }

    public float GetFloatValueEx(string key, float defaultValue)
    {
        string value;
        float result;
        if (TryGetValue(key, out value) && float.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return defaultValue;
    }

    public string GetStringValueEx(string key, string defaultValue)
    {
        string value;
        if (TryGetValue(key, out value))
        {
            return value;
        }
        return defaultValue;
    }

    /// <summary>
    /// The value is "x,y,z".
    /// </summary>
    public Vector3 GetVector3ValueEx(string key, Vector3 defaultValue)
    {
        string value;
        // Only the comma count is checked here: "1,2" gives the default, while "a,b,c" passes on
        // to ClientTools.
        if (TryGetValue(key, out value) && value.Split(',').Length == 3)
        {
            return ClientTools.GetVector3ByString(value);
        }
        return defaultValue;
    }

    public static ConstValueDataManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new ConstValueDataManager();
        }
        return m_Manager;
    }
}

public class ConstValueData
{
    public string id;//键
    public string value;//值
}
