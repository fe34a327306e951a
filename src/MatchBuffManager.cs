/*
 * Builds the buff table a racer uses and turns it back into strings for a recorded run.
 * convertBuffStrArr writes the same "type,value" form that initMatchBuff reads. Both use the
 * invariant culture, so decimal values survive any device locale.
 */
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// The buffs a car races with. A recorded run carries them as "type,value" strings.
/// </summary>
public class MatchBuffManager
{
    private static MatchBuffManager m_Manager;

    /// <summary>
    /// With no strings (the player's own car) the buffs are the player's bought levels.
    /// </summary>
    public Dictionary<BUFF_TYPE, BuffBar> initMatchBuff(string[] buffArr)
    {
        Dictionary<BUFF_TYPE, BuffBar> dict = new Dictionary<BUFF_TYPE, BuffBar>();
        if (buffArr == null)
        {
            List<BuffInfo> infos = BuffManager.GetInstance().GetInfos();
            for (int i = 0; i < infos.Count; i++)
            {
                // Buff infos whose GetData is null are skipped, so they add no entry.
                BuffData data = infos[i].GetData();
                if (data != null)
                {
                    // A repeated type overwrites the earlier entry, so the last one wins.
                    dict[(BUFF_TYPE)infos[i].type] = new BuffBar(infos[i].type, data.value);
                }
            }
            return dict;
        }
        for (int i = 0; i < buffArr.Length; i++)
        {
            if (string.IsNullOrEmpty(buffArr[i]))
            {
                continue;
            }
            // "3,1.5" gives type 3 with value 1.5, while "3" or "3,x" is dropped. An integer with
            // no BUFF_TYPE member is still cast and kept.
            string[] parts = buffArr[i].Split(',');
            int type;
            float value;
            if (parts.Length == 2 && int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out type)
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                dict[(BUFF_TYPE)type] = new BuffBar(type, value);
            }
        }
        return dict;
    }

    public string[] convertBuffStrArr(Dictionary<BUFF_TYPE, BuffBar> buffDict)
    {
        List<string> list = new List<string>();
        if (buffDict != null)
        {
            foreach (BuffBar bar in buffDict.Values)
            {
                // The cast writes the numeric type, which initMatchBuff parses back. The entries
                // come out in the dictionary's enumeration order.
                list.Add(string.Format(CultureInfo.InvariantCulture, "{0},{1}", (int)bar.bufType, bar.bufVal));
            }
        }
        return list.ToArray();
    }

    public static MatchBuffManager getInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new MatchBuffManager();
        }
        return m_Manager;
    }
}
