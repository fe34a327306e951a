/*
 * Gathers the NGUI widgets, colliders, event listeners and button-scale components of a match
 * result screen into public fields so other code can set labels and attach click handlers without
 * searching the hierarchy itself. Awake fills every field by looking up a child path relative to
 * this GameObject through UITools.GetChildComponent. The paths spell out the layout: an Anchor
 * holding win and lose labels, a button grid, a texture and an item grid, plus a mask directly
 * under the root. Code that reads these fields has to run after this Awake.
 */
using UnityEngine;

/// <summary>
/// UIGameMatchResultView is auto generated from ui.
/// </summary>

public class UIGameMatchResultView : MonoBehaviour
{
    /// <summary>
    /// Root of every path beginning with "Anchor"; the mask lies outside it.
    /// </summary>
    public UnityEngine.Transform UIGameResult_Anchor_Transform;
    /// <summary>
    /// The win and lose labels are separate objects, so showing a result means setting the
    /// visibility of both.
    /// </summary>
    public UILabel Ancho_lab_win_UILabel;
    public UILabel Ancho_lab_lose_UILabel;
    /// <summary>
    /// Layout grid holding the play-again, share and main buttons. Each button gets four fields
    /// from the same path: sprite, collider, event listener and press scaling.
    /// </summary>
    public UIGrid Anchor_btns_UIGrid;
    public UISprite btns_btn_playagain_UISprite;
    public UnityEngine.BoxCollider btns_btn_playagain_BoxCollider;
    /// <summary>
    /// Click handlers attach through this listener. The collider on the same object is what lets
    /// NGUI pick up the click.
    /// </summary>
    public UIEventListener btns_btn_playagain_UIEventListener;
    public UIButtonScale btns_btn_playagain_UIButtonScale;
    public UISprite btns_btn_share_UISprite;
    public UnityEngine.BoxCollider btns_btn_share_BoxCollider;
    public UIEventListener btns_btn_share_UIEventListener;
    public UIButtonScale btns_btn_share_UIButtonScale;
    public UISprite btns_btn_main_UISprite;
    public UnityEngine.BoxCollider btns_btn_main_BoxCollider;
    public UIEventListener btns_btn_main_UIEventListener;
    public UIButtonScale btns_btn_main_UIButtonScale;
    /// <summary>
    /// Texture widget at "Anchor/tex", a sibling of both grids.
    /// </summary>
    public UITexture Anchor_tex_UITexture;
    public UIGrid Anchor_Grid_UIGrid;
    /// <summary>
    /// Typed as Transform rather than UISprite despite its name, so sprite members need a further
    /// GetComponent call on it.
    /// </summary>
    public UnityEngine.Transform Grid_item_UISprite;
    public UISprite item_btn_money_UISprite;
    public UnityEngine.BoxCollider item_btn_money_BoxCollider;
    public UIEventListener item_btn_money_UIEventListener;
    public UIButtonScale item_btn_money_UIButtonScale;
    public UISprite btn_money_icon_UISprite;
    public UILabel btn_money_Label_UILabel;
    /// <summary>
    /// Transforms such as star, jinbi and duanwei group an icon with its label. Showing or hiding
    /// the whole group goes through the Transform's GameObject.
    /// </summary>
    public UnityEngine.Transform item_star_Transform;
    public UISprite star_icon_UISprite;
    public UILabel star_num_UILabel;
    public UnityEngine.Transform item_jinbi_Transform;
    public UISprite jinbi_icon_UISprite;
    public UILabel jinbi_num_UILabel;
    public UILabel item_name_UILabel;
    public UISprite item_rank_UISprite;
    public UnityEngine.Transform item_duanwei_Transform;
    public UISprite duanwei_icon_UISprite;
    public UISprite item_Sprite_UISprite;
    public UISprite item_btn_chufa_UISprite;
    public UnityEngine.BoxCollider item_btn_chufa_BoxCollider;
    public UIEventListener item_btn_chufa_UIEventListener;
    public UIButtonScale item_btn_chufa_UIButtonScale;
    public UILabel btn_chufa_lab_UILabel;
    /// <summary>
    /// Full-screen mask at the root level. Its collider and listener take touches outside the
    /// Anchor content.
    /// </summary>
    public UISprite UIGameResult_mask_UISprite;
    public UnityEngine.BoxCollider UIGameResult_mask_BoxCollider;
    public UIEventListener UIGameResult_mask_UIEventListener;

