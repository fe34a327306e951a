/*
 * Caches references to the parts of a settings panel so they can be reached through public fields
 * without searching the hierarchy again. Awake resolves each field once, by a slash-separated path
 * below this GameObject that starts at "Anchor". The paths cover two toggle groups under
 * "Anchor/yinxiao", one button each under "Anchor/language" and "Anchor/country", and a background
 * holding a close button and a title. Several fields share one path and differ only in component
 * type, so a single child node supplies its collider, scale effect, widget and listener. Nothing
 * here wires events or changes state; callers read the fields once Awake has run.
 */
using UnityEngine;

public class UISetView : MonoBehaviour
{
    /// <summary>
    /// Root of the panel; every other path in Awake starts beneath this node.
    /// </summary>
    public Transform UISet_Anchor_Transform;
    /// <summary>
    /// Despite the name, this is the node at "Anchor/yinxiao/yinyue", a sibling of the one held by
    /// Anchor_yinxiao_Transform. Both groups share one layout: a button with closed and open
    /// children, an icon and a name label.
    /// </summary>
    public Transform Anchor_yinyue_Transform;
    public BoxCollider yinyue_btn_yinyue_BoxCollider;
    public UIButtonScale yinyue_btn_yinyue_UIButtonScale;
    public UIWidget yinyue_btn_yinyue_UIWidget;
    public UIEventListener yinyue_btn_yinyue_UIEventListener;
    /// <summary>
    /// Typed UISprite despite the UITexture suffix, and so is its open counterpart; the button's
    /// two state children are kept as separate sprites.
    /// </summary>
    public UISprite btn_yinyue_closed_UITexture;
    public UISprite btn_yinyue_open_UITexture;
    public UISprite yinyue_icon_UISprite;
    public UILabel yinyue_name_UILabel;
    /// <summary>
    /// The language and country buttons get a UIButton, a sprite and a child label, but no
    /// UIEventListener, unlike the two toggles.
    /// </summary>
    public BoxCollider Anchor_btn_yuyan_BoxCollider;
    public UIButtonScale Anchor_btn_yuyan_UIButtonScale;
    public UISprite Anchor_btn_yuyan_UISprite;
    public UIButton Anchor_btn_yuyan_UIButton;
    public UILabel btn_yuyan_lab_UILabel;
    /// <summary>
    /// The background node carries both this UITexture and its own BoxCollider.
    /// </summary>
    public UITexture Anchor_bg_UITexture;
    public BoxCollider Anchor_bg_BoxCollider;
    public UISprite bg_btn_closed_UISprite;
    public BoxCollider bg_btn_closed_BoxCollider;
    public UIEventListener bg_btn_closed_UIEventListener;
    public UIButtonScale bg_btn_closed_UIButtonScale;
    public UILabel bg_title_UILabel;
    public Transform Anchor_yinxiao_Transform;
    public BoxCollider yinxiao_btn_yinxiao_BoxCollider;
    public UIButtonScale yinxiao_btn_yinxiao_UIButtonScale;
    public UIWidget yinxiao_btn_yinxiao_UIWidget;
    public UIEventListener yinxiao_btn_yinxiao_UIEventListener;
    public UISprite btn_yinxiao_closed_UITexture;
    public UISprite btn_yinxiao_open_UITexture;
    public UISprite yinxiao_icon_UISprite;
    public UILabel yinxiao_name_UILabel;
    public BoxCollider Anchor_btn_guojia_BoxCollider;
    public UIButtonScale Anchor_btn_guojia_UIButtonScale;
    public UISprite Anchor_btn_guojia_UISprite;
    public UIButton Anchor_btn_guojia_UIButton;
    public UILabel btn_guojia_lab_UILabel;

