/*
 * Finds and caches the widgets of a panel laid out as five groups under an Anchor child: map,
 * jinbi, duanweijifen and car each have a button, an input box and a name label, while clear has a
 * button and a name label only. Beside these sit a Texture node, a Sprite, one input taken from a
 * car_jiesuo branch, and a mask placed next to Anchor. Awake resolves every field once by a
 * slash-separated path from this GameObject. Nothing else in the class reads or changes the
 * fields, so their values mean something to other code only after Awake has run.
 */
using UnityEngine;


/// <summary>
/// Derives from MonoBehaviour so that Unity calls Awake when the object first becomes active. The
/// view only holds references and attaches no handlers to any widget.
/// </summary>
public class UIGMView : MonoBehaviour
{
	/// <summary>
	/// Root of every path except mask; each group Transform below is one of its children.
	/// </summary>
	public Transform UIGM_Anchor_Transform;
	public Transform Anchor_map_Transform;
	/// <summary>
	/// The four button components of map_btn live on one GameObject and are fetched by four
	/// separate lookups of the same path. The jinbi, clear, duanweijifen and car buttons repeat
	/// this layout.
	/// </summary>
	public UISprite map_map_btn_UISprite;
	public UIButton map_map_btn_UIButton;
	public BoxCollider map_map_btn_BoxCollider;
	public UIButtonScale map_map_btn_UIButtonScale;
	public UILabel map_btn_Label_UILabel;
	/// <summary>
	/// The map_input node carries a sprite, a collider and a UIInput together, with Label and
	/// Vignette children; the jinbi, duanweijifen and car inputs follow the same layout.
	/// </summary>
	public UISprite map_map_input_UISprite;
	public BoxCollider map_map_input_BoxCollider;
	public UIInput map_map_input_UIInput;
	/// <summary>
	/// Declared among the map fields but resolved from Anchor/car_jiesuo, a branch separate from
	/// Anchor/car, so moving or renaming the car group does not change this lookup.
	/// </summary>
	public UIInput car_carjiesuo_input_UIInput;
	public UILabel map_input_Label_UILabel;
	public UISprite map_input_Vignette_UISprite;
	public UILabel map_map_name_UILabel;
	public Transform Anchor_jinbi_Transform;
	public UISprite jinbi_jinbi_btn_UISprite;
	public UIButton jinbi_jinbi_btn_UIButton;
	public BoxCollider jinbi_jinbi_btn_BoxCollider;
	public UIButtonScale jinbi_jinbi_btn_UIButtonScale;
	public UILabel jinbi_btn_Label_UILabel;
	public UISprite jinbi_jinbi_input_UISprite;
	public BoxCollider jinbi_jinbi_input_BoxCollider;
	public UIInput jinbi_jinbi_input_UIInput;
	public UILabel jinbi_input_Label_UILabel;
	public UISprite jinbi_input_Vignette_UISprite;
	public UILabel jinbi_jinbi_name_UILabel;
	/// <summary>
	/// The clear group has a button and a name label but no input box, so it has no UIInput,
	/// Vignette or input-label fields.
	/// </summary>
	public Transform Anchor_clear_Transform;
	public UISprite clear_clear_btn_UISprite;
	public UIButton clear_clear_btn_UIButton;
	public BoxCollider clear_clear_btn_BoxCollider;
	public UIButtonScale clear_clear_btn_UIButtonScale;
	public UILabel clear_btn_Label_UILabel;
	public UILabel clear_clear_name_UILabel;
	/// <summary>
	/// Anchor/Texture is fetched only as a Transform; no texture component is read from that node.
	/// </summary>
	public Transform Anchor_Texture_Transform;
	/// <summary>
	/// Anchor/Sprite gets a BoxCollider as well as a sprite, which NGUI needs for a widget to
	/// receive touch events.
	/// </summary>
	public UISprite Anchor_Sprite_UISprite;
	public BoxCollider Anchor_Sprite_BoxCollider;
	public Transform Anchor_duanweijifen_Transform;
	public UISprite duanweijifen_duanweijifen_btn_UISprite;
	public UIButton duanweijifen_duanweijifen_btn_UIButton;
	public BoxCollider duanweijifen_duanweijifen_btn_BoxCollider;
	public UIButtonScale duanweijifen_duanweijifen_btn_UIButtonScale;
	public UILabel duanweijifen_btn_Label_UILabel;
	public UISprite duanweijifen_duanweijifen_input_UISprite;
	public BoxCollider duanweijifen_duanweijifen_input_BoxCollider;
	public UIInput duanweijifen_duanweijifen_input_UIInput;
	public UILabel duanweijifen_input_Label_UILabel;
	public UISprite duanweijifen_input_Vignette_UISprite;
	public UILabel duanweijifen_duanweijifen_name_UILabel;
	public Transform Anchor_car_Transform;
	public UISprite car_car_btn_UISprite;
	public UIButton car_car_btn_UIButton;
	public BoxCollider car_car_btn_BoxCollider;
	public UIButtonScale car_car_btn_UIButtonScale;
	public UILabel car_btn_Label_UILabel;
	public UISprite car_car_input_UISprite;
	public BoxCollider car_car_input_BoxCollider;
	public UIInput car_car_input_UIInput;
	public UILabel car_input_Label_UILabel;
	public UISprite car_input_Vignette_UISprite;
	public UILabel car_car_name_UILabel;
	/// <summary>
	/// The mask path has no Anchor prefix, so the mask sits beside Anchor and stays active when
	/// only Anchor is hidden. It has its own sprite, collider and UIEventListener.
	/// </summary>
	public UISprite UIGM_mask_UISprite;
	public BoxCollider UIGM_mask_BoxCollider;
	public UIEventListener UIGM_mask_UIEventListener;

