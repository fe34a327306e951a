// Stand-in for NGUI (Tasharen's UI toolkit): UIPanel (depth, alpha, clip region), UIScrollView, SpringPanel,
// UIGrid, UICenterOnChild, UICenterOnClick and UIDragScrollView. Positions follow NGUI's rules; nothing is drawn.
using System;
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    float mAlpha = 1f;
    Vector2 mClipOffset = Vector2.zero;

    public int depth;
    public OnClippingMoved onClipMove;
    // Centre (x, y) and size (z, w) of the clip rectangle in the panel's space.
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (Mathf.Abs(mClipOffset.x - value.x) > 0.001f || Mathf.Abs(mClipOffset.y - value.y) > 0.001f)
            {
                mClipOffset = value;
                if (onClipMove != null) onClipMove(this);
            }
        }
    }

    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    // Bottom-left, top-left, top-right, bottom-right of the clip rectangle.
    public override Vector3[] localCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - 0.5f * cr.z;
            float y0 = cr.y - 0.5f * cr.w;
            float x1 = x0 + cr.z;
            float y1 = y0 + cr.w;
            return new[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    // The shift that brings the rectangle min..max inside the clip region (NGUIMath.ConstrainRect).
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        float extraX = (max.x - min.x) - (maxArea.x - minArea.x);
        float extraY = (max.y - min.y) - (maxArea.y - minArea.y);
        if (extraX > 0f) { minArea.x -= extraX; maxArea.x += extraX; }
        if (extraY > 0f) { minArea.y -= extraY; maxArea.y += extraY; }
        Vector3 offset = Vector3.zero;
        if (min.x < minArea.x) offset.x += minArea.x - min.x;
        if (max.x > maxArea.x) offset.x -= max.x - maxArea.x;
        if (min.y < minArea.y) offset.y += minArea.y - min.y;
        if (max.y > maxArea.y) offset.y -= max.y - maxArea.y;
        return offset;
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    UIPanel mPanel;

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal; }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical; }
    }

    // Bounds of the active widgets below, in the scroll view's space (NGUIMath.CalculateRelativeWidgetBounds).
    public Bounds bounds
    {
        get
        {
            bool any = false;
            Vector3 min = Vector3.zero;
            Vector3 max = Vector3.zero;
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                if (!w.enabled) continue;
                foreach (Vector3 corner in w.worldCorners)
                {
                    Vector3 v = transform.InverseTransformPoint(corner);
                    if (!any) { min = v; max = v; any = true; continue; }
                    min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                    max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
                }
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    // NGUI moves its scroll bars here; the stand-in has none.
    public void UpdateScrollbars(bool recalculateBounds)
    {
    }

    // Shows the top-left of the content (NGUI's SetDragAmount(0, 0)).
    public void ResetPosition()
    {
        UIPanel p = panel;
        if (!enabled || !gameObject.activeInHierarchy || p == null) return;
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;
        Vector4 clip = p.finalClipRegion;
        float ox = b.min.x + clip.z * 0.5f;
        float oy = b.max.y - clip.w * 0.5f;
        Vector3 pos = transform.localPosition;
        if (canMoveHorizontally) { pos.x += clip.x - ox; clip.x = ox; }
        if (canMoveVertically) { pos.y += clip.y - oy; clip.y = oy; }
        transform.localPosition = pos;
        p.clipOffset = new Vector2(clip.x - p.baseClipRegion.x, clip.y - p.baseClipRegion.y);
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p == null) return;
        Vector2 co = p.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        p.clipOffset = co;
    }
}

// Eases a panel's position to a target and moves its clip region the other way, so the content scrolls.
public class SpringPanel : MonoBehaviour
{
    Vector3 mTarget = Vector3.zero;

    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.mTarget = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        // NGUIMath.SpringLerp: one lerp of strength/1000 per millisecond.
        int ms = Mathf.RoundToInt(Mathf.Min(Time.deltaTime, 1f) * 1000f);
        float keep = (float)Math.Pow(1f - Mathf.Clamp01(strength * 0.001f), ms);
        Vector3 before = transform.localPosition;
        Vector3 after = mTarget + (before - mTarget) * keep;
        if ((after - mTarget).sqrMagnitude < 0.01f)
        {
            after = mTarget;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            co.x -= after.x - before.x;
            co.y -= after.y - before.y;
            panel.clipOffset = co;
        }
    }
}

// Lays the active children out in one row of cells from the left, as NGUI's UIGrid with its defaults (horizontal,
// cells 200 wide, no line limit, top-left pivot).
public class UIGrid : MonoBehaviour
{
    const float CellWidth = 200f;

    void Start()
    {
        Reposition();
    }

    public void Reposition()
    {
        int x = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(CellWidth * x, 0f, t.localPosition.z);
            x++;
        }
    }
}

// On a scroll view's content (the grid): springs the scroll view so that a child sits in the panel's centre.
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    const float SpringStrength = 8f;

    public OnCenterCallback onCenter;

    public void CenterOn(Transform target)
    {
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        UIPanel panel = sv != null ? sv.panel : null;
        GameObject centered = null;
        if (target != null && panel != null)
        {
            Vector3[] corners = panel.worldCorners;
            Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
            Transform panelTrans = panel.transform;
            Vector3 localOffset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelCenter);
            if (!sv.canMoveHorizontally) localOffset.x = 0f;
            if (!sv.canMoveVertically) localOffset.y = 0f;
            localOffset.z = 0f;
            SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - localOffset, SpringStrength);
            centered = target.gameObject;
        }
        if (onCenter != null) onCenter(centered);
    }
}

// A tap on an item centres it through the UICenterOnChild above it.
public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        UICenterOnChild center = GetComponentInParent<UICenterOnChild>();
        if (center != null && center.enabled) center.CenterOn(transform);
    }
}

// Type only: in NGUI it hands drags to the scroll view; the host has no drag input.
public class UIDragScrollView : MonoBehaviour
{
}
