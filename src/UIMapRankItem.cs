/*
 * Fills one ranking row with rank, country, name and time, each wrapped in NGUI [RRGGBB]text[-]
 * color markup. The player's own row uses a different color value from the others.
 */
using UnityEngine;

public class UIMapRankItem : MonoBehaviour
{

    public void SetData(PlayerRankData data)
    {
        UILabel _rank = UITools.GetChildComponent<UILabel>(gameObject, "rank", false);
        UILabel _guojia = UITools.GetChildComponent<UILabel>(gameObject, "guojia", false);
        UILabel _name = UITools.GetChildComponent<UILabel>(gameObject, "name", false);
        UILabel _time = UITools.GetChildComponent<UILabel>(gameObject, "time", false);
        string rankStr = "";
        int rank = data.GetRank();
        // A rank of 0 or below shows the localized not-ranked text. Example: rank 7 shows "7".
        if (rank <= 0)
        {
            rankStr = StringManager.GetInstance().GetValueEx("txt_weishangbang", "未上榜");
        }
        else
        {
            rankStr = string.Format("{0}", rank);
        }
        string colorStr = "FFFFFF";
        if (data.IsMyself())
        {
            colorStr = "FFF04E";
        }
        UITools.SetLabText(_guojia, string.Format("[{0}]{1}[-]", colorStr, data.GetGuoJia()));
        UITools.SetLabText(_name, string.Format("[{0}]{1}[-]", colorStr, data.GetName()));
        UITools.SetLabText(_time, string.Format("[{0}]{1}[-]", colorStr, data.GetTimeStr()));
        UITools.SetLabText(_rank, string.Format("[{0}]{1}[-]", colorStr, rankStr));

    }
}
