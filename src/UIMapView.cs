/*
 * Collects the NGUI components of a map screen by looking each one up in Awake, under this
 * object's hierarchy, with a slash-separated path. Under Anchor it finds a backdrop texture, a
 * close button in top_left, a scroll view whose grid holds an item with a label, four star groups
 * and a lock sprite, a drag area, and a star counter in top_center. A mask node sits beside Anchor
 * at the root. Only the path strings tie this class to the prefab's layout.
 */
using UnityEngine;

/// <summary>
/// Must be attached to the screen's root object, because every lookup path in Awake starts from
/// this.gameObject.
/// </summary>
public class UIMapView : MonoBehaviour
{
    public UnityEngine.Transform UIMap_Anchor_Transform;

    public UITexture Anchor_Texture_UITexture;

    public UnityEngine.BoxCollider Anchor_Texture_BoxCollider;

    public UISprite Anchor_btn_closed_UISprite;

    public UnityEngine.BoxCollider Anchor_btn_closed_BoxCollider;

    public UIEventListener Anchor_btn_closed_UIEventListener;

    public UIButtonScale Anchor_btn_closed_UIButtonScale;

    public UIPanel Anchor_ScrollView_UIPanel;

    public UIScrollView Anchor_ScrollView_UIScrollView;

    public UIGrid ScrollView_Grid_UIGrid;

    /// <summary>
    /// The one item node under the grid, which also carries the event listener, button scale, drag
    /// component and collider held in the next four fields.
    /// </summary>
    public UISprite Grid_item_UISprite;

    public UIEventListener Grid_item_UIEventListener;

    public UIButtonScale Grid_item_UIButtonScale;

    public UIDragScrollView Grid_item_UIDragScrollView;

    public UnityEngine.BoxCollider Grid_item_BoxCollider;

    public UILabel item_Label_UILabel;

    /// <summary>
    /// Each starN group under the item is a Transform with sprite children. The star3 group's
    /// children are star1, star2 and star3.
    /// </summary>
    public UnityEngine.Transform item_star3_Transform;

    public UISprite star3_star1_UISprite;

    public UISprite star3_star2_UISprite;

    public UISprite star3_star3_UISprite;

    public UnityEngine.Transform item_star2_Transform;

    public UISprite star2_star1_UISprite;

    public UISprite star2_star2_UISprite;

    public UISprite star2_star3_UISprite;

    public UnityEngine.Transform item_star1_Transform;

    public UISprite star1_star1_UISprite;

    public UISprite star1_star2_UISprite;

    public UISprite star1_star3_UISprite;

    /// <summary>
    /// The star4 group's lookup paths are star1, star2 and star4, so its third field is named
    /// star4_star4 rather than star4_star3.
    /// </summary>
    public UnityEngine.Transform item_star4_Transform;

    public UISprite star4_star1_UISprite;

    public UISprite star4_star2_UISprite;

    public UISprite star4_star4_UISprite;

    public UISprite item_lock_UISprite;

    public UIWidget ScrollView_Container_UIWidget;

    /// <summary>
    /// A separate DragScrollView node under Anchor, outside the ScrollView, whose widget, collider
    /// and UIDragScrollView fill these three fields.
    /// </summary>
    public UIWidget Anchor_DragScrollView_UIWidget;

    public UnityEngine.BoxCollider Anchor_DragScrollView_BoxCollider;

    public UIDragScrollView Anchor_DragScrollView_UIDragScrollView;

    public UISprite Anchor_star_UISprite;

    public UISprite star_icon_UISprite;

    public UILabel star_num_UILabel;

    /// <summary>
    /// The mask node is looked up at the root path mask, not under Anchor, and the next two fields
    /// are its collider and event listener.
    /// </summary>
    public UISprite UIMap_mask_UISprite;

    public UnityEngine.BoxCollider UIMap_mask_BoxCollider;

    public UIEventListener UIMap_mask_UIEventListener;

    /// <summary>
    /// Called by Unity once per instance, before Start, and it overwrites any Inspector values. A
    /// subclass that overrides this virtual method must call base.Awake() or the fields stay
    /// unassigned.
    /// </summary>
    public virtual void Awake()
    {
        // Each call passes this.gameObject and a full path, so no lookup depends on an earlier one
        // and the statements can be reordered.
        this.UIMap_Anchor_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor");
        this.Anchor_Texture_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/Texture");
        this.Anchor_Texture_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/Texture");
        // The close button's parts are all taken under top_left.
        this.Anchor_btn_closed_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/top_left/btn_closed");
        this.Anchor_btn_closed_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/top_left/btn_closed");
        this.Anchor_btn_closed_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/top_left/btn_closed");
        this.Anchor_btn_closed_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/top_left/btn_closed");
        // The UIPanel and UIScrollView come from the same ScrollView node, and the Grid and
        // Container below are its children.
        this.Anchor_ScrollView_UIPanel = UITools.GetChildComponent<UIPanel>(this.gameObject, "Anchor/ScrollView");
        this.Anchor_ScrollView_UIScrollView = UITools.GetChildComponent<UIScrollView>(this.gameObject, "Anchor/ScrollView");
        this.ScrollView_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(this.gameObject, "Anchor/ScrollView/Grid");
        this.Grid_item_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item");
        this.Grid_item_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/ScrollView/Grid/item");
        this.Grid_item_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/ScrollView/Grid/item");
        this.Grid_item_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/ScrollView/Grid/item");
        this.Grid_item_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/ScrollView/Grid/item");
        this.item_Label_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/ScrollView/Grid/item/Label");
        this.item_star3_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/ScrollView/Grid/item/star3");
        this.star3_star1_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star3/star1");
        this.star3_star2_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star3/star2");
        this.star3_star3_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star3/star3");
        this.item_star2_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/ScrollView/Grid/item/star2");
        this.star2_star1_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star2/star1");
        this.star2_star2_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star2/star2");
        this.star2_star3_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star2/star3");
        this.item_star1_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/ScrollView/Grid/item/star1");
        this.star1_star1_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star1/star1");
        this.star1_star2_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star1/star2");
        this.star1_star3_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star1/star3");
        this.item_star4_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/ScrollView/Grid/item/star4");
        this.star4_star1_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star4/star1");
        this.star4_star2_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star4/star2");
        this.star4_star4_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/star4/star4");
        this.item_lock_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/ScrollView/Grid/item/lock");
        this.ScrollView_Container_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/ScrollView/Container");
        this.Anchor_DragScrollView_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/DragScrollView");
        this.Anchor_DragScrollView_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/DragScrollView");
        this.Anchor_DragScrollView_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/DragScrollView");
        // The star counter sits under top_center, and its icon sprite and num label are its
        // children.
        this.Anchor_star_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/top_center/star");
        this.star_icon_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/top_center/star/icon");
        this.star_num_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/top_center/star/num");
        // Like every path in this method, mask is relative to this.gameObject, so it names a
        // direct child of the root rather than of Anchor.
        this.UIMap_mask_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "mask");
        this.UIMap_mask_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "mask");
        this.UIMap_mask_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "mask");
    }
}
