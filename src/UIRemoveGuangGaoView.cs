/*
 * Caches references to the widgets of a dialog with a mask, a texture, a description and two extra
 * labels, one button carrying icon, lab and num children, and a background with its own close
 * button and title. Awake fills every public field by UITools.GetChildComponent with a fixed path
 * below this GameObject, for other scripts to read afterwards.
 */
using UnityEngine;

public class UIRemoveGuangGaoView : MonoBehaviour
{

    /// <summary>
    /// The three mask fields come from the "mask" child directly under this GameObject, outside
    /// Anchor, and are looked up first in Awake, matching their declaration order.
    /// </summary>
    public UISprite UIRemoveGuangGao_mask_UISprite;
    public UnityEngine.BoxCollider UIRemoveGuangGao_mask_BoxCollider;
    public UIEventListener UIRemoveGuangGao_mask_UIEventListener;
    public UnityEngine.Transform UIRemoveGuangGao_Anchor_Transform;
    public UITexture Anchor_tex_UITexture;
    public UILabel Anchor_desc_UILabel;
    public UILabel Anchor_lab_1_UILabel;
    public UILabel Anchor_lab_2_UILabel;
    /// <summary>
    /// Anchor/btn gets four component lookups on itself (collider, UIButtonScale, UISprite,
    /// UIButton) plus three children: the icon sprite and the lab and num labels.
    /// </summary>
    public UnityEngine.BoxCollider Anchor_btn_BoxCollider;
    public UIButtonScale Anchor_btn_UIButtonScale;
    public UISprite Anchor_btn_UISprite;
    public UIButton Anchor_btn_UIButton;
    public UISprite btn_icon_UISprite;
    public UILabel btn_lab_UILabel;
    public UILabel btn_num_UILabel;
    public UITexture Anchor_bg_UITexture;
    public UnityEngine.BoxCollider Anchor_bg_BoxCollider;
    public UISprite bg_btn_closed_UISprite;
    public UnityEngine.BoxCollider bg_btn_closed_BoxCollider;
    public UIEventListener bg_btn_closed_UIEventListener;
    public UIButtonScale bg_btn_closed_UIButtonScale;
    public UILabel bg_title_UILabel;

    /// <summary>
    /// Called by Unity once on load; every field is reassigned here, replacing Inspector values. An
    /// override of this virtual method needs base.Awake() or the fields keep whatever they held
    /// before.
    /// </summary>
    public virtual void Awake()
    {
        this.UIRemoveGuangGao_mask_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "mask", false);
        this.UIRemoveGuangGao_mask_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "mask", false);
        this.UIRemoveGuangGao_mask_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "mask", false);
        this.UIRemoveGuangGao_Anchor_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor", false);
        this.Anchor_tex_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/tex", false);
        this.Anchor_desc_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/desc", false);
        this.Anchor_lab_1_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/lab_1", false);
        this.Anchor_lab_2_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/lab_2", false);
        this.Anchor_btn_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/btn", false);
        this.Anchor_btn_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/btn", false);
        this.Anchor_btn_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/btn", false);
        this.Anchor_btn_UIButton = UITools.GetChildComponent<UIButton>(this.gameObject, "Anchor/btn", false);
        this.btn_icon_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/btn/icon", false);
        this.btn_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/btn/lab", false);
        this.btn_num_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/btn/num", false);
        this.Anchor_bg_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/bg", false);
        this.Anchor_bg_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/bg", false);
        // The close button lives under Anchor/bg, so renaming or moving bg means updating every
        // Anchor/bg path in this method.
        this.bg_btn_closed_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/bg/btn_closed", false);
        this.bg_btn_closed_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/bg/btn_closed", false);
        this.bg_btn_closed_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/bg/btn_closed", false);
        this.bg_btn_closed_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/bg/btn_closed", false);
        this.bg_title_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/bg/title", false);
    }
}
