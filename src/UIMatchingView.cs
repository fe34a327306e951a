/*
 * Caches references to the NGUI widgets of a list panel under Anchor: a background texture, a
 * close button, a scroll view holding a grid with one item template, and a separate drag area.
 * Awake assigns every public field through UITools.GetChildComponent with a fixed path below this
 * GameObject, and other scripts read the fields afterwards. The item's name, desc and menpiao
 * labels are children of that template.
 */
using UnityEngine;

public class UIMatchingView : MonoBehaviour
{

    /// <summary>
    /// The field is named UIMapMatching_Anchor_Transform while the class is UIMatchingView; it
    /// holds the Transform of the Anchor child, as the lookup in Awake shows.
    /// </summary>
    public UnityEngine.Transform UIMapMatching_Anchor_Transform;
    public UITexture Anchor_Texture_UITexture;
    public UnityEngine.BoxCollider Anchor_Texture_BoxCollider;
    public UISprite Anchor_btn_closed_UISprite;
    public UnityEngine.BoxCollider Anchor_btn_closed_BoxCollider;
    public UIEventListener Anchor_btn_closed_UIEventListener;
    public UIButtonScale Anchor_btn_closed_UIButtonScale;
    /// <summary>
    /// The panel and scroll view sit on the same Anchor/ScrollView object, with the Grid nested
    /// under it, so the grid's items move inside that panel.
    /// </summary>
    public UIPanel Anchor_ScrollView_UIPanel;
    public UIScrollView Anchor_ScrollView_UIScrollView;
    public UIGrid ScrollView_Grid_UIGrid;
    /// <summary>
    /// Despite the UISprite suffix, this field is declared and looked up as a UITexture, so code
    /// reading it gets a UITexture.
    /// </summary>
    public UITexture Grid_item_UISprite;
    public UIEventListener Grid_item_UIEventListener;
    public UIButtonScale Grid_item_UIButtonScale;
    public UIDragScrollView Grid_item_UIDragScrollView;
    public UnityEngine.BoxCollider Grid_item_BoxCollider;
    public UILabel item_name_UILabel;
    public UILabel item_desc_UILabel;
    public UILabel item_menpiao_UILabel;
    /// <summary>
    /// Anchor/DragScrollView is a sibling of ScrollView rather than a child of it, with its own
    /// widget, collider and UIDragScrollView.
    /// </summary>
    public UIWidget Anchor_DragScrollView_UIWidget;
    public UnityEngine.BoxCollider Anchor_DragScrollView_BoxCollider;
    public UIDragScrollView Anchor_DragScrollView_UIDragScrollView;

    /// <summary>
    /// Runs once when Unity loads the object and overwrites every field, including any Inspector
    /// assignment; a subclass override of this virtual method must call base.Awake() for these
    /// lookups to happen.
    /// </summary>
    public virtual void Awake()
    {
        this.UIMapMatching_Anchor_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor", false);
        this.Anchor_Texture_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/Texture", false);
        this.Anchor_Texture_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/Texture", false);
        this.Anchor_btn_closed_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/btn_closed", false);
        this.Anchor_btn_closed_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/btn_closed", false);
        this.Anchor_btn_closed_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/btn_closed", false);
        this.Anchor_btn_closed_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/btn_closed", false);
        this.Anchor_ScrollView_UIPanel = UITools.GetChildComponent<UIPanel>(this.gameObject, "Anchor/ScrollView", false);
        this.Anchor_ScrollView_UIScrollView = UITools.GetChildComponent<UIScrollView>(this.gameObject, "Anchor/ScrollView", false);
        this.ScrollView_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(this.gameObject, "Anchor/ScrollView/Grid", false);
        this.Grid_item_UISprite = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.Grid_item_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.Grid_item_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.Grid_item_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.Grid_item_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/ScrollView/Grid/item", false);
        this.item_name_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/ScrollView/Grid/item/name", false);
        this.item_desc_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/ScrollView/Grid/item/desc", false);
        this.item_menpiao_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/ScrollView/Grid/item/menpiao", false);
        this.Anchor_DragScrollView_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/DragScrollView", false);
        this.Anchor_DragScrollView_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/DragScrollView", false);
        this.Anchor_DragScrollView_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/DragScrollView", false);
    }
}
