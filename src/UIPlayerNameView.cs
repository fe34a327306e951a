/*
 * Caches references to the widgets of a dialog with a text input: a time label, a labelled button,
 * a background texture with its own close button and title, a UIInput with a label child, and a
 * mask outside Anchor. Awake assigns each public field from UITools.GetChildComponent using a
 * fixed path below this GameObject, and other scripts then read the fields.
 */
using UnityEngine;

public class UIPlayerNameView : MonoBehaviour
{

    public UnityEngine.Transform UIPlayerName_Anchor_Transform;
    public UILabel Anchor_time_UILabel;
    public UnityEngine.BoxCollider Anchor_btn_BoxCollider;
    public UIButtonScale Anchor_btn_UIButtonScale;
    public UISprite Anchor_btn_UISprite;
    /// <summary>
    /// Anchor/btn carries a UIButton as well as a UIButtonScale, while the close button under bg
    /// uses a UIEventListener and has no UIButton.
    /// </summary>
    public UIButton Anchor_btn_UIButton;
    public UILabel btn_lab_UILabel;
    public UITexture Anchor_bg_UITexture;
    public UnityEngine.BoxCollider Anchor_bg_BoxCollider;
    public UISprite bg_btn_closed_UISprite;
    public UnityEngine.BoxCollider bg_btn_closed_BoxCollider;
    public UIEventListener bg_btn_closed_UIEventListener;
    public UIButtonScale bg_btn_closed_UIButtonScale;
    public UILabel bg_title_UILabel;
    public UISprite Anchor_Input_UISprite;
    public UnityEngine.BoxCollider Anchor_Input_BoxCollider;
    public UIInput Anchor_Input_UIInput;
    public UILabel Input_lab_UILabel;
    /// <summary>
    /// The mask path is "mask" directly under this GameObject, outside the Anchor subtree; with a
    /// collider and a UIEventListener it can receive clicks on its own.
    /// </summary>
    public UISprite UIPlayerName_mask_UISprite;
    public UnityEngine.BoxCollider UIPlayerName_mask_BoxCollider;
    public UIEventListener UIPlayerName_mask_UIEventListener;

    /// <summary>
    /// Awake runs once on load and overwrites every field; a subclass that overrides this virtual
    /// method must call base.Awake() to keep these lookups.
    /// </summary>
    public virtual void Awake()
    {
        this.UIPlayerName_Anchor_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor", false);
        this.Anchor_time_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/time", false);
        this.Anchor_btn_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/btn", false);
        this.Anchor_btn_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/btn", false);
        this.Anchor_btn_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/btn", false);
        this.Anchor_btn_UIButton = UITools.GetChildComponent<UIButton>(this.gameObject, "Anchor/btn", false);
        this.btn_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/btn/lab", false);
        this.Anchor_bg_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/bg", false);
        this.Anchor_bg_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/bg", false);
        // The close button sits under Anchor/bg, inside the background's subtree, whereas
        // UIMatchingView and UIMatchingPlayerView keep theirs directly under Anchor.
        this.bg_btn_closed_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/bg/btn_closed", false);
        this.bg_btn_closed_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/bg/btn_closed", false);
        this.bg_btn_closed_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/bg/btn_closed", false);
        this.bg_btn_closed_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/bg/btn_closed", false);
        this.bg_title_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/bg/title", false);
        this.Anchor_Input_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/Input", false);
        this.Anchor_Input_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/Input", false);
        this.Anchor_Input_UIInput = UITools.GetChildComponent<UIInput>(this.gameObject, "Anchor/Input", false);
        this.Input_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/Input/lab", false);
        this.UIPlayerName_mask_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "mask", false);
        this.UIPlayerName_mask_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "mask", false);
        this.UIPlayerName_mask_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "mask", false);
    }
}
