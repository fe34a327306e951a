// Stand-in for NGUI (Tasharen's UI toolkit): the LoopScrollView add-on, a list on a UIScrollView. It builds a row
// from the template "item" under its grid for each data entry and hands each row to the init callback. The host
// cannot scroll, so no row is recycled: every entry keeps its row. It builds with the game, whose LoopItemObject
// the rows are.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoopScrollView : MonoBehaviour
{
    Action<LoopItemObject, object> mOnItemInit;
    bool mHorizontal;

    public List<LoopItemObject> itemsList = new List<LoopItemObject>();

    public void InitCallback(Action<LoopItemObject, object> onItemInit, bool horizontal)
    {
        mOnItemInit = onItemInit;
        mHorizontal = horizontal;
    }

    // Rows are stacked by their widgets' sizes, after the callback has set them.
    public void Init(List<object> datas, bool resetPosition)
    {
        UIGrid grid = GetComponentInChildren<UIGrid>(true);
        Transform parent = grid != null ? grid.transform : transform;
        Transform template = parent.Find("item");
        if (template == null)
        {
            Debug.LogError("LoopScrollView: no item template under " + parent.name);
            return;
        }
        // The rows are laid out here, not by the grid.
        if (grid != null) grid.enabled = false;

        while (itemsList.Count > datas.Count)
        {
            LoopItemObject extra = itemsList[itemsList.Count - 1];
            itemsList.RemoveAt(itemsList.Count - 1);
            Destroy(extra.widget.gameObject);
        }
        while (itemsList.Count < datas.Count)
        {
            GameObject go = NGUITools.AddChild(parent.gameObject, template.gameObject);
            LoopItemObject item = new LoopItemObject();
            item.widget = go.GetComponent<UIWidget>();
            if (item.widget == null) item.widget = go.AddComponent<UIWidget>();
            itemsList.Add(item);
        }

        float offset = 0f;
        for (int i = 0; i < datas.Count; i++)
        {
            LoopItemObject item = itemsList[i];
            item.dataIndex = i;
            item.widget.gameObject.SetActive(true);
            if (mOnItemInit != null) mOnItemInit(item, datas[i]);
            UIWidget w = item.widget;
            Vector2 pv = w.pivotOffset;
            if (mHorizontal)
            {
                w.transform.localPosition = new Vector3(offset + pv.x * w.width, 0f, 0f);
                offset += w.width;
            }
            else
            {
                w.transform.localPosition = new Vector3(0f, -offset - (1f - pv.y) * w.height, 0f);
                offset += w.height;
            }
        }

        if (resetPosition)
        {
            UIScrollView sv = GetComponent<UIScrollView>();
            if (sv != null) sv.ResetPosition();
        }
    }
}