	/// <summary>
	/// Virtual so a subclass can add lookups; an override that skips base.Awake() leaves every
	/// field here unresolved. Each line assigns its field unconditionally, so a reference set in
	/// the Inspector is replaced by the lookup result.
	/// </summary>
	public virtual void Awake()
	{
		// The last argument is false on every lookup in this method, so a part missing from the
		// prefab is left null without a warning in the log.
		UIGM_Anchor_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor", false);
		// No lookup reads a field set by an earlier one, so these lines can be reordered or
		// grouped freely; each starts from the same root GameObject.
		Anchor_map_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/map", false);
		map_map_btn_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/map/map_btn", false);
		map_map_btn_UIButton = UITools.GetChildComponent<UIButton>(base.gameObject, "Anchor/map/map_btn", false);
		map_map_btn_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/map/map_btn", false);
		map_map_btn_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/map/map_btn", false);
		map_btn_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/map/map_btn/Label", false);
		map_map_input_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/map/map_input", false);
		map_map_input_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/map/map_input", false);
		map_map_input_UIInput = UITools.GetChildComponent<UIInput>(base.gameObject, "Anchor/map/map_input", false);
		car_carjiesuo_input_UIInput = UITools.GetChildComponent<UIInput>(base.gameObject, "Anchor/car_jiesuo/car_jiesuo_input", false);
		map_input_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/map/map_input/Label", false);
		map_input_Vignette_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/map/map_input/Vignette", false);
		map_map_name_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/map/map_name", false);
		Anchor_jinbi_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/jinbi", false);
		jinbi_jinbi_btn_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/jinbi/jinbi_btn", false);
		jinbi_jinbi_btn_UIButton = UITools.GetChildComponent<UIButton>(base.gameObject, "Anchor/jinbi/jinbi_btn", false);
		jinbi_jinbi_btn_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/jinbi/jinbi_btn", false);
		jinbi_jinbi_btn_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/jinbi/jinbi_btn", false);
		jinbi_btn_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/jinbi/jinbi_btn/Label", false);
		jinbi_jinbi_input_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/jinbi/jinbi_input", false);
		jinbi_jinbi_input_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/jinbi/jinbi_input", false);
		jinbi_jinbi_input_UIInput = UITools.GetChildComponent<UIInput>(base.gameObject, "Anchor/jinbi/jinbi_input", false);
		jinbi_input_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/jinbi/jinbi_input/Label", false);
		jinbi_input_Vignette_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/jinbi/jinbi_input/Vignette", false);
		jinbi_jinbi_name_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/jinbi/jinbi_name", false);
		Anchor_clear_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/clear", false);
		clear_clear_btn_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/clear/clear_btn", false);
		clear_clear_btn_UIButton = UITools.GetChildComponent<UIButton>(base.gameObject, "Anchor/clear/clear_btn", false);
		clear_clear_btn_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/clear/clear_btn", false);
		clear_clear_btn_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/clear/clear_btn", false);
		clear_btn_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/clear/clear_btn/Label", false);
		clear_clear_name_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/clear/clear_name", false);
		Anchor_Texture_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/Texture", false);
		Anchor_Sprite_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/Sprite", false);
		Anchor_Sprite_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/Sprite", false);
		Anchor_duanweijifen_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/duanweijifen", false);
		duanweijifen_duanweijifen_btn_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/duanweijifen/duanweijifen_btn", false);
		duanweijifen_duanweijifen_btn_UIButton = UITools.GetChildComponent<UIButton>(base.gameObject, "Anchor/duanweijifen/duanweijifen_btn", false);
		duanweijifen_duanweijifen_btn_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/duanweijifen/duanweijifen_btn", false);
		duanweijifen_duanweijifen_btn_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/duanweijifen/duanweijifen_btn", false);
		duanweijifen_btn_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/duanweijifen/duanweijifen_btn/Label", false);
		duanweijifen_duanweijifen_input_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/duanweijifen/duanweijifen_input", false);
		duanweijifen_duanweijifen_input_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/duanweijifen/duanweijifen_input", false);
		duanweijifen_duanweijifen_input_UIInput = UITools.GetChildComponent<UIInput>(base.gameObject, "Anchor/duanweijifen/duanweijifen_input", false);
		duanweijifen_input_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/duanweijifen/duanweijifen_input/Label", false);
		duanweijifen_input_Vignette_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/duanweijifen/duanweijifen_input/Vignette", false);
		duanweijifen_duanweijifen_name_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/duanweijifen/duanweijifen_name", false);
		// The car group is resolved last among the Anchor groups and mirrors the map layout
		// exactly, apart from the car_jiesuo input fetched earlier.
		Anchor_car_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/car", false);
		car_car_btn_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/car/car_btn", false);
		car_car_btn_UIButton = UITools.GetChildComponent<UIButton>(base.gameObject, "Anchor/car/car_btn", false);
		car_car_btn_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/car/car_btn", false);
		car_car_btn_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/car/car_btn", false);
		car_btn_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/car/car_btn/Label", false);
		car_car_input_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/car/car_input", false);
		car_car_input_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/car/car_input", false);
		car_car_input_UIInput = UITools.GetChildComponent<UIInput>(base.gameObject, "Anchor/car/car_input", false);
		car_input_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/car/car_input/Label", false);
		car_input_Vignette_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/car/car_input/Vignette", false);
		car_car_name_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/car/car_name", false);
		// These three lookups use the bare path "mask" because the node is a direct child of this
		// object and not of Anchor.
		UIGM_mask_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "mask", false);
		UIGM_mask_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "mask", false);
		UIGM_mask_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "mask", false);
	}
}
