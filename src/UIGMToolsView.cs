/*
 * Caches references to the NGUI widgets of a tool screen, so other code can reach them through
 * typed public fields instead of searching the hierarchy itself. The single Awake method resolves
 * every field by calling UITools.GetChildComponent with a slash-separated path under this
 * GameObject and storing the result. The hierarchy has two roots: Anchor, which holds the item
 * grid, the scroll view, the top bar and the side button groups, and popList, a separate panel
 * with its own scroll list, mask, btn_sousuo button and sousou input. Nothing in the class reads
 * the fields back, and code that uses them has to run after Awake.
 */
using UnityEngine;

/// <summary>
/// Holds no behaviour beyond lookups. It must sit on the GameObject whose children match the paths
/// in Awake, because every path is resolved relative to gameObject. The fields are public, so Unity
/// serializes them and shows them in the Inspector, but Awake overwrites each one at runtime. A
/// value assigned by hand in the Inspector therefore does not survive past Awake.
/// </summary>
public class UIGMToolsView : MonoBehaviour
{
	/// <summary>
	/// Field names join the last two path segments with the component type: Anchor/item/item/row
	/// becomes item_row_UILabel. The name does not record the full path, so the string in Awake is
	/// the only place that says where a component lives.
	/// </summary>
	public Transform UIGMTools_Anchor_Transform;
	/// <summary>
	/// Anchor/item holds a UIGrid, and its child is also named item. The next six fields all come
	/// from that one child, Anchor/item/item, which carries six components. Moving or renaming that
	/// object means editing six path strings.
	/// </summary>
	public UIGrid Anchor_item_UIGrid;
	public UISprite item_item_UISprite;
	public UIButtonScale item_item_UIButtonScale;
	public UIEventListener item_item_UIEventListener;
	public BoxCollider item_item_BoxCollider;
	public UIDragScrollView item_item_UIDragScrollView;
	/// <summary>
	/// The UIInput sits on the same item object as the sprite, collider and event listener. Its
	/// text children are Label, row and column.
	/// </summary>
	public UIInput item_item_UIInput;
	public UILabel item_Label_UILabel;
	public UILabel item_row_UILabel;
	public UILabel item_column_UILabel;
	/// <summary>
	/// Anchor/ScrollView carries both a UIPanel and the UIScrollView. In NGUI the panel clips what
	/// is drawn beneath it, and Container, leftGrid and rightGrid all live under it.
	/// </summary>
	public UIPanel Anchor_ScrollView_UIPanel;
	public UIScrollView Anchor_ScrollView_UIScrollView;
	public UIWidget ScrollView_Container_UIWidget;
	public UIGrid ScrollView_leftGrid_UIGrid;
	public UIGrid ScrollView_rightGrid_UIGrid;
	public UITexture Anchor_bg_UITexture;
	public UISprite bg_bg_top_UISprite;
	/// <summary>
	/// DragScrollView is a widget with a BoxCollider and a UIDragScrollView. In NGUI that component
	/// forwards drags made on its collider to a UIScrollView, so this collider sets the area that
	/// responds to dragging.
	/// </summary>
	public UIWidget Anchor_DragScrollView_UIWidget;
	public BoxCollider Anchor_DragScrollView_BoxCollider;
	public UIDragScrollView Anchor_DragScrollView_UIDragScrollView;
	/// <summary>
	/// Anchor/popList is a different object from the top-level popList read into
	/// UIGMTools_popList_UIPanel. This one is a clickable sprite with a Label child, and only the
	/// Anchor_ prefix tells the two apart in the field names.
	/// </summary>
	public UISprite Anchor_popList_UISprite;
	public BoxCollider Anchor_popList_BoxCollider;
	public UIButtonScale Anchor_popList_UIButtonScale;
	public UIEventListener Anchor_popList_UIEventListener;
	public UILabel popList_Label_UILabel;
	/// <summary>
	/// Anchor/top groups btn_shengcheng, bili, colorGrid, name, time and btn_clear. Each input
	/// group has the same shape: a Transform, an Input child with a sprite, collider and UIInput, a
	/// label under Input, and a title label.
	/// </summary>
	public Transform Anchor_top_Transform;
	public BoxCollider top_btn_shengcheng_BoxCollider;
	public UIButtonScale top_btn_shengcheng_UIButtonScale;
	public UISprite top_btn_shengcheng_UISprite;
	/// <summary>
	/// btn_shengcheng carries a UIButton. The create and fuzhi buttons further down carry a
	/// UIEventListener in its place, so code that hooks clicks has to use whichever component the
	/// object actually has.
	/// </summary>
	public UIButton top_btn_shengcheng_UIButton;
	public UILabel btn_shengcheng_lab_UILabel;
	public Transform top_bili_Transform;
	public UISprite bili_Input_UISprite;
	public BoxCollider bili_Input_BoxCollider;
	public UIInput bili_Input_UIInput;
	/// <summary>
	/// The label fields under each Input take their names from the child object: lab1 under bili,
	/// lab2 under name and lab under time. They do not follow a single shared name.
	/// </summary>
	public UILabel Input_lab1_UILabel;
	public UILabel bili_title_UILabel;
	/// <summary>
	/// Only one path, Anchor/top/colorGrid/item, is resolved here. These fields refer to that
	/// single item object and its select sprite, not to every child the grid may arrange.
	/// </summary>
	public UIGrid top_colorGrid_UIGrid;
	public UISprite colorGrid_item_UISprite;
	public BoxCollider colorGrid_item_BoxCollider;
	public UIButtonScale colorGrid_item_UIButtonScale;
	public UIEventListener colorGrid_item_UIEventListener;
	public UISprite item_select_UISprite;
	public Transform top_name_Transform;
	public UISprite name_Input_UISprite;
	public BoxCollider name_Input_BoxCollider;
	public UIInput name_Input_UIInput;
	public UILabel Input_lab2_UILabel;
	public UILabel name_title_UILabel;
	public Transform top_time_Transform;
	public UISprite time_Input_UISprite;
	public BoxCollider time_Input_BoxCollider;
	public UIInput time_Input_UIInput;
	public UILabel Input_lab_UILabel;
	public UILabel time_title_UILabel;
	public BoxCollider top_btn_clear_BoxCollider;
	public UIButtonScale top_btn_clear_UIButtonScale;
	public UISprite top_btn_clear_UISprite;
	public UIButton top_btn_clear_UIButton;
	public UILabel btn_clear_lab_UILabel;
	/// <summary>
	/// Anchor/btns is its own UIPanel, with leftBtns, rightBtns and height directly beneath it.
	/// </summary>
	public UIPanel Anchor_btns_UIPanel;
	public Transform btns_leftBtns_Transform;
	/// <summary>
	/// The left and right groups mirror each other. Each has a clear button with a UIButton, a
	/// width input, and create and fuzhi buttons with a UIEventListener. The right set repeats the
	/// same structure with right_ in every object name.
	/// </summary>
	public BoxCollider leftBtns_btn_left_clear_BoxCollider;
	public UIButtonScale leftBtns_btn_left_clear_UIButtonScale;
	public UISprite leftBtns_btn_left_clear_UISprite;
	public UIButton leftBtns_btn_left_clear_UIButton;
	public UILabel btn_left_clear_lab_UILabel;
	public Transform leftBtns_left_width_Transform;
	/// <summary>
	/// The doubled prefix comes from a parent object named left_width whose child is
	/// left_width_Input. The same pattern holds for right_width and height.
	/// </summary>
	public UISprite left_width_left_width_Input_UISprite;
	public BoxCollider left_width_left_width_Input_BoxCollider;
	public UIInput left_width_left_width_Input_UIInput;
	public UILabel left_width_Input_lab_UILabel;
	public UILabel left_width_left_width_title_UILabel;
	public BoxCollider leftBtns_btn_left_create_BoxCollider;
	public UIButtonScale leftBtns_btn_left_create_UIButtonScale;
	public UISprite leftBtns_btn_left_create_UISprite;
	public UIEventListener leftBtns_btn_left_create_UIEventListener;
	public UILabel btn_left_create_lab_UILabel;
	public BoxCollider leftBtns_btn_left_fuzhi_BoxCollider;
	public UIButtonScale leftBtns_btn_left_fuzhi_UIButtonScale;
	public UISprite leftBtns_btn_left_fuzhi_UISprite;
	public UIEventListener leftBtns_btn_left_fuzhi_UIEventListener;
	public UILabel btn_left_fuzhi_lab_UILabel;
	public Transform btns_rightBtns_Transform;
	public BoxCollider rightBtns_btn_right_clear_BoxCollider;
	public UIButtonScale rightBtns_btn_right_clear_UIButtonScale;
	public UISprite rightBtns_btn_right_clear_UISprite;
	public UIButton rightBtns_btn_right_clear_UIButton;
	public UILabel btn_right_clear_lab_UILabel;
	public Transform rightBtns_right_width_Transform;
	public UISprite right_width_right_width_Input_UISprite;
	public BoxCollider right_width_right_width_Input_BoxCollider;
	public UIInput right_width_right_width_Input_UIInput;
	public UILabel right_width_Input_lab_UILabel;
	public UILabel right_width_right_width_title_UILabel;
	public BoxCollider rightBtns_btn_right_create_BoxCollider;
	public UIButtonScale rightBtns_btn_right_create_UIButtonScale;
	public UISprite rightBtns_btn_right_create_UISprite;
	public UIEventListener rightBtns_btn_right_create_UIEventListener;
	public UILabel btn_right_create_lab_UILabel;
	public BoxCollider rightBtns_btn_right_fuzhi_BoxCollider;
	public UIButtonScale rightBtns_btn_right_fuzhi_UIButtonScale;
	public UISprite rightBtns_btn_right_fuzhi_UISprite;
	public UIEventListener rightBtns_btn_right_fuzhi_UIEventListener;
	public UILabel btn_right_fuzhi_lab_UILabel;
	/// <summary>
	/// height is a direct child of btns rather than of leftBtns or rightBtns, so moving either side
	/// group's Transform does not move it.
	/// </summary>
	public Transform btns_height_Transform;
	public UISprite height_height_Input_UISprite;
	public BoxCollider height_height_Input_BoxCollider;
	public UIInput height_height_Input_UIInput;
	public UILabel height_Input_lab_UILabel;
	public UILabel height_height_title_UILabel;
	/// <summary>
	/// This UIPanel belongs to the top-level popList, a second root beside Anchor. Its path has no
	/// Anchor/ prefix.
	/// </summary>
	public UIPanel UIGMTools_popList_UIPanel;
	/// <summary>
	/// The popList background has a BoxCollider and a UIDragScrollView, so drags that start on it
	/// are forwarded to a UIScrollView rather than ignored.
	/// </summary>
	public UISprite popList_bg_UISprite;
	public BoxCollider popList_bg_BoxCollider;
	public UIDragScrollView popList_bg_UIDragScrollView;
	public UIPanel popList_ScrollView_popList_UIPanel;
	public UIScrollView popList_ScrollView_popList_UIScrollView;
	/// <summary>
	/// Grid_popList sits inside ScrollView_popList. Only its child item_popList is resolved,
	/// together with that item's Label.
	/// </summary>
	public UIGrid ScrollView_popList_Grid_popList_UIGrid;
	/// <summary>
	/// item_popList carries both a UIEventListener and a UIDragScrollView. Clicks on it can be
	/// handled, while drags over it still reach a scroll view in NGUI.
	/// </summary>
	public UISprite Grid_popList_item_popList_UISprite;
	public BoxCollider Grid_popList_item_popList_BoxCollider;
	public UIEventListener Grid_popList_item_popList_UIEventListener;
	public UIButtonScale Grid_popList_item_popList_UIButtonScale;
	public UIDragScrollView Grid_popList_item_popList_UIDragScrollView;
	public UILabel item_popList_Label_UILabel;
	/// <summary>
	/// The mask is a sprite with a BoxCollider and a UIEventListener, so presses on its area can be
	/// caught through the listener.
	/// </summary>
	public UISprite popList_mask_UISprite;
	public BoxCollider popList_mask_BoxCollider;
	public UIEventListener popList_mask_UIEventListener;
	/// <summary>
	/// The button is spelled btn_sousuo and the input group sousou. The path strings must match the
	/// object names exactly as spelled, so neither should be changed to match the other.
	/// </summary>
	public BoxCollider popList_btn_sousuo_BoxCollider;
	public UIButtonScale popList_btn_sousuo_UIButtonScale;
	public UISprite popList_btn_sousuo_UISprite;
	public UIButton popList_btn_sousuo_UIButton;
	public UILabel btn_sousuo_lab_UILabel;
	public Transform popList_sousou_Transform;
	public UISprite sousou_sousou_Input_UISprite;
	public BoxCollider sousou_sousou_Input_BoxCollider;
	public UIInput sousou_sousou_Input_UIInput;
	public UILabel sousou_Input_lab2_UILabel;