    /// <summary>
    /// Every field is reassigned here from a path lookup, so any value set in the Inspector is
    /// replaced when Unity calls Awake. A subclass that overrides this method must call
    /// base.Awake(), or these fields keep their earlier values. If a child in the prefab is renamed
    /// or moved, the matching path string must change with it.
    /// </summary>
    public virtual void Awake()
    {
        UISet_Anchor_Transform = UITools.GetChildComponent<Transform>(this.gameObject, "Anchor", false);
        Anchor_yinyue_Transform = UITools.GetChildComponent<Transform>(this.gameObject, "Anchor/yinxiao/yinyue", false);
        // Four lookups on the same btn_yinyue node each fetch a different component type. Their
        // order does not matter, because no lookup reads another's result.
        yinyue_btn_yinyue_BoxCollider = UITools.GetChildComponent<BoxCollider>(this.gameObject, "Anchor/yinxiao/yinyue/btn_yinyue", false);
        yinyue_btn_yinyue_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/yinxiao/yinyue/btn_yinyue", false);
        yinyue_btn_yinyue_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/yinxiao/yinyue/btn_yinyue", false);
        yinyue_btn_yinyue_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/yinxiao/yinyue/btn_yinyue", false);
        // The closed and open sprites sit one level deeper, as children of the button node itself.
        btn_yinyue_closed_UITexture = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/yinxiao/yinyue/btn_yinyue/closed", false);
        btn_yinyue_open_UITexture = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/yinxiao/yinyue/btn_yinyue/open", false);
        yinyue_icon_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/yinxiao/yinyue/icon", false);
        yinyue_name_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/yinxiao/yinyue/name", false);
        // All the lookups for the language button share the path "Anchor/language/btn_yuyan"; its
        // label is the child "lab".
        Anchor_btn_yuyan_BoxCollider = UITools.GetChildComponent<BoxCollider>(this.gameObject, "Anchor/language/btn_yuyan", false);
        Anchor_btn_yuyan_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/language/btn_yuyan", false);
        Anchor_btn_yuyan_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/language/btn_yuyan", false);
        Anchor_btn_yuyan_UIButton = UITools.GetChildComponent<UIButton>(this.gameObject, "Anchor/language/btn_yuyan", false);
        btn_yuyan_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/language/btn_yuyan/lab", false);
        // The background group is resolved between the two toggle groups, so the order in Awake
        // does not follow the tree.
        Anchor_bg_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/bg", false);
        Anchor_bg_BoxCollider = UITools.GetChildComponent<BoxCollider>(this.gameObject, "Anchor/bg", false);
        bg_btn_closed_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/bg/btn_closed", false);
        bg_btn_closed_BoxCollider = UITools.GetChildComponent<BoxCollider>(this.gameObject, "Anchor/bg/btn_closed", false);
        bg_btn_closed_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/bg/btn_closed", false);
        bg_btn_closed_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/bg/btn_closed", false);
        bg_title_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/bg/title", false);
        // Second toggle group, at "Anchor/yinxiao/yinxiao"; its lookups mirror the yinyue block
        // above path for path.
        Anchor_yinxiao_Transform = UITools.GetChildComponent<Transform>(this.gameObject, "Anchor/yinxiao/yinxiao", false);
        yinxiao_btn_yinxiao_BoxCollider = UITools.GetChildComponent<BoxCollider>(this.gameObject, "Anchor/yinxiao/yinxiao/btn_yinxiao", false);
        yinxiao_btn_yinxiao_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/yinxiao/yinxiao/btn_yinxiao", false);
        yinxiao_btn_yinxiao_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/yinxiao/yinxiao/btn_yinxiao", false);
        yinxiao_btn_yinxiao_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/yinxiao/yinxiao/btn_yinxiao", false);
        btn_yinxiao_closed_UITexture = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/yinxiao/yinxiao/btn_yinxiao/closed", false);
        btn_yinxiao_open_UITexture = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/yinxiao/yinxiao/btn_yinxiao/open", false);
        yinxiao_icon_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/yinxiao/yinxiao/icon", false);
        yinxiao_name_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/yinxiao/yinxiao/name", false);
        // The country button mirrors the language button: the same four component types plus a
        // child label named "lab".
        Anchor_btn_guojia_BoxCollider = UITools.GetChildComponent<BoxCollider>(this.gameObject, "Anchor/country/btn_guojia", false);
        Anchor_btn_guojia_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/country/btn_guojia", false);
        Anchor_btn_guojia_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/country/btn_guojia", false);
        Anchor_btn_guojia_UIButton = UITools.GetChildComponent<UIButton>(this.gameObject, "Anchor/country/btn_guojia", false);
        btn_guojia_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/country/btn_guojia/lab", false);
    }
}
