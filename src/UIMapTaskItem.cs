/*
 * Fills one task row with text from ClientTools. When progress is given, it also sets a star
 * sprite and a value text.
 */
using UnityEngine;

public class UIMapTaskItem : MonoBehaviour
{
    
    public void SetData(ItemDataStruct data)
    {
        UITools.SetLabText(UITools.GetChildComponent<UILabel>(gameObject, "lab", false), ClientTools.GetMapTaskStr(data));
    }
    public void SetData(ItemDataStruct data, int cur)
    {
        SetData(data);
       
        UISprite _UI_star= UITools.GetChildComponent<UISprite>(gameObject, "star", false);
        string _spriteName;
        // Task _Id 1 always gets xing_1. Other tasks get xing_1 once cur reaches the task's _Num,
        // and xing_2 below it; for example, cur 2 of 3 gives xing_2.
        if (data._Id == 1)
        {
            _spriteName = "xing_1";
        }
        else
        {
            if (cur < data._Num)
            {
                _spriteName = "xing_2";
            }
            else
            {
                _spriteName = "xing_1";
            }
        }
        UITools.setSpriteName(_UI_star, _spriteName, false);

        UILabel _desc = UITools.GetChildComponent<UILabel>(gameObject, "desc", false);
        if (_desc != null)
        {
            UITools.SetLabText(_desc, ClientTools.GetMapTaskValueStr(data, cur));
        }

    }
}