	/// <summary>
	/// Public and virtual, so a subclass may override it. An override has to call base.Awake()
	/// before touching these fields, or they keep only their serialized values. Unity calls Awake
	/// once per instance and before Start, so this object's Start and later callbacks can rely on
	/// the fields. Awake order across different objects is not fixed by Unity, so another object's
	/// Awake should not read them. Each call passes gameObject as the root, a path relative to it,
	/// and false.
	/// </summary>
	public virtual void Awake()
	{
		// Each lookup starts from gameObject and uses no earlier result, so lines can be
		// reordered, added or removed one at a time without affecting the others.
		UIGMTools_Anchor_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor", false);
		// These nine lookups split across three objects. The grid comes from Anchor/item, six
		// components come from Anchor/item/item, and the three labels come from its Label, row and
		// column children.
		Anchor_item_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/item", false);
		item_item_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/item/item", false);
		item_item_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/item/item", false);
		item_item_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/item/item", false);
		item_item_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/item/item", false);
		item_item_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(gameObject, "Anchor/item/item", false);
		item_item_UIInput = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/item/item", false);
		item_Label_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/item/item/Label", false);
		item_row_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/item/item/row", false);
		item_column_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/item/item/column", false);
		// Both the UIPanel and the UIScrollView are read from the same Anchor/ScrollView object.
		Anchor_ScrollView_UIPanel = UITools.GetChildComponent<UIPanel>(gameObject, "Anchor/ScrollView", false);
		Anchor_ScrollView_UIScrollView = UITools.GetChildComponent<UIScrollView>(gameObject, "Anchor/ScrollView", false);
		ScrollView_Container_UIWidget = UITools.GetChildComponent<UIWidget>(gameObject, "Anchor/ScrollView/Container", false);
		ScrollView_leftGrid_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/ScrollView/leftGrid", false);
		ScrollView_rightGrid_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/ScrollView/rightGrid", false);
		// bg is a UITexture, while its child bg_top is a UISprite.
		Anchor_bg_UITexture = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/bg", false);
		bg_bg_top_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/bg/bg_top", false);
		// Three components of one object give the draggable area its widget, its collider and the
		// drag forwarding.
		Anchor_DragScrollView_UIWidget = UITools.GetChildComponent<UIWidget>(gameObject, "Anchor/DragScrollView", false);
		Anchor_DragScrollView_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/DragScrollView", false);
		Anchor_DragScrollView_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(gameObject, "Anchor/DragScrollView", false);
		// This is the Anchor/popList sprite, not the top-level popList panel resolved later.
		Anchor_popList_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/popList", false);
		Anchor_popList_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/popList", false);
		Anchor_popList_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/popList", false);
		Anchor_popList_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/popList", false);
		popList_Label_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/popList/Label", false);
		// Start of the Anchor/top group. Every path from here to btn_clear begins with
		// Anchor/top/.
		Anchor_top_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top", false);
		top_btn_shengcheng_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top/btn_shengcheng", false);
		top_btn_shengcheng_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top/btn_shengcheng", false);
		top_btn_shengcheng_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top/btn_shengcheng", false);
		top_btn_shengcheng_UIButton = UITools.GetChildComponent<UIButton>(gameObject, "Anchor/top/btn_shengcheng", false);
		btn_shengcheng_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/btn_shengcheng/lab", false);
		top_bili_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top/bili", false);
		bili_Input_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top/bili/Input", false);
		bili_Input_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top/bili/Input", false);
		bili_Input_UIInput = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/bili/Input", false);
		Input_lab1_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/bili/Input/lab1", false);
		bili_title_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/bili/title", false);
		// The grid and its single item are resolved separately; select is a sprite under that
		// item.
		top_colorGrid_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/top/colorGrid", false);
		colorGrid_item_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top/colorGrid/item", false);
		colorGrid_item_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top/colorGrid/item", false);
		colorGrid_item_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top/colorGrid/item", false);
		colorGrid_item_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/colorGrid/item", false);
		item_select_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top/colorGrid/item/select", false);
		top_name_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top/name", false);
		name_Input_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top/name/Input", false);
		name_Input_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top/name/Input", false);
		name_Input_UIInput = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/name/Input", false);
		Input_lab2_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/name/Input/lab2", false);
		name_title_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/name/title", false);
		top_time_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top/time", false);
		time_Input_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top/time/Input", false);
		time_Input_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top/time/Input", false);
		time_Input_UIInput = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/time/Input", false);
		Input_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/time/Input/lab", false);
		time_title_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/time/title", false);
		top_btn_clear_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top/btn_clear", false);
		top_btn_clear_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top/btn_clear", false);
		top_btn_clear_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top/btn_clear", false);
		top_btn_clear_UIButton = UITools.GetChildComponent<UIButton>(gameObject, "Anchor/top/btn_clear", false);
		btn_clear_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/btn_clear/lab", false);
		// Start of the Anchor/btns group. Its paths reach one level deeper than the top group,
		// through leftBtns or rightBtns.
		Anchor_btns_UIPanel = UITools.GetChildComponent<UIPanel>(gameObject, "Anchor/btns", false);
		btns_leftBtns_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btns/leftBtns", false);
		leftBtns_btn_left_clear_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/btns/leftBtns/btn_left_clear", false);
		leftBtns_btn_left_clear_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/btns/leftBtns/btn_left_clear", false);
		leftBtns_btn_left_clear_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/btns/leftBtns/btn_left_clear", false);
		leftBtns_btn_left_clear_UIButton = UITools.GetChildComponent<UIButton>(gameObject, "Anchor/btns/leftBtns/btn_left_clear", false);
		btn_left_clear_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/leftBtns/btn_left_clear/lab", false);
		leftBtns_left_width_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btns/leftBtns/left_width", false);
		left_width_left_width_Input_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/btns/leftBtns/left_width/left_width_Input", false);
		left_width_left_width_Input_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/btns/leftBtns/left_width/left_width_Input", false);
		left_width_left_width_Input_UIInput = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/btns/leftBtns/left_width/left_width_Input", false);
		left_width_Input_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/leftBtns/left_width/left_width_Input/lab", false);
		left_width_left_width_title_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/leftBtns/left_width/left_width_title", false);
		leftBtns_btn_left_create_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/btns/leftBtns/btn_left_create", false);
		leftBtns_btn_left_create_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/btns/leftBtns/btn_left_create", false);
		leftBtns_btn_left_create_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/btns/leftBtns/btn_left_create", false);
		leftBtns_btn_left_create_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/leftBtns/btn_left_create", false);
		btn_left_create_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/leftBtns/btn_left_create/lab", false);
		leftBtns_btn_left_fuzhi_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/btns/leftBtns/btn_left_fuzhi", false);
		leftBtns_btn_left_fuzhi_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/btns/leftBtns/btn_left_fuzhi", false);
		leftBtns_btn_left_fuzhi_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/btns/leftBtns/btn_left_fuzhi", false);
		leftBtns_btn_left_fuzhi_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/leftBtns/btn_left_fuzhi", false);
		btn_left_fuzhi_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/leftBtns/btn_left_fuzhi/lab", false);
		// The right-side lookups repeat the left-side ones with right_ substituted in each object
		// name and field name.
		btns_rightBtns_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btns/rightBtns", false);
		rightBtns_btn_right_clear_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/btns/rightBtns/btn_right_clear", false);
		rightBtns_btn_right_clear_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/btns/rightBtns/btn_right_clear", false);
		rightBtns_btn_right_clear_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/btns/rightBtns/btn_right_clear", false);
		rightBtns_btn_right_clear_UIButton = UITools.GetChildComponent<UIButton>(gameObject, "Anchor/btns/rightBtns/btn_right_clear", false);
		btn_right_clear_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/rightBtns/btn_right_clear/lab", false);
		rightBtns_right_width_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btns/rightBtns/right_width", false);
		right_width_right_width_Input_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/btns/rightBtns/right_width/right_width_Input", false);
		right_width_right_width_Input_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/btns/rightBtns/right_width/right_width_Input", false);
		right_width_right_width_Input_UIInput = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/btns/rightBtns/right_width/right_width_Input", false);
		right_width_Input_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/rightBtns/right_width/right_width_Input/lab", false);
		right_width_right_width_title_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/rightBtns/right_width/right_width_title", false);
		rightBtns_btn_right_create_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/btns/rightBtns/btn_right_create", false);
		rightBtns_btn_right_create_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/btns/rightBtns/btn_right_create", false);
		rightBtns_btn_right_create_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/btns/rightBtns/btn_right_create", false);
		rightBtns_btn_right_create_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/rightBtns/btn_right_create", false);
		btn_right_create_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/rightBtns/btn_right_create/lab", false);
		rightBtns_btn_right_fuzhi_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/btns/rightBtns/btn_right_fuzhi", false);
		rightBtns_btn_right_fuzhi_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/btns/rightBtns/btn_right_fuzhi", false);
		rightBtns_btn_right_fuzhi_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/btns/rightBtns/btn_right_fuzhi", false);
		rightBtns_btn_right_fuzhi_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btns/rightBtns/btn_right_fuzhi", false);
		btn_right_fuzhi_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/rightBtns/btn_right_fuzhi/lab", false);
		// height is resolved from Anchor/btns/height, beside the two side groups rather than under
		// either.
		btns_height_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/btns/height", false);
		height_height_Input_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/btns/height/height_Input", false);
		height_height_Input_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/btns/height/height_Input", false);
		height_height_Input_UIInput = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/btns/height/height_Input", false);
		height_Input_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/height/height_Input/lab", false);
		height_height_title_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btns/height/height_title", false);
		// No Anchor/ prefix here, so the popList panel must be a direct child of gameObject.
		UIGMTools_popList_UIPanel = UITools.GetChildComponent<UIPanel>(gameObject, "popList", false);
		popList_bg_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "popList/bg", false);
		popList_bg_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "popList/bg", false);
		popList_bg_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(gameObject, "popList/bg", false);
		// The scroll view object carries both a UIPanel and a UIScrollView, and Grid_popList sits
		// under it.
		popList_ScrollView_popList_UIPanel = UITools.GetChildComponent<UIPanel>(gameObject, "popList/ScrollView_popList", false);
		popList_ScrollView_popList_UIScrollView = UITools.GetChildComponent<UIScrollView>(gameObject, "popList/ScrollView_popList", false);
		ScrollView_popList_Grid_popList_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "popList/ScrollView_popList/Grid_popList", false);
		Grid_popList_item_popList_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "popList/ScrollView_popList/Grid_popList/item_popList", false);
		Grid_popList_item_popList_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "popList/ScrollView_popList/Grid_popList/item_popList", false);
		Grid_popList_item_popList_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "popList/ScrollView_popList/Grid_popList/item_popList", false);
		Grid_popList_item_popList_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "popList/ScrollView_popList/Grid_popList/item_popList", false);
		Grid_popList_item_popList_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(gameObject, "popList/ScrollView_popList/Grid_popList/item_popList", false);
		item_popList_Label_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "popList/ScrollView_popList/Grid_popList/item_popList/Label", false);
		// mask, btn_sousuo and sousou are direct children of the top-level popList.
		popList_mask_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "popList/mask", false);
		popList_mask_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "popList/mask", false);
		popList_mask_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "popList/mask", false);
		popList_btn_sousuo_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "popList/btn_sousuo", false);
		popList_btn_sousuo_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "popList/btn_sousuo", false);
		popList_btn_sousuo_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "popList/btn_sousuo", false);
		popList_btn_sousuo_UIButton = UITools.GetChildComponent<UIButton>(gameObject, "popList/btn_sousuo", false);
		btn_sousuo_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "popList/btn_sousuo/lab", false);
		// The sousou group follows the same input shape as the top bar, with its label child named
		// lab2.
		popList_sousou_Transform = UITools.GetChildComponent<Transform>(gameObject, "popList/sousou", false);
		sousou_sousou_Input_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "popList/sousou/sousou_Input", false);
		sousou_sousou_Input_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "popList/sousou/sousou_Input", false);
		sousou_sousou_Input_UIInput = UITools.GetChildComponent<UIInput>(gameObject, "popList/sousou/sousou_Input", false);
		sousou_Input_lab2_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "popList/sousou/sousou_Input/lab2", false);
	}
}
