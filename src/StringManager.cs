/*
 * Serves localized strings: InitDatas loads the JSON list json/LangString from Resources into a
 * dictionary keyed by id, and each lookup picks the entry's text for the language GameManager
 * reports, falling back to the key or a given default, then turns each literal backslash-n pair
 * into a real line break. GetResNameByString applies the same language choice to resource names.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using CommonEnum;

public class StringManager
{
    private static StringManager m_Manager;
    public string GetResNameByString(string res)
    {
        ////英文
        string EN = "_en";


        LanguageType type = GameManager.GetInstance().GetLanguageType();
        // Only English changes the name: "icon" becomes "icon_en"; Chinese, Default and every
        // other language return it unchanged.
        if (type == LanguageType.Chinese || type == LanguageType.Default)
        {
            return res;
        }
        else if (type == LanguageType.English)
        {
            return res + EN;
        }
        return res;
    }
    private Dictionary<string, LangStringData> _Datas = new Dictionary<string, LangStringData>();
    public void Clear()
    {
    }
    public string GetValueEx(string key, string defaultstr)
    {
        if (_Datas.ContainsKey(key))
        {
            LangStringData data = _Datas[key];
            if (data != null)
            {
                string text = data.GetValue();
                // A found entry with empty text falls back to the key, not to defaultstr;
                // defaultstr is used only when the key is absent or maps to null.
                if (string.IsNullOrEmpty(text))
                {
                    return GetStrByWrap(key);
                }
                return GetStrByWrap(text);
            }
        }
        return GetStrByWrap(defaultstr);
    }

    public string GetValue(string key)
    {
        if (_Datas.ContainsKey(key))
        {
            LangStringData data = _Datas[key];
            if (data != null)
            {
                string text = data.GetValue();
                if(string.IsNullOrEmpty(text))
                {
                    return GetStrByWrap(key);
                }
                return GetStrByWrap(text);
            }
        }
        return GetStrByWrap(key);

    }

    public string GetChineseValue(string key)
    {
        if (_Datas.ContainsKey(key))
        {
            LangStringData data = _Datas[key];
            if (data != null)
            {
                // The chinese field is read whatever the current language is; a null or empty
                // field is returned as is, since GetStrByWrap passes those through.
                return GetStrByWrap(data.chinese);
            }
        }
        return GetStrByWrap(key);

    }

    public string GetChineseValueEx(string key,string defaultStr)
    {
        if (_Datas.ContainsKey(key))
        {
            LangStringData data = _Datas[key];
            if (data != null)
            {
                return GetStrByWrap(data.chinese);
            }
        }
        return GetStrByWrap(defaultStr);

    }


    /// <summary>
    /// 字符转换
    /// </summary>
    private string GetStrByWrap(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        // A backslash followed by n, stored as two characters, is replaced with a real line break,
        // so stored text Line1\nLine2 shows on two lines.
        if (text.Contains("\\n"))
        {
            text = text.Replace("\\n", "\n");
        }
        return text;
    }


    public void InitDatas()
    {
        List<LangStringData> datas = TryInitDatas();
        if (datas!=null && datas.Count>0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i]!=null)
                {
                    LangStringData data = datas[i];
                    // The first entry for an id wins; later duplicates in the file, and entries
                    // already loaded by an earlier call, are not replaced.
                    if (!_Datas.ContainsKey(data.id))
                    {
                        _Datas.Add(data.id, data);
                    }
                }
            }
        }
    }


    private List<LangStringData> TryInitDatas()
    {
        //加载语言配置
        TextAsset asset = Resources.Load("json/LangString") as TextAsset;
        if (asset != null)
        {
            string json = asset.text;
            if (!string.IsNullOrEmpty(json))
            {
                return JsonMapper.ToObject<List<LangStringData>>(json);

            }
        }
        return null;
    }



    public static StringManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new StringManager();
        }
        return m_Manager;
    }
}

public class LangStringData
{
    public string id;
    public string chinese;
    public string chinese_old;
    public string english;
    public string japan;
    public string korea;
    public string spanish;
    public string france;
    public string germany;

    public string GetValue()
    {
        LanguageType type = GameManager.GetInstance().GetLanguageType();
        if(type== LanguageType.Chinese || type == LanguageType.Default)
        {
            return chinese;
        }
        else if (type == LanguageType.English)
        {
            return english;
        }
        else if (type == LanguageType.ChineseOld)
        {
            return chinese_old;
        }

        // Any other language type returns the id, so StringManager.GetValue shows that id; a null
        // english or chinese field instead makes it fall back to the key.
        return id;

    }

}
