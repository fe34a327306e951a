/*
 * Fills one column of a grid with count cells, cloned from the hidden child "item" through
 * UITools.GetOneCached. Each cell gets a UIGMToolsOneItem, which is added when missing, and is
 * told its row, column and direction. Its content then either resets to empty or reloads from
 * UIGMToolsManager's stored data for that cell.
 */
using UnityEngine;
using CommonEnum;
using CommonDelegate;
using System.Collections.Generic;
public class UIGMToolsItems : MonoBehaviour
{
    private UIGrid _Grid;
    private Transform _Item;
    public List<GameObject> _Items = new List<GameObject>();
    int index = 0;
    private DirectionType _Type;
    void Awake()
    {
        _Item = UITools.GetChildComponent<Transform>(gameObject, "item");
        UITools.setActive(_Item, false);
        _Grid = gameObject.GetComponent<UIGrid>();
    }

    public void SetData(int column, int count, DirectionType type, bool isclear)
    {
        // index and the object name are set before the _Item check, so getIndex returns the column
        // even when no template exists.
        index = column;
        _Type = type;
        gameObject.name = column + "";
        if (_Item == null) return;
        if (_Grid != null && _Item != null)
        {
            UITools.HideAllItems(_Items);
            // Rows are numbered from 1, so count 0 builds no cells. HideAllItems first hides every
            // previously shown cell, so cells beyond the new count stay hidden.
            for (int i = 1; i <= count; i++)
            {
                GameObject go = UITools.GetOneCached(_Items, _Grid.gameObject, _Item.gameObject);
                UITools.setActive(go, true);
                UIGMToolsOneItem item = go.GetComponent<UIGMToolsOneItem>();
                if (item == null)
                {
                    item = go.AddComponent<UIGMToolsOneItem>();
                }
                if (item != null)
                {
                    item.InitData(i, column, _Type);
                    if (isclear)
                    {
                        // Clearing writes an empty string with the manager's current color and
                        // passes isSave false, so the manager's stored data is left untouched.
                        item.UpdateData("", UIGMToolsManager.GetInstance()._ColorId, true, false);
                    }
                    else
                    {
                        GMToolsData data = UIGMToolsManager.GetInstance().GetOneData(_Type, item._rowIndex, item._columnIndex);
                        string datastr = "";
                        // A cell with no stored data shows an empty string with color id 1.
                        int colorid = 1;
                        if (data != null)
                        {
                            datastr = data.input;
                            colorid = data.colorId;
                        }
                        
                        item.SetData(datastr, colorid, true, false);
                    }
                }
                // The grid is repositioned once per cell inside the loop, so layout is refreshed
                // after every added row.
                UITools.GridReposition(_Grid);
            }
        }
    }

    public int getIndex()
    {
        return index;
    }
}
