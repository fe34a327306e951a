// Stand-in for NGUI (Tasharen's UI toolkit): the widgets (UIRect, UIWidget, UIBasicSprite, UILabel, UISprite,
// UITexture). Nothing is drawn: each widget keeps what it is set to.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    public abstract Vector3[] localCorners { get; }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] corners = localCorners;
            for (int i = 0; i < 4; i++) corners[i] = transform.TransformPoint(corners[i]);
            return corners;
        }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    // NGUI re-applies the rect's anchors to other rects here; the stand-in keeps no anchors.
    public void UpdateAnchors()
    {
    }
}

public class UIWidget : UIRect
{
    Color mColor = Color.white;
    int mWidth = 100;
    int mHeight = 100;

    public int depth;
    public bool autoResizeBoxCollider;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; if (autoResizeBoxCollider) ResizeCollider(); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; if (autoResizeBoxCollider) ResizeCollider(); }
    }

    // Share of the size that lies left of / below the pivot: NGUI's default centre pivot, which the game keeps.
    public Vector2 pivotOffset
    {
        get { return new Vector2(0.5f, 0.5f); }
    }

    // Bottom-left, top-left, top-right, bottom-right, in the widget's own space.
    public override Vector3[] localCorners
    {
        get
        {
            Vector2 pv = pivotOffset;
            float x0 = -pv.x * mWidth;
            float y0 = -pv.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    // Fits the object's BoxCollider to the widget's rectangle.
    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        Vector3[] corners = localCorners;
        box.center = (corners[0] + corners[2]) * 0.5f;
        box.size = new Vector3(mWidth, mHeight, 0f);
    }

    // Snaps the position to whole units and resets the scale, as NGUI does for widgets without art.
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        Vector3 ls = transform.localScale;
        transform.localScale = new Vector3(ls.x < 0f ? -1f : 1f, ls.y < 0f ? -1f : 1f, 1f);
    }
}

public class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public class UISprite : UIBasicSprite
{
    public string spriteName = "";
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}