    /// <summary>
    /// Virtual so a derived view can extend it. An override that skips base.Awake leaves every
    /// field unassigned. Because Awake writes each field, any reference set on these public fields
    /// in the Inspector is replaced by the lookup result.
    /// </summary>
    public virtual void Awake()
    {
        // Lookups start from this GameObject, so every path is relative to it and must match the
        // child names exactly. Renaming or moving a child in the prefab breaks the matching line
        // here.
        UIGameResult_Anchor_Transform = UITools.GetChildComponent<UnityEngine.Transform>(gameObject,"Anchor");
        // The grid is fetched before the labels. Each line is independent, so their order has no
        // effect.
        Anchor_btns_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject,"Anchor/btns");
        Ancho_lab_win_UILabel = UITools.GetChildComponent<UILabel>(gameObject,"Anchor/lab_win");
        Ancho_lab_lose_UILabel = UITools.GetChildComponent<UILabel>(gameObject,"Anchor/lab_lose");
        // The same path is looked up once per component type, giving four separate searches for
        // each button.
        btns_btn_playagain_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/btns/btn_playagain");
        btns_btn_playagain_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(gameObject,"Anchor/btns/btn_playagain");
        btns_btn_playagain_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject,"Anchor/btns/btn_playagain");
        btns_btn_playagain_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject,"Anchor/btns/btn_playagain");
        btns_btn_share_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/btns/btn_share");
        btns_btn_share_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(gameObject,"Anchor/btns/btn_share");
        btns_btn_share_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject,"Anchor/btns/btn_share");
        btns_btn_share_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject,"Anchor/btns/btn_share");
        btns_btn_main_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/btns/btn_main");
        btns_btn_main_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(gameObject,"Anchor/btns/btn_main");
        btns_btn_main_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject,"Anchor/btns/btn_main");
        btns_btn_main_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject,"Anchor/btns/btn_main");
        Anchor_tex_UITexture = UITools.GetChildComponent<UITexture>(gameObject,"Anchor/tex");
        Anchor_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject,"Anchor/Grid");
        // Only the one child named "item" is bound. Any further entries added to
        // Anchor_Grid_UIGrid get no fields here.
        Grid_item_UISprite = UITools.GetChildComponent<UnityEngine.Transform>(gameObject,"Anchor/Grid/item");
        // Every field from here down to btn_chufa's label belongs to that single item. Its money
        // button, star and jinbi counters, name, rank, duanwei icon and btn_chufa button are each
        // reached through "Anchor/Grid/item".
        item_btn_money_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/Grid/item/btn_money");
        item_btn_money_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(gameObject,"Anchor/Grid/item/btn_money");
        item_btn_money_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject,"Anchor/Grid/item/btn_money");
        item_btn_money_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject,"Anchor/Grid/item/btn_money");
        btn_money_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/Grid/item/btn_money/icon");
        btn_money_Label_UILabel = UITools.GetChildComponent<UILabel>(gameObject,"Anchor/Grid/item/btn_money/Label");
        item_star_Transform = UITools.GetChildComponent<UnityEngine.Transform>(gameObject,"Anchor/Grid/item/star");
        star_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/Grid/item/star/icon");
        star_num_UILabel = UITools.GetChildComponent<UILabel>(gameObject,"Anchor/Grid/item/star/num");
        item_jinbi_Transform = UITools.GetChildComponent<UnityEngine.Transform>(gameObject,"Anchor/Grid/item/jinbi");
        jinbi_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/Grid/item/jinbi/icon");
        jinbi_num_UILabel = UITools.GetChildComponent<UILabel>(gameObject,"Anchor/Grid/item/jinbi/num");
        item_name_UILabel = UITools.GetChildComponent<UILabel>(gameObject,"Anchor/Grid/item/name");
        item_rank_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/Grid/item/rank");
        item_duanwei_Transform = UITools.GetChildComponent<UnityEngine.Transform>(gameObject,"Anchor/Grid/item/duanwei");
        duanwei_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/Grid/item/duanwei/icon");
        item_Sprite_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/Grid/item/Sprite");
        item_btn_chufa_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"Anchor/Grid/item/btn_chufa");
        item_btn_chufa_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(gameObject,"Anchor/Grid/item/btn_chufa");
        item_btn_chufa_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject,"Anchor/Grid/item/btn_chufa");
        item_btn_chufa_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject,"Anchor/Grid/item/btn_chufa");
        btn_chufa_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject,"Anchor/Grid/item/btn_chufa/lab");
        // The mask path is "mask", not "Anchor/mask", so it is looked up as a direct child of the
        // root.
        UIGameResult_mask_UISprite = UITools.GetChildComponent<UISprite>(gameObject,"mask");
        UIGameResult_mask_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(gameObject,"mask");
        UIGameResult_mask_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject,"mask");
    }

}
