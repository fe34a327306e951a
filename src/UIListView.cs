/*
 * Shows a long list inside an NGUI scroll view with a bounded pool of item instances: dataCount
 * holds how many logical rows exist, and each live UIListItem holds the row index that decides its
 * position through GetPosition. AddItem, AddNodeItem and Insert raise dataCount and call
 * AddInstance, which shifts existing indices and takes instances from mCache or clones mPrefabTem
 * under mItemParent until maxInstanceCount is reached. On every clip move, WrapContent measures
 * each live item against the panel centre and hands any item beyond the extents a row index from
 * the other end, then re-sorts mChildren by index. MoveToStart, MoveTo, MoveToEnd and Move shift
 * the transform and the clip offset by opposite amounts and reassign item indices for the new
 * window. CacheComponent must run before the layout methods, because they rely on mTran, mPanel
 * and mScrollView.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(UIPanel)), RequireComponent(typeof(UIScrollView))]
public class UIListView : MonoBehaviour
{
    /// <summary>
    /// Returns the pixel size of a row along the scroll axis; when dynamicItemSize is set,
    /// GetPosition sums it over earlier rows and GetTotalSize adds it for the last row.
    /// </summary>
    public delegate int ItemSizeDelegate(int index);

    public ItemSizeDelegate onGetItemSize;
    /// <summary>
    /// When true, positions are running sums of per-row sizes rather than a fixed grid, and
    /// FreshPositionEx becomes active.
    /// </summary>
    public bool dynamicItemSize; 
    /// <summary>
    /// Hidden measuring copy of the template, created once by GetInstance; GetPosition sets its
    /// index to each earlier row in turn to read GetWidthOrHeight, then sets it back to -1.
    /// </summary>
    public GameObject mDynamicSizeItem;


    /// <summary>
    /// Step along the scroll axis for single-line layouts and the line step in grids; itemWidth is
    /// the step across lines when mRowCount is above 1.
    /// </summary>
    public int itemSize = 100;
    public int itemWidth = 100;
    /// <summary>
    /// Items per line across the scroll axis; any value above 1 switches GetPosition and GetExtents
    /// to grid arithmetic.
    /// </summary>
    public int mRowCount = 1;
    public int maxInstanceCount = 10;
    [HideInInspector]
    public Vector3 mChangedWidthOrHeight = Vector3.zero;
    public GameObject mPrefabTem;
    public Transform mItemParent;
    public bool resetParentPos;
    [HideInInspector]
    [SerializeField]
    protected int dataCount = 0;
    /// <summary>
    /// Live instances, re-sorted by index after most changes so that the first and last entries
    /// bound the visible window.
    /// </summary>
    protected List<UIListItem> mChildren = new List<UIListItem>();
    /// <summary>
    /// Hidden recycled items; GetInstance takes from the end, so the item recycled last is reused
    /// first.
    /// </summary>
    protected List<UIListItem> mCache = new List<UIListItem>();
    public GetInfoFunc mGetInfoFunc = null;

    public CommonDelegate.VoidDelegate mScrollViewMoveToEnd = null;
    /// <summary>
    /// Total count compared against each live index plus one in OnTrySendToEndMess; it is kept
    /// apart from dataCount.
    /// </summary>
    public int mAllListCount = 0;

    /// <summary>
    /// Sets the end-of-list callback and the count it is compared against together.
    /// </summary>
    public void SetScrollViewMoveToEndFunc(CommonDelegate.VoidDelegate func,int count)
    {
        mScrollViewMoveToEnd = func;
        mAllListCount = count;
    }
    public delegate object GetInfoFunc(int index);
    public void SetGetInfoFunc(GetInfoFunc func)
    {
        mGetInfoFunc = func;
    }
    //接受参数列表
    public object GetInfo(int index)
    {
        if (mGetInfoFunc != null)
        {
            return mGetInfoFunc(index);
        }
        return null;
    }
    public int GetCount()
    {
        return dataCount;
    }


    protected Transform mTran;
    protected UIScrollView mScrollView;
    protected UIPanel mPanel;
    protected Vector3 mOriginPos;
    public UIPanel uiPanel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = gameObject.GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    /// <summary>
    /// Returns the live item showing this row, or null when no live item has that index or the
    /// matching item is inactive in the hierarchy.
    /// </summary>
    public UIListItem GetCurCanSeeScript(int index)
    {
        UIListItem itemBase = null;
        for (int i = 0; i < mChildren.Count; ++i)
        {
            if (mChildren[i].index == index)
            {
                if (!mChildren[i].gameObject.activeInHierarchy)
                {
                    break;
                }
                itemBase = mChildren[i];
                break;
            }
        }
        return itemBase;
    }

    /// <summary>
    /// Subtracted from the panel centre in WrapContent so that distances are measured in the space
    /// the items are placed in.
    /// </summary>
    protected Vector3 parentPos
    {
        get
        {
            if (mItemParent == null)
            {
                return Vector3.zero;
            }
            return mItemParent.localPosition;
        }
    }

    /// <summary>
    /// Guards CacheComponent so that mOriginPos records only the first local position, which the
    /// later scroll methods treat as the start.
    /// </summary>
    private bool mFirstCache = false;

    void Start()
    {
        // Components are cached first because WrapContent reads mPanel and mTran straight away.
        CacheComponent();
        WrapContent();
        if (mScrollView != null)
            mScrollView.GetComponent<UIPanel>().onClipMove = new UIPanel.OnClippingMoved(OnMove);
        if (mPrefabTem != null)
        {
            mPrefabTem.SetActive(false);
        }
        // Runs only for vertical movement and moves the item parent's y to the top edge of the
        // base clip region; for example, clip y 0 with height 400 puts the parent at y 200.
        if (resetParentPos && mItemParent != null && mPanel != null && mScrollView != null
            && mScrollView.movement != UIScrollView.Movement.Horizontal
            && mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            Vector3 parentPos = mItemParent.localPosition;
            parentPos.y = mPanel.baseClipRegion.y + mPanel.baseClipRegion.w / 2;
            mItemParent.localPosition = parentPos;
        }
    }

    /// <summary>
    /// Virtual hook run on every clipping move; subclasses can override it to change when wrapping
    /// happens.
    /// </summary>
    protected virtual void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    //relpace all items by new position
    public void FreshPosition()
    {
        UIListItem item = null;
        for (int i = 0; i < GetChildInstanceCount(); i++)
        {
            item = mChildren[i];
            if (item != null)
            {
                item.tran.localPosition = GetPosition(item.index);
            }
        }
        //recheck position now
        WrapContent();
    }

    /// <summary>
    /// Used only when dynamicItemSize is set: it shifts items after the given row by
    /// mChangedWidthOrHeight instead of re-summing sizes. With (0,-20,0), every later item's y
    /// rises by 20.
    /// </summary>
    public void FreshPositionEx(int index)
    {
        if (dynamicItemSize)
        {
            UIListItem item = null;
            for (int i = 0; i < GetChildInstanceCount(); i++)
            {
                item = mChildren[i];
                if (item != null && item.index > index)
                {
                    item.tran.localPosition -= mChangedWidthOrHeight;
                }
            }
            //recheck position now
            WrapContent();
        }
    }

    private void CacheComponent()
    {
        if (mFirstCache)
        {
            return;
        }
        mTran = transform;
        mOriginPos = mTran.localPosition;
        if (mScrollView == null)
        {
            mScrollView = gameObject.GetComponent<UIScrollView>();
        }
        if (mPanel == null)
        {
            mPanel = gameObject.GetComponent<UIPanel>();
        }
        mFirstCache = true;
    }


    //wrap content logic
    public void WrapContent()
    {
        float extents = this.GetExtents();
        // Calculate the min and max Y coordinates that should be allowed
        Vector3[] corners = mPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = mTran.InverseTransformPoint(v);
            corners[i] = v;
        }
        // Move the item in the direction it should go
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f) - parentPos;
        bool allWithinRange = true;
        UIListItem t = null;
        float distance = 0f;
        for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
            t = mChildren[i];
            distance = GetDistance(t, center);
            if (distance > extents)
            {
                if (mScrollView.movement == UIScrollView.Movement.Horizontal)
                {
                    ChangeToFront(t, ref allWithinRange);
                }
                else if (mScrollView.movement == UIScrollView.Movement.Vertical)
                {
                    ChangeToBack(t, ref allWithinRange);
                }
            }
            else if (distance < -extents)
            {
                if (mScrollView.movement == UIScrollView.Movement.Horizontal)
                {
                    ChangeToBack(t, ref allWithinRange);
                }
                else if (mScrollView.movement == UIScrollView.Movement.Vertical)
                {
                    ChangeToFront(t, ref allWithinRange);
                }
            }
            mChildren.Sort(SortByIndex);
        }
        // allWithinRange turns false when an item sits at a data boundary and cannot move; the
        // scroll view then restricts within the panel so it springs back at the list ends.
        mScrollView.restrictWithinPanel = !allWithinRange;
        mChildren.Sort(SortByIndex);

        // 是否需要通知到底部消息
        OnTrySendToEndMess();
    }

    /// <summary>
    /// Calls the end callback when the constrain offset is non-trivial (squared length above 0.1)
    /// with negative y and some live item shows the row whose index plus one equals mAllListCount.
    /// It has no guard between calls, so it can fire on every clip move while both conditions hold.
    /// </summary>
    private void OnTrySendToEndMess()
    {
        if (mScrollViewMoveToEnd == null)
        {
            return;
        }
        if (mScrollView == null)
        {
            return;
        }
        Bounds b = mScrollView.bounds;
        Vector3 co = mScrollView.panel.CalculateConstrainOffset(b.min, b.max);
        if (!mScrollView.canMoveHorizontally) co.x = 0f;
        if (!mScrollView.canMoveVertically) co.y = 0f;
        bool isOutRange = false;
        if (co.sqrMagnitude > 0.1f  && co.y < 0)
        {
            isOutRange = true;
        }
        else
        {
            isOutRange = false;
        }
        
        bool isLastInMax = false;
        List<UIListItem> children = GetChildren();
        if (children != null && children.Count > 0)
        {
            for (int i = 0; i < children.Count; ++i)
            {
                if (children[i] == null)
                {
                    continue;
                }
                if (children[i].index + 1 == mAllListCount)
                {
                    isLastInMax = true;
                    break;
                }
            }
        }
        if (isOutRange)
        {
            if (isLastInMax)
            {
                if (mScrollViewMoveToEnd != null)
                {
                    mScrollViewMoveToEnd();
                }
            }
        }
    }

    /// <summary>
    /// Vertical-only visibility pass: it measures each item from the panel centre, tries a trial
    /// position shifted by a full pool span when the item lies outside the extents, and offsets the
    /// result by clip offset and transform. It never writes positions back, and only toggles
    /// activity against a band one itemSize wider than the clip. Items being pressed are left
    /// untouched.
    /// </summary>
    protected void WrapContentDynamic()
    {
        // Calculate the min and max Y coordinates that should be allowed
        Vector3[] corners = mPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = transform.InverseTransformPoint(v);
            corners[i] = v;
        }

        float minY = corners[0].y - itemSize;
        float maxY = corners[2].y + itemSize;

        // Move the item in the direction it should go
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

        // If the list is off, the items should be moved by at least 1 item so they fall into rows
        float extents = itemSize * mRowCount * 0.5f;
        float expExtents = extents * 2f;

        for (int i = 0; i < mChildren.Count; ++i)
        {
            if (mChildren[i] == null)
            {
                continue;
            }
            Transform t = mChildren[i].transform;
            float distance = t.localPosition.y - center.y;

            // The item is too far away, time to recycle
            if (distance < -extents)
            {
                Vector3 pos = t.localPosition;
                pos.y += expExtents;
                distance = pos.y - center.y;
            }
            else if (distance > extents)
            {
                Vector3 localPosition = t.localPosition;
                localPosition.y -= expExtents;
                distance = localPosition.y - center.y;
            }

            distance += mPanel.clipOffset.y - transform.localPosition.y;
            if (!UICamera.IsPressed(t.gameObject))
            {
                NGUITools.SetActive(t.gameObject, distance > minY && distance < maxY);
            }
        }
    }

    /// <summary>
    /// Gives the item the row just before the lowest live index when that index is above 0.
    /// Otherwise GetChildrenFront looks for a gap below the item's own index, and if none exists
    /// the item stays put and the wrap is marked as not complete.
    /// </summary>
    protected virtual void ChangeToFront(UIListItem item, ref bool allWithinRange)
    {
        // First, attempt to find a child that's still within the panel
        int index = GetMinInstanceIndex();
        if (index > 0)
        {
            item.index = index - 1;
            item.tran.localPosition = GetPosition(item.index);
            item.OnInitItem();
            return;
        }

        // No estimates available -- probably didn't allocate enough children
        int childrenMinIndex = GetChildrenFront(item.index);
        if (childrenMinIndex < item.index)
        {
            item.index = childrenMinIndex;
            item.tran.localPosition = GetPosition(item.index);
            item.OnInitItem();
        }
        else
        {
            allWithinRange = false;
        }
    }

    /// <summary>
    /// Mirror of ChangeToFront: takes the row after the highest live index while it is below
    /// dataCount, otherwise looks for a gap above the item's index through GetChildrenBack.
    /// </summary>
    protected virtual void ChangeToBack(UIListItem item, ref bool allWithinRange)
    {
        // First, attempt to find a child that's still within the panel
        int index = GetMaxInstanceIndex();
        if (index + 1 < dataCount)
        {
            item.index = index + 1;
            item.tran.localPosition = GetPosition(item.index);
            item.OnInitItem();
            return;
        }

        // No estimates available -- probably didn't allocate enough children
        int childrenMaxIndex = GetChildrenBack(item.index);
        if (childrenMaxIndex > item.index)
        {
            item.index = childrenMaxIndex;
            item.tran.localPosition = GetPosition(item.index);
            item.OnInitItem();
        }
        else
        {
            allWithinRange = false;
        }
    }

    // get min child item index(sort up)
    public int GetChildrenFront(int itemIndex)
    {
        if (mChildren.Count < 1)
        {
            return itemIndex;
        }
        List<UIListItem> tempItems = new List<UIListItem>();
        for (int i = 0; i < mChildren.Count; ++i)
        {
            tempItems.Add(mChildren[i]);
        }
        tempItems.Sort(SortByIndex);
        if (mChildren[tempItems.Count - 1] == null)
        {
            return itemIndex;
        }

        int min = itemIndex;
        for (int i = 0; i < tempItems.Count; ++i)
        {
            if (tempItems[i] == null) continue;
            if (tempItems[i].index <= min)
                min = tempItems[i].index + 1;
        }
        if (min < itemIndex) return min;
        return itemIndex;
    }

    public List<UIListItem> GetChildren()
    {
        return mChildren;
    }

    //get max child item index (sort down)
    public int GetChildrenBack(int itemIndex)
    {
        if (mChildren.Count < 1)
        {
            return itemIndex;
        }

        List<UIListItem> tempItems = new List<UIListItem>();
        for (int i = 0; i < mChildren.Count; ++i)
        {
            tempItems.Add(mChildren[i]);
        }
        tempItems.Sort(SortByIndex);

        if (tempItems[0] == null)
        {
            return itemIndex;
        }

        int max = itemIndex;
        for (int i = tempItems.Count - 1; i >= 0; --i)
        {
            UIListItem temp = tempItems[i];
            if (temp == null) continue;
            if (temp.index >= max)
                max = temp.index - 1;
        }
        if (max > itemIndex) return max;
        return itemIndex;
    }

    /// <summary>
    /// Clears the content of each item before recycling all of them; MoveToStart then runs with an
    /// empty pool, which only resets the transform and clip offset to the origin.
    /// </summary>
    public virtual void Clear()
    {
        dataCount = 0;
        for (int i = 0, imax = mChildren.Count; i < imax; i++)
        {
            if (mChildren[i] != null)
            {
                mChildren[i].Clear();
            }
        }
        // Walked backward because Recycle removes the item from mChildren. Items go to mCache for
        // reuse instead of being destroyed.
        for (int i = mChildren.Count; i > 0; --i)
        {
            Recycle(mChildren[i - 1]);
        }
        mChildren.Clear();
        MoveToStart();
    }

    //update item
    public void ChangeItem(int index)
    {
        for (int i = 0; i < mChildren.Count; ++i)
        {
            UIListItem item = mChildren[i];
            if (item.index == index)
            {
                item.OnInitItem();
                break;
            }
        }
    }

    //update all items
    public void ChangeAllItem()
    {
        for (int i = 0; i < mChildren.Count; ++i)
        {
            mChildren[i].OnInitItem();
        }
    }

    /// <summary>
    /// Changes only the count; instances and positions are left as they are until a later
    /// FreshPosition or WrapContent.
    /// </summary>
    public void UpdataDatasCount(int count)
    {
        dataCount = count;
    }

    /// <summary>
    /// Appends count rows after the current last row. AddInstance adds instances only up to the
    /// pool limit, and only items whose index falls in the new range get repositioned. Example:
    /// with dataCount 3 and count 2, items get indices 3 and 4 and dataCount becomes 5.
    /// </summary>
    public void AddItem<T>(int count = 1, bool moveEnd = false) where T : UIListItem
    {
        CacheComponent();

        if (count < 1)
        {
            return;
        }

        AddInstance<T>(count, dataCount);

        dataCount += count;
        mChildren.Sort(SortByIndex);
        for (int i = 0, imax = mChildren.Count; i < imax; i++)
        {
            UIListItem item = mChildren[i];
            if (item != null && item.index >= dataCount - count)
            {
                item.tran.localPosition = GetPosition(item.index);
            }
        }
        // move to freshest item
        if (moveEnd)
            MoveToEnd();
    }

    /// <summary>
    /// Appends one row like AddItem but repositions every live item, and does not call
    /// CacheComponent first.
    /// </summary>
    public void AddNodeItem<T>() where T : UIListItem
    {
        AddInstance<T>(1, dataCount);
        dataCount++;
        mChildren.Sort(SortByIndex);
        for (int i = 0; i < mChildren.Count; i++)
        {
            UIListItem item = mChildren[i];
            if (item != null)
            {
                item.tran.localPosition = GetPosition(item.index);
            }
        }
    }

    //remove item
    public void RemoveItem(int index)
    {
        if (index < 0 || index >= dataCount)
        {
            return;
        }

        int minIndex = GetMinInstanceIndex();
        int maxIndex = GetMaxInstanceIndex();

        //destory list
        for (int i = mChildren.Count; i > 0; --i)
        {
            UIListItem item = mChildren[i - 1];
            if (item == null)
            {
                continue;
            }
            if (item.index == index)
            {
                if (dataCount - 1 > maxIndex)
                {
                    item.index = maxIndex;
                    item.tran.localPosition = GetPosition(item.index);
                }
                else if (minIndex > 0)
                {
                    item.index = minIndex - 1;
                    item.tran.localPosition = GetPosition(item.index);
                }
                else
                {
                    Recycle(item);
                }
            }
            else if (item.index > index)
            {
                item.index -= 1;
                item.tran.localPosition = GetPosition(item.index);
            }
        }
        mChildren.Sort(SortByIndex);
        for (int i = 0, imax = mChildren.Count; i < imax; i++)
        {
            UIListItem item = mChildren[i];
            //重置位置
            if (item != null && item.index >= index && item.index == 0)
            {
                item.tran.localPosition = Vector3.zero;
            }
        }
        dataCount -= 1;
        WrapContent();
    }

    //insert item
    public void Insert<T>(int index, int count = 1) where T : UIListItem
    {
        if (index < 0 || index >= dataCount)
        {
            return;
        }
        AddInstance<T>(count, index);
        dataCount += count;

        mChildren.Sort(SortByIndex);
        for (int i = 0; i < mChildren.Count; i++)
        {
            UIListItem item = mChildren[i];
            if (item != null && item.index >= index)
            {
                item.tran.localPosition = GetPosition(item.index);
            }
        }
    }

    /// <summary>
    /// A non-immediate call springs the panel back to mOriginPos without reassigning indices. An
    /// immediate call moves each item outside [0, itemCount) to itemCount - i - 1. Example: indices
    /// 7,8,9 become 2,1,0 and then sort to 0,1,2.
    /// </summary>
    public void MoveToStart(bool immediately = true)
    {
        if (mTran == null)
        {
            return;
        }
        if (!immediately)
        {
            SpringPanel sp =
            SpringPanel.Begin(gameObject, mOriginPos, 13f);
            sp.strength = 8f;
        }
        else
        {
            int itemCount = mChildren.Count;
            for (int i = 0, imax = itemCount; i < imax; i++)
            {
                if (mChildren[i].index < i || mChildren[i].index >= itemCount)
                {
                    mChildren[i].index = itemCount - i - 1;
                    mChildren[i].tran.localPosition = GetPosition(mChildren[i].index);
                }
            }
            mChildren.Sort(SortByIndex);
            // Moving the transform by shift and the clip offset by the opposite amount keeps the
            // panel's visible area fixed on screen while the content scrolls.
            Vector3 shift = mOriginPos - mTran.localPosition;
            mTran.localPosition += shift;
            SpringPanel.Begin(gameObject, mOriginPos, 0);
            Vector2 offset = mPanel.clipOffset;
            offset.x -= shift.x;
            offset.y -= shift.y;
            mPanel.clipOffset = offset;
        }
    }

    //move to index (0-max)
    public void MoveTo(int index, bool immediately = true)
    {
        int itemCount = mChildren.Count;
        if (index <= 0)
        {
            MoveToStart(immediately);
            return;
        }
        else if (index >= dataCount - 1)
        {
            MoveToEnd(immediately);
            return;
        }
        Vector3 gap = Vector3.zero;
        if (!immediately)
        {
            // Span of rows 0..index-1 including the last one's size, so the spring brings row
            // index up to the panel origin.
            gap = GetTotalSize(0, index);
            SpringPanel sp =
            SpringPanel.Begin(gameObject, mOriginPos - gap, 13f);
            sp.strength = 8f;
        }
        else
        {
            // Immediate path: shift is the span through row index minus the current scroll offset.
            // If that is less than one viewport the call returns, otherwise one viewport is taken
            // off so the row lands at the far edge. Example: vertical, itemSize 100, index 9, clip
            // height 400, at origin: shift.y -1000 becomes -600.
            gap = GetTotalSize(0, index + 1);
            Vector3 shift = gap - (mOriginPos - mTran.localPosition);
            if (mScrollView.movement == UIScrollView.Movement.Horizontal)
            {
                if (Math.Abs(shift.x) < mPanel.baseClipRegion.z)
                {
                    return;
                }
                else
                {
                    shift.x -= mPanel.baseClipRegion.z;
                }
            }
            else if (mScrollView.movement == UIScrollView.Movement.Vertical)
            {
                if (Math.Abs(shift.y) < mPanel.baseClipRegion.w)
                {
                    return;
                }
                else
                {
                    shift.y += mPanel.baseClipRegion.w;
                }
            }
            mTran.localPosition -= shift;
            SpringPanel.Begin(gameObject, mTran.localPosition, 0);
            Vector2 offset = mPanel.clipOffset;
            offset.x += shift.x;
            offset.y += shift.y;
            mPanel.clipOffset = offset;

            // Window of live rows that ends at index; with 5 items and index 9 it is 5..9. Items
            // outside it take rows counted down from the top of the window, by their place in
            // mChildren.
            int minRealIndex = index - itemCount < 1 ? 0 : index - itemCount + 1;
            int maxRealIndex = minRealIndex == 0 ? itemCount : index;
            mScrollView.UpdateScrollbars(false);
            for (int i = itemCount; i > 0; --i)
            {
                UIListItem item = mChildren[i - 1];
                if (item == null)
                {
                    continue;
                }
                if (item.index < minRealIndex || item.index > maxRealIndex)
                {
                    item.index = maxRealIndex - (i - 1);
                    item.tran.localPosition = GetPosition(item.index);
                }
            }
            mChildren.Sort(SortByIndex);
        }
    }

    //move to end
    public void MoveToEnd(bool immediately = true)
    {
        // Full span of all rows; the same one-viewport test skips the move when the whole content
        // already fits.
        Vector3 gap = GetTotalSize(0, 0);
        Vector3 shift = gap - (mOriginPos - mTran.localPosition);
        if (mScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            if (Math.Abs(shift.x) < mPanel.baseClipRegion.z)
            {
                return;
            }
            else
            {
                shift.x -= mPanel.baseClipRegion.z;
            }
        }
        else if (mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            if (Math.Abs(shift.y) < mPanel.baseClipRegion.w)
            {
                return;
            }
            else
            {
                shift.y += mPanel.baseClipRegion.w;
            }
        }
        if (!immediately)
        {
            SpringPanel sp =
            SpringPanel.Begin(gameObject, mTran.localPosition - shift, 13f);
            sp.strength = 8f;
        }
        else
        {
            // Only the immediate path gives the pool the last itemCount rows; the spring path
            // leaves that to WrapContent as the panel moves.
            int itemCount = mChildren.Count;
            int minRealIndex = dataCount - itemCount;
            int maxRealIndex = dataCount - 1;
            for (int i = itemCount; i > 0; --i)
            {
                UIListItem item = mChildren[i - 1];
                if (item == null)
                {
                    continue;
                }
                if (item.index < minRealIndex || item.index > maxRealIndex)
                {
                    item.index = maxRealIndex - (i - 1);
                    item.tran.localPosition = GetPosition(item.index);
                }
            }
            mChildren.Sort(SortByIndex);
            mTran.localPosition -= shift;
            SpringPanel.Begin(gameObject, mTran.localPosition, 0);
            Vector2 offset = mPanel.clipOffset;
            offset.x += shift.x;
            offset.y += shift.y;
            mPanel.clipOffset = offset;
        }
    }

    /// <summary>
    /// Ascending comparison by row index.
    /// </summary>
    protected int SortByIndex(UIListItem left, UIListItem right)
    {
        return left.index.CompareTo(right.index);
    }

    //add instance
    protected void AddInstance<T>(int count, int index) where T : UIListItem
    {
        if (mPrefabTem == null || mItemParent == null || count <= 0)
        {
            return;
        }

        if (mChildren.Count >= maxInstanceCount)
        {
            int instanceIndex = mChildren.Count - 1;
            if (index <= mChildren[instanceIndex].index)
            {
                mChildren[instanceIndex].index = index;
            }
            for (int i = 0; i < instanceIndex; i++)
            {
                UIListItem item = mChildren[i];
                if (item == null)
                {
                    continue;
                }
                if (item.index >= index)
                {
                    item.index += 1;
                }
            }
            AddInstance<T>(count - 1, index + 1);
            return;
        }

        // add 1 for all existing data
        for (int i = 0, imax = mChildren.Count; i < imax; i++)
        {
            UIListItem item = mChildren[i];
            if (item == null)
            {
                continue;
            }
            if (item.index >= index)
            {
                item.index += 1;
            }
        }
        // instance
        T instance = GetInstance<T>();
        if (instance == null)
        {
            Debug.LogError("ExUIListView GetInstance error");
            return;
        }
        instance.index = index;
        mChildren.Add(instance);
        //instance next index
        AddInstance<T>(count - 1, index + 1);
    }

    /// <summary>
    /// Dynamic mode sums the sizes of all earlier rows, so each call costs time proportional to
    /// index; without onGetItemSize it relies on mDynamicSizeItem, which GetInstance creates. Fixed
    /// mode uses a grid. Example: vertical, mRowCount 3, itemWidth 120, itemSize 100, index 7 gives
    /// x 120 and y -200.
    /// </summary>
    protected virtual Vector3 GetPosition(int index)
    {
        if (index < 0 || index >= dataCount)
        {
            return Vector3.zero;
        }
        if (dynamicItemSize)
        {
            int totalHeight = 0;
            if (onGetItemSize != null)
            {
                for (int i = 0; i < index; i++)
                {
                    totalHeight += onGetItemSize(i);
                }
            }
            else
            {
                UIListItem tempItemScript = null;
                tempItemScript = mDynamicSizeItem.GetComponent<UIListItem>();
                if (tempItemScript != null)
                {
                    for (int i = 0; i < index; ++i)
                    {
                        tempItemScript.index = i;
                        totalHeight += tempItemScript.GetWidthOrHeight();
                    }
                    tempItemScript.index = -1;
                }
            }
            if (mScrollView == null)
            {
                mScrollView = gameObject.GetComponent<UIScrollView>();
            }
            if (mScrollView.movement == UIScrollView.Movement.Horizontal)
            {
                return new Vector3(totalHeight, 0, 0);
            }
            else if (mScrollView.movement == UIScrollView.Movement.Vertical)
            {
                return new Vector3(0, -totalHeight, 0);
            }
        }

        if (mScrollView == null)
        {
            return Vector3.zero;
        }

        if (mScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            // Unary minus binds before % and /, and C# remainder and integer division keep the
            // sign of the dividend, so these equal the negated column or line offsets.
            return mRowCount > 1 ? new Vector3((index / mRowCount) * itemWidth, -index % mRowCount * itemSize, 0) :
                new Vector3(index * itemSize, 0, 0);
        }
        else if (mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            return mRowCount > 1 ? new Vector3((index % mRowCount) * itemWidth, -index / mRowCount * itemSize, 0) :
                new Vector3(0, -index * itemSize, 0);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Returns -1 for an empty pool.
    /// </summary>
    public int GetMaxInstanceIndex()
    {
        if (mChildren.Count < 1)
        {
            return -1;
        }
        int max = -1;
        for (int i = 0; i < mChildren.Count; ++i)
        {
            if (mChildren[i].index > max)
            {
                max = mChildren[i].index;
            }
        }
        return max;
    }

    /// <summary>
    /// Starts from dataCount, so the result is capped at dataCount, and it returns -1 for an empty
    /// pool.
    /// </summary>
    public int GetMinInstanceIndex()
    {
        if (mChildren.Count < 1)
        {
            return -1;
        }

        int min = dataCount;
        for (int i = 0; i < mChildren.Count; ++i)
        {
            if (mChildren[i].index < min)
            {
                min = mChildren[i].index;
            }
        }
        return min;
    }

    /// <summary>
    /// Half the length covered by the pool, which WrapContent treats as the allowed distance from
    /// the centre. Partly filled lines round up: 7 items with mRowCount 3 and itemSize 100 give 3
    /// lines, so 150. A non-positive mRowCount counts each item as its own line.
    /// </summary>
    protected virtual float GetExtents()
    {
        float extents = 0f;
        if (dynamicItemSize)
        {
            for (int i = 0; i < mChildren.Count; ++i)
            {
                extents += (0.5f * mChildren[i].GetWidthOrHeight());
            }
            return extents;
        }
        switch (mScrollView.movement)
        {
            case UIScrollView.Movement.Horizontal:
                if (mRowCount > 0)
                {
                    if (mChildren.Count % mRowCount == 0)
                    {
                        extents = itemWidth * (mChildren.Count / mRowCount) * 0.5f;
                    }
                    else
                    {
                        extents = itemWidth * (mChildren.Count / mRowCount + 1) * 0.5f;
                    }

                }
                else
                {
                    extents = itemWidth * mChildren.Count * 0.5f;
                }
                break;
            case UIScrollView.Movement.Vertical:
                if (mRowCount > 0)
                {
                    if (mChildren.Count % mRowCount == 0)
                    {
                        extents = itemSize * (mChildren.Count / mRowCount) * 0.5f;
                    }
                    else
                    {
                        extents = itemSize * (mChildren.Count / mRowCount + 1) * 0.5f;
                    }
                }
                else
                {
                    extents = itemSize * mChildren.Count * 0.5f;
                }
                break;
        }
        return extents;
    }

    /// <summary>
    /// Signed offset of the item from the centre along the scroll axis; any other movement mode
    /// gives 0, so nothing wraps.
    /// </summary>
    protected float GetDistance(UIListItem item, Vector3 center)
    {
        float difference = 0f;
        switch (mScrollView.movement)
        {
            case UIScrollView.Movement.Horizontal:
                difference = item.tran.localPosition.x - center.x;
                break;
            case UIScrollView.Movement.Vertical:
                difference = item.tran.localPosition.y - center.y;
                break;
        }
        return difference;
    }

    /// <summary>
    /// Hides the item and stores it for reuse without destroying it or changing its parent; index
    /// -1 marks it as outside the data.
    /// </summary>
    protected void Recycle(UIListItem item)
    {
        if (item == null)
        {
            return;
        }
        item.gameObject.SetActive(false);
        item.gameObject.name = "cache";
        item.index = -1;
        if (mChildren.Contains(item))
        {
            mChildren.Remove(item);
        }
        mCache.Add(item);
    }

    /// <summary>
    /// A cached entry that is null or not a T is dropped, and a fresh clone is made instead. Items
    /// reused from the cache return early, so isDynamicItemSize and mListParent are set only on new
    /// clones.
    /// </summary>
    protected T GetInstance<T>() where T : UIListItem
    {
        T t = default(T);

        if (mCache.Count > 0)
        {
            int cacheIndex = mCache.Count - 1;
            if (mCache[cacheIndex] != null)
            {
                t = mCache[cacheIndex] as T;
            }
            mCache.RemoveAt(cacheIndex);
            if (t != null)
            {
                t.gameObject.SetActive(true);
                return t;
            }
        }

        GameObject go = GameObject.Instantiate(mPrefabTem) as GameObject;
        go.SetActive(true);
        Transform trans = go.transform;
        trans.parent = mItemParent;
        trans.localPosition = Vector3.zero;
        trans.localEulerAngles = Vector3.zero;
        trans.localScale = Vector3.one;
        t = go.AddComponent<T>();
        // Creates the hidden measuring copy on the first fresh clone made in dynamic mode.
        if (dynamicItemSize && mDynamicSizeItem == null)
        {
            mDynamicSizeItem = GameObject.Instantiate(mPrefabTem) as GameObject;
            mDynamicSizeItem.name = "dynamic";
            mDynamicSizeItem.transform.SetParent(mPrefabTem.transform.parent); 
            T sizeItem = mDynamicSizeItem.AddComponent<T>();
            sizeItem.isDynamicItemSize = dynamicItemSize;
            sizeItem.mListParent = this;

            UITools.setActive(mDynamicSizeItem, false);

        }
        
        t.isDynamicItemSize = dynamicItemSize;
        t.mListParent = this;
        return t;
    }

    /// <summary>
    /// Distance from row index to the far edge of row endIndex-1, where endIndex is dataCount
    /// unless length is positive and index + length is below dataCount. Vertical sizes are
    /// negative. Example: single line, itemSize 100, dataCount 10, (0,0) gives (0,-1000).
    /// </summary>
    public Vector3 GetTotalSize(int index, int length = 0)
    {
        Vector3 size = Vector3.zero;
        int endIndex = dataCount;
        if (length > 0 && index + length < dataCount)
        {
            endIndex = index + length;
        }
        Vector3 pos = GetPosition(index);
        size = GetPosition(endIndex - 1) - pos;

        if (mScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            if (dynamicItemSize)
            {
                if (onGetItemSize != null)
                {
                    size.x += onGetItemSize(endIndex - 1);
                }
                else
                {
                    size.x += itemWidth;
                }
            }
            else
            {
                size.x += mRowCount > 1 ? itemWidth : itemSize;
            }
        }
        else if (mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            if (dynamicItemSize)
            {
                if (onGetItemSize != null)
                {
                    size.y -= onGetItemSize(endIndex - 1);
                }
                else
                {
                    size.y -= itemSize;
                }
            }
            else
            {
                size.y -= itemSize;
            }
        }
        return size;
    }

    public int GetChildInstanceCount()
    {
        return mChildren.Count;
    }
    /// <summary>
    /// Indexes mChildren by position in the pool, not by row, and returns null when out of range or
    /// of another type.
    /// </summary>
    public T GetInstance<T>(int index) where T : UIListItem
    {
        if (index < 0 || index >= mChildren.Count)
        {
            return null;
        }
        return mChildren[index] as T;
    }

    public void ResetPosition()
    {
        if (mScrollView != null)
        {
            mScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Scrolls by num rows and falls back to MoveToStart or MoveToEnd at the ends. Both axes step
    /// by itemWidth, and the list is not re-sorted afterwards. Example: live 3..7 with num 2 gives
    /// window 5..9, and the entries showing 3 and 4 become 9 and 8.
    /// </summary>
    public void Move(int num)
    {
        int min = GetMinInstanceIndex();
        if (min + num <= 0)
        {
            MoveToStart();
            return;
        }
        int max = GetMaxInstanceIndex();
        if (max >= dataCount - num)
        {
            MoveToEnd();
            return;
        }
        Vector2 gap = Vector2.zero;
        if (mScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            gap += new Vector2(num * itemWidth, 0);
        }
        else if (mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            gap -= new Vector2(0, num * itemWidth);
        }
        mTran.localPosition -= new Vector3(gap.x, gap.y, 0);
        SpringPanel.Begin(gameObject, mTran.localPosition, 0);
        mPanel.clipOffset += gap;
        min += num;
        max += num;
        for (int i = mChildren.Count; i > 0; --i)
        {
            UIListItem item = mChildren[i - 1];
            if (item == null)
            {
                continue;
            }
            if (item.index < min || item.index > max)
            {
                item.index = max - (i - 1);
                item.tran.localPosition = GetPosition(item.index);
            }
        }
    }

    /// <summary>
    /// Converts the world point into this panel's local space and returns the floored horizontal
    /// distance to the panel's top-right local corner, or 0 without a panel.
    /// </summary>
    public int ToRightDistance(Vector3 worldPos)
    {
        if (mPanel == null)
        {
            return 0;
        }
        //panel相对worldpos的坐标
        Vector3 pos = mTran.InverseTransformPoint(worldPos);
      
        return Mathf.FloorToInt(mPanel.localCorners[2].x - pos.x);
    }
}
