/*
 * Caches references to the NGUI widgets of a panel laid out under an Anchor child: a grid with one
 * item template, a separate "my" entry with the same name, guojia and car children, a close
 * button, a background texture, a drag area and a title label. Awake fills every public field by
 * calling UITools.GetChildComponent with a fixed path below this GameObject, and other scripts
 * then read the fields. Renaming or moving a child in the hierarchy means changing the matching
 * path string in Awake, since nothing else links a field to its object.
 */
using UnityEngine;

public class UIMatchingPlayerView : MonoBehaviour
{

    public UnityEngine.Transform UIMatchingPlayer_Anchor_Transform;
    public UIGrid Anchor_Grid_UIGrid;
    /// <summary>
    /// The five Grid_item_* fields all take components from the one object at Anchor/Grid/item, and
    /// item_name, item_guojia and item_car come from its children, so they describe that single
    /// object and no other children the grid may hold.
    /// </summary>
    public UISprite Grid_item_UISprite;
    public UIEventListener Grid_item_UIEventListener;
    public UIButtonScale Grid_item_UIButtonScale;
    public UIDragScrollView Grid_item_UIDragScrollView;
    public UnityEngine.BoxCollider Grid_item_BoxCollider;
    public UILabel item_name_UILabel;
    public UILabel item_guojia_UILabel;
    public UITexture item_car_UITexture;
    public UITexture Anchor_Texture_UITexture;
    public UnityEngine.BoxCollider Anchor_Texture_BoxCollider;
    public UISprite Anchor_btn_closed_UISprite;
    public UnityEngine.BoxCollider Anchor_btn_closed_BoxCollider;
    public UIEventListener Anchor_btn_closed_UIEventListener;
    public UIButtonScale Anchor_btn_closed_UIButtonScale;
    public UIWidget Anchor_DragScrollView_UIWidget;
    public UnityEngine.BoxCollider Anchor_DragScrollView_BoxCollider;
    public UIDragScrollView Anchor_DragScrollView_UIDragScrollView;
    /// <summary>
    /// Anchor/my carries the same component types as the grid item (sprite, event listener, button
    /// scale, drag scroll view, box collider) and the same three children, but it sits directly
    /// under Anchor rather than inside the grid.
    /// </summary>
    public UISprite Anchor_my_UISprite;
    public UIEventListener Anchor_my_UIEventListener;
    public UIButtonScale Anchor_my_UIButtonScale;
    public UIDragScrollView Anchor_my_UIDragScrollView;
    public UnityEngine.BoxCollider Anchor_my_BoxCollider;
    public UILabel my_name_UILabel;
    public UILabel my_guojia_UILabel;
    public UITexture my_car_UITexture;
    public UILabel Anchor_title_UILabel;

    /// <summary>
    /// Unity calls Awake once when the object loads, before Start, and every field is reassigned
    /// here, which replaces any value set in the Inspector. Because the method is virtual, a
    /// subclass that overrides it must call base.Awake() or none of these lookups run.
    /// </summary>
    public virtual void Awake()
    {
        // The title label is looked up first, ahead of the field order above; no assignment here
        // reads another field, so the order of these lines carries no dependency between them.
        Anchor_title_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/title", false);
        this.UIMatchingPlayer_Anchor_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor", false);
        this.Anchor_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(this.gameObject, "Anchor/Grid", false);
        // Several lookups share this path, each asking for a different component type, so they all
        // resolve on the same child object.
        this.Grid_item_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/Grid/item", false);
        this.Grid_item_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/Grid/item", false);
        this.Grid_item_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/Grid/item", false);
        this.Grid_item_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/Grid/item", false);
        this.Grid_item_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/Grid/item", false);
        this.item_name_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/Grid/item/name", false);
        this.item_guojia_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/Grid/item/guojia", false);
        this.item_car_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/Grid/item/car", false);
        this.Anchor_Texture_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/Texture", false);
        this.Anchor_Texture_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/Texture", false);
        this.Anchor_btn_closed_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/btn_closed", false);
        this.Anchor_btn_closed_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/btn_closed", false);
        this.Anchor_btn_closed_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/btn_closed", false);
        this.Anchor_btn_closed_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/btn_closed", false);
        this.Anchor_DragScrollView_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/DragScrollView", false);
        this.Anchor_DragScrollView_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/DragScrollView", false);
        this.Anchor_DragScrollView_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/DragScrollView", false);
        this.Anchor_my_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/my", false);
        this.Anchor_my_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/my", false);
        this.Anchor_my_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/my", false);
        this.Anchor_my_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/my", false);
        this.Anchor_my_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/my", false);
        this.my_name_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/my/name", false);
        this.my_guojia_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/my/guojia", false);
        this.my_car_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/my/car", false);
    }
}
