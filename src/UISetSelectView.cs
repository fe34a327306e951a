/*
 * Caches references to the widgets of a dialog under Anchor: a background, two buttons (quxiao and
 * queding) each with a Label child, and a scroll view whose Grid centres on a child, holding one
 * item template plus a select sprite. Awake assigns every public field by
 * UITools.GetChildComponent with a fixed path below this GameObject, and other scripts then read
 * them.
 */
using UnityEngine;

public class UISetSelectView : MonoBehaviour
{

    public UnityEngine.Transform UISetSelect_Anchor_Transform;
    /// <summary>
    /// Unlike the other views, the background here is a UISprite with a UIDragScrollView and
    /// collider rather than a UITexture.
    /// </summary>
    public UISprite Anchor_bg_UISprite;
    public UIDragScrollView Anchor_bg_UIDragScrollView;
    public UnityEngine.BoxCollider Anchor_bg_BoxCollider;
    /// <summary>
    /// The quxiao and queding buttons share the same component set (sprite, collider, event
    /// listener, button scale) and each has its own Label child.
    /// </summary>
    public UISprite Anchor_btn_quxiao_UISprite;
    public UnityEngine.BoxCollider Anchor_btn_quxiao_BoxCollider;
    public UIEventListener Anchor_btn_quxiao_UIEventListener;
    public UIButtonScale Anchor_btn_quxiao_UIButtonScale;
    public UILabel btn_quxiao_Label_UILabel;
    public UISprite Anchor_btn_queding_UISprite;
    public UnityEngine.BoxCollider Anchor_btn_queding_BoxCollider;
    public UIEventListener Anchor_btn_queding_UIEventListener;
    public UIButtonScale Anchor_btn_queding_UIButtonScale;
    public UILabel btn_queding_Label_UILabel;
    public UIPanel Anchor_ScrollView_UIPanel;
    public UIScrollView Anchor_ScrollView_UIScrollView;
    public UIGrid ScrollView_Grid_UIGrid;
    /// <summary>
    /// UICenterOnChild on the Grid is the NGUI component that springs the scroll view so the
    /// nearest child sits at its centre once a drag ends.
    /// </summary>
    public UICenterOnChild ScrollView_Grid_UICenterOnChild;
    public UIWidget Grid_item_UIWidget;
    public UnityEngine.BoxCollider Grid_item_BoxCollider;
    public UIDragScrollView Grid_item_UIDragScrollView;
    public UIEventListener Grid_item_UIEventListener;
    /// <summary>
    /// UICenterOnClick centres the scroll view on this item when it is clicked, working with the
    /// Grid's UICenterOnChild above it.
    /// </summary>
    public UICenterOnClick Grid_item_UICenterOnClick;
    public UILabel item_lab_UILabel;
    /// <summary>
    /// The select sprite is a child of ScrollView next to Grid, not one of the grid's children, so
    /// the grid's layout does not position it.
    /// </summary>
    public UISprite ScrollView_select_UISprite;

    /// <summary>
    /// Unity calls this once on load; it replaces every field value, Inspector ones included, and a
    /// subclass overriding it must call base.Awake() to get these references.
    /// </summary>
    public virtual void Awake()
    {
        this.UISetSelect_Anchor_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor", false);
        this.Anchor_bg_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/bg", false);
        this.Anchor_bg_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/bg", false);
        this.Anchor_bg_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/bg", false);
        this.Anchor_btn_quxiao_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/btn_quxiao", false);
        this.Anchor_btn_quxiao_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/btn_quxiao", false);
        this.Anchor_btn_quxiao_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/btn_quxiao", false);
        this.Anchor_btn_quxiao_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/btn_quxiao", false);
        this.btn_quxiao_Label_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/btn_quxiao/Label", false);
        this.Anchor_btn_queding_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/btn_queding", false);
        this.Anchor_btn_queding_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/btn_queding", false);
        this.Anchor_btn_queding_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/btn_queding", false);
        this.Anchor_btn_queding_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/btn_queding", false);
        this.btn_queding_Label_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/btn_queding/Label", false);
        this.Anchor_ScrollView_UIPanel = UITools.GetChildComponent<UIPanel>(this.gameObject, "Anchor/ScrollView", false);
        this.Anchor_ScrollView_UIScrollView = UITools.GetChildComponent<UIScrollView>(this.gameObject, "Anchor/ScrollView", false);
        this.ScrollView_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(this.gameObject, "Anchor/ScrollView/Grid", false);
        this.ScrollView_Grid_UICenterOnChild = UITools.GetChildComponent<UICenterOnChild>(this.gameObject, "Anchor/ScrollView/Grid", false);
        this.Grid_item_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.Grid_item_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.Grid_item_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.Grid_item_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.Grid_item_UICenterOnClick = UITools.GetChildComponent<UICenterOnClick>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.item_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/ScrollView/Grid/item/lab", false);
        this.ScrollView_select_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/select", false);
    }
}
