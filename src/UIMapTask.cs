/*
 * Lists a map's tasks as rows cloned from a hidden template under Grid, reusing cached rows
 * between calls. With only a task list, each row shows its task text. When progress data is also
 * given, each row is matched to its progress by _Id and also shows a star state and a value.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMapTask : MonoBehaviour
{
    UIGrid _UIGrid;
    Transform _UIItem;
    List<GameObject> _Items = new List<GameObject>();

    #region Life Cycle
    void Awake()
    {
        _UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Grid", false);
        _UIItem = UITools.GetChildComponent<Transform>(gameObject, "Grid/taskItem", false);
        UITools.setActive(_UIItem, false);
    }
    #endregion

    /// <summary>
    /// A null datas selects the plain row form. An empty datas list still uses the progress form,
    /// and every row then gets -1.
    /// </summary>
    public void SetData(List<ItemDataStruct> list, List<ItemDataStruct> datas = null)
    {
        UITools.HideAllItems(_Items);
        UITools.setActive(_UIItem, false);
        int itemsCount = 0;
        if (list != null && list.Count > 0 && _UIGrid != null && _UIItem != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    itemsCount++;
                    GameObject go = UITools.GetOneCached(_Items, _UIGrid.gameObject, _UIItem.gameObject);
                    UITools.setActive(go, true);
                    UIMapTaskItem script = go.GetComponent<UIMapTaskItem>();
                    if (script == null)
                    {
                        script = go.AddComponent<UIMapTaskItem>();
                    }
                    if (script != null)
                    {
                        if (datas == null)
                        {
                            script.SetData(list[i]);
                        }
                        else
                        {
                            // Example: task _Id 3 with a progress entry of _Id 3 and _Num 2 gives
                            // cur = 2. No match leaves -1, and the first match wins.
                            int cur = -1;
                            if (datas != null && datas.Count > 0)
                            {
                                for (int j = 0; j < datas.Count; j++)
                                {
                                    if (datas[j] != null && datas[j]._Id == list[i]._Id)
                                    {
                                        cur = datas[j]._Num;
                                        break;
                                    }
                                }
                            }
                            script.SetData(list[i], cur);
                        }
                    }
                }
            }
            // Repositioned once after all rows. An empty or null list leaves the old rows hidden
            // and skips repositioning.
            UITools.GridReposition(_UIGrid);
        }
    }
}
