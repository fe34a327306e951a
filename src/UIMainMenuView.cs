/*
 * Collects references to the NGUI components of a main-menu hierarchy and stores them in public
 * fields that other code reads and drives. Its only method, Awake, fills each field with one call
 * to UITools.GetChildComponent, passing this GameObject and a slash-separated path. The paths
 * cover an items area with a scroll-view grid and a gamestart panel that splits into have and
 * nohave branches, a btns pair, a top_left cluster of buttons and level info, a top_right cluster,
 * and a background texture. Nothing is wired up here: no handlers, text or visibility are set, so
 * the fields mean something only after Awake has run.
 */
using UnityEngine;

/// <summary>
/// A MonoBehaviour with no Start, Update or event code; it only holds references. Because the
/// fields are public, Unity serializes them and shows them in the Inspector, but Awake replaces any
/// value set there.
/// </summary>
public class UIMainMenuView : MonoBehaviour 
{
	/// <summary>
	/// Stored from the path Anchor alone, while almost every other path below begins with Anchor/.
	/// </summary>
	public Transform UIMainMenu_Anchor_Transform; //Anchor
	/// <summary>
	/// Despite its prefix, this comes from Anchor/items/items, the inner of two nested nodes named
	/// items. The outer Anchor/items is not stored, but it is the parent of btns.
	/// </summary>
	public Transform Anchor_items_Transform; //items
	/// <summary>
	/// The panel and the scroll view sit on the same ScrollView node and are fetched by two calls
	/// with one path. In NGUI the panel clips the grid's widgets and the scroll view moves them.
	/// </summary>
	public UIPanel items_ScrollView_UIPanel; //ScrollView
	public UIScrollView items_ScrollView_UIScrollView; //ScrollView
	/// <summary>
	/// UIGrid and UICenterOnChild share the Grid node. In NGUI, UIGrid lays out its children, and
	/// UICenterOnChild snaps the scroll view to the nearest child after a drag.
	/// </summary>
	public UIGrid ScrollView_Grid_UIGrid; //Grid
	public UICenterOnChild ScrollView_Grid_UICenterOnChild; //Grid
	/// <summary>
	/// Only the child named item is fetched. Any further children of Grid get no field here.
	/// </summary>
	public Transform Grid_item_Transform; //item
	public UILabel item_name_UILabel; //name
	public UITexture item_tex_UITexture; //tex
	/// <summary>
	/// Four components share the box node: widget, collider, drag forwarder and center-on-click. In
	/// NGUI the collider is what takes touches, UIDragScrollView passes drags on the box to the
	/// scroll view, and UICenterOnClick centers the scroll view on this item when it is tapped.
	/// </summary>
	public UIWidget item_box_UIWidget; //box
	public BoxCollider item_box_BoxCollider; //box
	public UIDragScrollView item_box_UIDragScrollView; //box
	public UICenterOnClick item_box_UICenterOnClick; //box
	/// <summary>
	/// A second drag surface under items/items and a sibling of ScrollView, with its own widget,
	/// collider and UIDragScrollView. Drags on it reach the scroll view without landing on an item
	/// box.
	/// </summary>
	public UIWidget items_DragScrollView_UIWidget; //DragScrollView
	public BoxCollider items_DragScrollView_BoxCollider; //DragScrollView
	public UIDragScrollView items_DragScrollView_UIDragScrollView; //DragScrollView
	public UITexture items_Texture_UITexture; //Texture
	/// <summary>
	/// gamestart carries its own UIPanel, so NGUI draws its widgets with this panel rather than the
	/// ScrollView panel. It is a sibling of ScrollView, so the list's clipping does not apply to
	/// it.
	/// </summary>
	public UIPanel items_gamestart_UIPanel; //gamestart
	/// <summary>
	/// have and nohave are sibling branches under gamestart. have holds only btn_start; nohave
	/// holds lock and seven option entries.
	/// </summary>
	public Transform gamestart_have_Transform; //have
	/// <summary>
	/// btn_start gets a collider, listener, button scale and texture but no separate UIWidget
	/// field; in NGUI the UITexture is itself a widget, so it covers that role for this node.
	/// </summary>
	public BoxCollider have_btn_start_BoxCollider; //btn_start
	/// <summary>
	/// NGUI's UIEventListener exposes delegates such as onClick that fire when the node's collider
	/// is hit. No handler is assigned in this class. Disabling the matching BoxCollider stops NGUI
	/// from delivering clicks to the node.
	/// </summary>
	public UIEventListener have_btn_start_UIEventListener; //btn_start
	/// <summary>
	/// UIButtonScale is the NGUI component that scales its target on hover and press. It is fetched
	/// for every clickable node here, next to that node's collider and listener.
	/// </summary>
	public UIButtonScale have_btn_start_UIButtonScale; //btn_start
	public UITexture have_btn_start_UITexture; //btn_start
	public Transform gamestart_nohave_Transform; //nohave
	public UISprite nohave_lock_UISprite; //lock
	/// <summary>
	/// Every nohave entry follows one pattern: UISprite, BoxCollider, UIEventListener and
	/// UIButtonScale on the entry node, then child labels or icons that differ from entry to entry.
	/// no7 and no6 have no icon, and no4 adds star.
	/// </summary>
	public UISprite nohave_no1_jinbi_UISprite; //no1_jinbi
	public BoxCollider nohave_no1_jinbi_BoxCollider; //no1_jinbi
	public UIEventListener nohave_no1_jinbi_UIEventListener; //no1_jinbi
	public UIButtonScale nohave_no1_jinbi_UIButtonScale; //no1_jinbi
	public UISprite no1_jinbi_icon_UISprite; //icon
	public UILabel no1_jinbi_lab_UILabel; //lab
	public UISprite nohave_no2_money_UISprite; //no2_money
	public BoxCollider nohave_no2_money_BoxCollider; //no2_money
	public UIEventListener nohave_no2_money_UIEventListener; //no2_money
	public UIButtonScale nohave_no2_money_UIButtonScale; //no2_money
	public UILabel no2_money_lab1_UILabel; //lab1
	public UISprite no2_money_icon_UISprite; //icon
	public UILabel no2_money_lab_UILabel; //lab
	public UISprite nohave_no3_guanggao_UISprite; //no3_guanggao
	public BoxCollider nohave_no3_guanggao_BoxCollider; //no3_guanggao
	public UIEventListener nohave_no3_guanggao_UIEventListener; //no3_guanggao
	public UIButtonScale nohave_no3_guanggao_UIButtonScale; //no3_guanggao
	public UILabel no3_guanggao_lab1_UILabel; //lab1
	public UISprite no3_guanggao_icon_UISprite; //icon
	public UILabel no3_guanggao_lab_UILabel; //lab
	/// <summary>
	/// Fetched from nohave/no3_guanggao/lab1, the same path as no3_guanggao_lab1_UILabel and not
	/// lab. The two fields are filled by identical lookups.
	/// </summary>
	public UILabel no3_guanggao_lab_UILabel1; //lab1
	public UISprite nohave_no5_duanwei_UISprite; //no5_duanwei
	public BoxCollider nohave_no5_duanwei_BoxCollider; //no5_duanwei
	public UIEventListener nohave_no5_duanwei_UIEventListener; //no5_duanwei
	public UIButtonScale nohave_no5_duanwei_UIButtonScale; //no5_duanwei
	public UISprite no5_duanwei_icon_UISprite; //icon
	public UILabel no5_duanwei_lab_UILabel; //lab
	/// <summary>
	/// no5, no7, no6 and no4 each have a jiesuo label; no1, no2 and no3 have none.
	/// </summary>
	public UILabel no5_duanwei_jiesuo_UILabel; //jiesuo
	public UISprite nohave_no7_loaddays_UISprite; //no7_loaddays
	public BoxCollider nohave_no7_loaddays_BoxCollider; //no7_loaddays
	public UIEventListener nohave_no7_loaddays_UIEventListener; //no7_loaddays
	public UIButtonScale nohave_no7_loaddays_UIButtonScale; //no7_loaddays
	public UILabel no7_loaddays_lab_UILabel; //lab
	public UILabel no7_loaddays_jiesuo_UILabel; //jiesuo
	/// <summary>
	/// no7 and no6 are the only entries with a desc label.
	/// </summary>
	public UILabel no7_loaddays_desc_UILabel; //desc
	public UISprite nohave_no6_pipeitime_UISprite; //no6_pipeitime
	public BoxCollider nohave_no6_pipeitime_BoxCollider; //no6_pipeitime
	public UIEventListener nohave_no6_pipeitime_UIEventListener; //no6_pipeitime
	public UIButtonScale nohave_no6_pipeitime_UIButtonScale; //no6_pipeitime
	public UILabel no6_pipeitime_lab_UILabel; //lab
	public UILabel no6_pipeitime_jiesuo_UILabel; //jiesuo
	public UILabel no6_pipeitime_desc_UILabel; //desc
	public UISprite nohave_no4_map_UISprite; //no4_map
	public BoxCollider nohave_no4_map_BoxCollider; //no4_map
	public UIEventListener nohave_no4_map_UIEventListener; //no4_map
	public UIButtonScale nohave_no4_map_UIButtonScale; //no4_map
	public UILabel no4_map_jiesuo_UILabel; //jiesuo
	public UILabel no4_map_lab_UILabel; //lab
	public UISprite no4_map_icon_UISprite; //icon
	public UILabel no4_map_star_UILabel; //star
	/// <summary>
	/// A texture directly under Anchor, separate from items_Texture_UITexture under
	/// Anchor/items/items.
	/// </summary>
	public UITexture Anchor_Texture_UITexture; //Texture
	/// <summary>
	/// Comes from Anchor/items/btns, a sibling of the inner items node, not from a node directly
	/// under Anchor as the prefix suggests.
	/// </summary>
	public Transform Anchor_btns_Transform; //btns
	/// <summary>
	/// Both btns entries have one shape: widget, collider, scale and listener on the button node,
	/// plus two child sprites named press and common.
	/// </summary>
	public UIWidget btns_btn_chuangguan_UIWidget; //btn_chuangguan
	public BoxCollider btns_btn_chuangguan_BoxCollider; //btn_chuangguan
	public UIButtonScale btns_btn_chuangguan_UIButtonScale; //btn_chuangguan
	public UIEventListener btns_btn_chuangguan_UIEventListener; //btn_chuangguan
	public UISprite btn_chuangguan_press_UISprite; //press
	public UISprite btn_chuangguan_common_UISprite; //common
	public UIWidget btns_btn_pipei_UIWidget; //btn_pipei
	public BoxCollider btns_btn_pipei_BoxCollider; //btn_pipei
	public UIButtonScale btns_btn_pipei_UIButtonScale; //btn_pipei
	public UIEventListener btns_btn_pipei_UIEventListener; //btn_pipei
	public UISprite btn_pipei_press_UISprite; //press
	public UISprite btn_pipei_common_UISprite; //common
	/// <summary>
	/// Comes from Anchor/top_left/topbtns. As an NGUI UIGrid it positions its direct children,
	/// which include btn_noad, btn_set, btn_qiandao and btn_zhuanpan.
	/// </summary>
	public UIGrid Anchor_topbtns_UIGrid; //topbtns
	public UISprite topbtns_btn_noad_UISprite; //btn_noad
	public BoxCollider topbtns_btn_noad_BoxCollider; //btn_noad
	public UIButtonScale topbtns_btn_noad_UIButtonScale; //btn_noad
	public UIEventListener topbtns_btn_noad_UIEventListener; //btn_noad
	public UISprite topbtns_btn_set_UISprite; //btn_set
	public BoxCollider topbtns_btn_set_BoxCollider; //btn_set
	public UIButtonScale topbtns_btn_set_UIButtonScale; //btn_set
	public UIEventListener topbtns_btn_set_UIEventListener; //btn_set
	/// <summary>
	/// btn_set and btn_gaiming each have a child sprite named sp, stored in separate fields.
	/// </summary>
	public UISprite btn_set_sp_UISprite; //sp
	/// <summary>
	/// Despite the topbtns prefix, btn_reward sits at Anchor/top_left/btn_reward. It is not a child
	/// of topbtns, so Anchor_topbtns_UIGrid does not position it.
	/// </summary>
	public UIWidget topbtns_btn_reward_UIWidget; //btn_reward
	public BoxCollider topbtns_btn_reward_BoxCollider; //btn_reward
	public UIEventListener topbtns_btn_reward_UIEventListener; //btn_reward
	public UIButtonScale topbtns_btn_reward_UIButtonScale; //btn_reward
	/// <summary>
	/// closed and open are sibling children of btn_reward. closed carries a label and a sprite;
	/// open only a bg sprite.
	/// </summary>
	public UISprite btn_reward_closed_UISprite; //closed
	public UILabel closed_lab_UILabel; //lab
	public UISprite closed_Sprite_UISprite; //Sprite
	public Transform btn_reward_open_Transform; //open
	public UISprite open_bg_UISprite; //bg
	public UISprite topbtns_btn_qiandao_UISprite; //btn_qiandao
	public BoxCollider topbtns_btn_qiandao_BoxCollider; //btn_qiandao
	public UIButtonScale topbtns_btn_qiandao_UIButtonScale; //btn_qiandao
	public UIEventListener topbtns_btn_qiandao_UIEventListener; //btn_qiandao
	public UISprite topbtns_btn_zhuanpan_UISprite; //btn_zhuanpan
	public BoxCollider topbtns_btn_zhuanpan_BoxCollider; //btn_zhuanpan
	public UIButtonScale topbtns_btn_zhuanpan_UIButtonScale; //btn_zhuanpan
	public UIEventListener topbtns_btn_zhuanpan_UIEventListener; //btn_zhuanpan
	/// <summary>
	/// The field name drops right, but the path is Anchor/top_right.
	/// </summary>
	public Transform Anchor_top_Transform; //top_right
	public UISprite top_icon_UISprite; //icon
	/// <summary>
	/// The num label next to the top_right icon; no text is set here.
	/// </summary>
	public UILabel top_num_UILabel; //num
	public UISprite top_btn_addmoney_UISprite; //btn_addmoney
	public BoxCollider top_btn_addmoney_BoxCollider; //btn_addmoney
	public UIButtonScale top_btn_addmoney_UIButtonScale; //btn_addmoney
	public UIEventListener top_btn_addmoney_UIEventListener; //btn_addmoney
	/// <summary>
	/// Despite the top prefix, bg_level comes from Anchor/top_left, next to topbtns and btn_reward.
	/// </summary>
	public UITexture top_bg_level_UITexture; //bg_level
	public UILabel bg_level_guojia_UILabel; //guojia
	public UILabel bg_level_name_UILabel; //name
	/// <summary>
	/// The path is Anchor/top_left/duanwei, a sibling of bg_level rather than its child as the
	/// prefix suggests.
	/// </summary>
	public UISprite bg_level_duanwei_UISprite; //duanwei
	public UIWidget bg_level_btn_gaiming_UIWidget; //btn_gaiming
	public BoxCollider bg_level_btn_gaiming_BoxCollider; //btn_gaiming
	public UIEventListener bg_level_btn_gaiming_UIEventListener; //btn_gaiming
	public UIButtonScale bg_level_btn_gaiming_UIButtonScale; //btn_gaiming
	public UISprite btn_gaiming_sp_UISprite; //sp
	/// <summary>
	/// exp is a UITexture with a child label named lab. Neither one is changed here.
	/// </summary>
	public UITexture bg_level_exp_UITexture; //exp
	public UILabel exp_lab_UILabel; //lab

	/// <summary>
	/// Unity calls Awake once when the object is loaded or instantiated, before any Start. Other
	/// components can rely on these fields from their Start, but the order of Awake calls across
	/// objects is not fixed, so reading them from another Awake may find them unassigned. Because
	/// the method is virtual, a subclass override must call base.Awake() or none of these lookups
	/// run.
	/// </summary>
	public virtual void Awake()
	{
		// Every lookup passes gameObject, so each path is relative to the object this script sits
		// on and must match the child names exactly. Renaming or moving a node in the hierarchy
		// means editing the matching string here.
		UIMainMenu_Anchor_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor");
		// Note the doubled items segment: the stored node is the inner items, and every list and
		// gamestart path below runs through Anchor/items/items.
		Anchor_items_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/items");
		// Where one node carries several components, each type gets its own call with the same
		// path; for example, ScrollView yields both a UIPanel and a UIScrollView.
		items_ScrollView_UIPanel = UITools.GetChildComponent<UIPanel>(gameObject, "Anchor/items/items/ScrollView");
		items_ScrollView_UIScrollView = UITools.GetChildComponent<UIScrollView>(gameObject, "Anchor/items/items/ScrollView");
		ScrollView_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/items/items/ScrollView/Grid");
		ScrollView_Grid_UICenterOnChild = UITools.GetChildComponent<UICenterOnChild>(gameObject, "Anchor/items/items/ScrollView/Grid");
		// The item's name, tex and box lookups all go through this path. A change to the item's
		// name in the hierarchy has to be made in all five strings.
		Grid_item_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/items/ScrollView/Grid/item");
		item_name_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/ScrollView/Grid/item/name");
		item_tex_UITexture = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/items/items/ScrollView/Grid/item/tex");
		item_box_UIWidget = UITools.GetChildComponent<UIWidget>(gameObject, "Anchor/items/items/ScrollView/Grid/item/box");
		item_box_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/ScrollView/Grid/item/box");
		item_box_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(gameObject, "Anchor/items/items/ScrollView/Grid/item/box");
		item_box_UICenterOnClick = UITools.GetChildComponent<UICenterOnClick>(gameObject, "Anchor/items/items/ScrollView/Grid/item/box");
		items_DragScrollView_UIWidget = UITools.GetChildComponent<UIWidget>(gameObject, "Anchor/items/items/DragScrollView");
		items_DragScrollView_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/DragScrollView");
		items_DragScrollView_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(gameObject, "Anchor/items/items/DragScrollView");
		items_Texture_UITexture = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/items/items/Texture");
		// The gamestart block starts here and runs through the last nohave entry. Both branches
		// share the prefix Anchor/items/items/gamestart/.
		items_gamestart_UIPanel = UITools.GetChildComponent<UIPanel>(gameObject, "Anchor/items/items/gamestart");
		gamestart_have_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/items/gamestart/have");
		have_btn_start_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/gamestart/have/btn_start");
		have_btn_start_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/items/gamestart/have/btn_start");
		have_btn_start_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/items/gamestart/have/btn_start");
		have_btn_start_UITexture = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/items/items/gamestart/have/btn_start");
		gamestart_nohave_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/items/gamestart/nohave");
		nohave_lock_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/lock");
		// The nohave entries are fetched in the order no1, no2, no3, no5, no7, no6, no4. The
		// numbers in the names do not follow the order of the calls, and no call depends on
		// another, so any order gives the same result.
		nohave_no1_jinbi_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no1_jinbi");
		nohave_no1_jinbi_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/gamestart/nohave/no1_jinbi");
		nohave_no1_jinbi_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/items/gamestart/nohave/no1_jinbi");
		nohave_no1_jinbi_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/items/gamestart/nohave/no1_jinbi");
		no1_jinbi_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no1_jinbi/icon");
		no1_jinbi_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no1_jinbi/lab");
		nohave_no2_money_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no2_money");
		nohave_no2_money_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/gamestart/nohave/no2_money");
		nohave_no2_money_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/items/gamestart/nohave/no2_money");
		nohave_no2_money_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/items/gamestart/nohave/no2_money");
		no2_money_lab1_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no2_money/lab1");
		no2_money_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no2_money/icon");
		no2_money_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no2_money/lab");
		nohave_no3_guanggao_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no3_guanggao");
		nohave_no3_guanggao_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/gamestart/nohave/no3_guanggao");
		nohave_no3_guanggao_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/items/gamestart/nohave/no3_guanggao");
		nohave_no3_guanggao_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/items/gamestart/nohave/no3_guanggao");
		no3_guanggao_lab1_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no3_guanggao/lab1");
		no3_guanggao_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no3_guanggao/icon");
		no3_guanggao_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no3_guanggao/lab");
		// Same path as the line above, so both fields end up holding the result of one lookup on
		// lab1.
		no3_guanggao_lab_UILabel1 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no3_guanggao/lab1");
		nohave_no5_duanwei_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no5_duanwei");
		nohave_no5_duanwei_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/gamestart/nohave/no5_duanwei");
		nohave_no5_duanwei_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/items/gamestart/nohave/no5_duanwei");
		nohave_no5_duanwei_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/items/gamestart/nohave/no5_duanwei");
		no5_duanwei_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no5_duanwei/icon");
		no5_duanwei_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no5_duanwei/lab");
		no5_duanwei_jiesuo_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no5_duanwei/jiesuo");
		nohave_no7_loaddays_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no7_loaddays");
		nohave_no7_loaddays_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/gamestart/nohave/no7_loaddays");
		nohave_no7_loaddays_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/items/gamestart/nohave/no7_loaddays");
		nohave_no7_loaddays_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/items/gamestart/nohave/no7_loaddays");
		no7_loaddays_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no7_loaddays/lab");
		no7_loaddays_jiesuo_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no7_loaddays/jiesuo");
		no7_loaddays_desc_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no7_loaddays/desc");
		nohave_no6_pipeitime_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no6_pipeitime");
		nohave_no6_pipeitime_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/gamestart/nohave/no6_pipeitime");
		nohave_no6_pipeitime_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/items/gamestart/nohave/no6_pipeitime");
		nohave_no6_pipeitime_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/items/gamestart/nohave/no6_pipeitime");
		no6_pipeitime_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no6_pipeitime/lab");
		no6_pipeitime_jiesuo_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no6_pipeitime/jiesuo");
		no6_pipeitime_desc_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no6_pipeitime/desc");
		nohave_no4_map_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no4_map");
		nohave_no4_map_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/items/gamestart/nohave/no4_map");
		nohave_no4_map_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/items/gamestart/nohave/no4_map");
		nohave_no4_map_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/items/gamestart/nohave/no4_map");
		no4_map_jiesuo_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no4_map/jiesuo");
		no4_map_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no4_map/lab");
		no4_map_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/items/gamestart/nohave/no4_map/icon");
		no4_map_star_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/items/items/gamestart/nohave/no4_map/star");
		// Anchor/Texture is fetched between the items and btns groups although it sits directly
		// under Anchor. The position of a call does not matter, because each lookup stands alone.
		Anchor_Texture_UITexture = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/Texture");
		Anchor_btns_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/items/btns");
		btns_btn_chuangguan_UIWidget = UITools.GetChildComponent<UIWidget>(gameObject, "Anchor/items/btns/btn_chuangguan");
		btns_btn_chuangguan_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/btns/btn_chuangguan");
		btns_btn_chuangguan_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/btns/btn_chuangguan");
		btns_btn_chuangguan_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/btns/btn_chuangguan");
		btn_chuangguan_press_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/btns/btn_chuangguan/press");
		btn_chuangguan_common_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/btns/btn_chuangguan/common");
		btns_btn_pipei_UIWidget = UITools.GetChildComponent<UIWidget>(gameObject, "Anchor/items/btns/btn_pipei");
		btns_btn_pipei_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/items/btns/btn_pipei");
		btns_btn_pipei_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/items/btns/btn_pipei");
		btns_btn_pipei_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/items/btns/btn_pipei");
		btn_pipei_press_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/btns/btn_pipei/press");
		btn_pipei_common_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/items/btns/btn_pipei/common");
		Anchor_topbtns_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/top_left/topbtns");
		topbtns_btn_noad_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/topbtns/btn_noad");
		topbtns_btn_noad_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top_left/topbtns/btn_noad");
		topbtns_btn_noad_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top_left/topbtns/btn_noad");
		topbtns_btn_noad_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top_left/topbtns/btn_noad");
		topbtns_btn_set_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/topbtns/btn_set");
		topbtns_btn_set_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top_left/topbtns/btn_set");
		topbtns_btn_set_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top_left/topbtns/btn_set");
		topbtns_btn_set_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top_left/topbtns/btn_set");
		btn_set_sp_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/topbtns/btn_set/sp");
		// The btn_reward block interrupts the topbtns sequence; btn_qiandao and btn_zhuanpan
		// resume under topbtns afterward.
		topbtns_btn_reward_UIWidget = UITools.GetChildComponent<UIWidget>(gameObject, "Anchor/top_left/btn_reward");
		topbtns_btn_reward_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top_left/btn_reward");
		topbtns_btn_reward_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top_left/btn_reward");
		topbtns_btn_reward_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top_left/btn_reward");
		btn_reward_closed_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/btn_reward/closed");
		closed_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top_left/btn_reward/closed/lab");
		closed_Sprite_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/btn_reward/closed/Sprite");
		btn_reward_open_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top_left/btn_reward/open");
		open_bg_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/btn_reward/open/bg");
		topbtns_btn_qiandao_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/topbtns/btn_qiandao");
		topbtns_btn_qiandao_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top_left/topbtns/btn_qiandao");
		topbtns_btn_qiandao_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top_left/topbtns/btn_qiandao");
		topbtns_btn_qiandao_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top_left/topbtns/btn_qiandao");
		topbtns_btn_zhuanpan_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/topbtns/btn_zhuanpan");
		topbtns_btn_zhuanpan_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top_left/topbtns/btn_zhuanpan");
		topbtns_btn_zhuanpan_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top_left/topbtns/btn_zhuanpan");
		topbtns_btn_zhuanpan_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top_left/topbtns/btn_zhuanpan");
		// top_right is the only group outside top_left and items. It holds an icon, a num label
		// and btn_addmoney.
		Anchor_top_Transform = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top_right");
		top_icon_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_right/icon");
		top_num_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top_right/num");
		top_btn_addmoney_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_right/btn_addmoney");
		top_btn_addmoney_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top_right/btn_addmoney");
		top_btn_addmoney_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top_right/btn_addmoney");
		top_btn_addmoney_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top_right/btn_addmoney");
		// The bg_level lookups run through its guojia and name labels, btn_gaiming and exp. The
		// duanwei lookup in between uses a path directly under top_left.
		top_bg_level_UITexture = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/top_left/bg_level");
		bg_level_guojia_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top_left/bg_level/guojia");
		bg_level_name_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top_left/bg_level/name");
		bg_level_duanwei_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/duanwei");
		bg_level_btn_gaiming_UIWidget = UITools.GetChildComponent<UIWidget>(gameObject, "Anchor/top_left/bg_level/btn_gaiming");
		bg_level_btn_gaiming_BoxCollider = UITools.GetChildComponent<BoxCollider>(gameObject, "Anchor/top_left/bg_level/btn_gaiming");
		bg_level_btn_gaiming_UIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top_left/bg_level/btn_gaiming");
		bg_level_btn_gaiming_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(gameObject, "Anchor/top_left/bg_level/btn_gaiming");
		btn_gaiming_sp_UISprite = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top_left/bg_level/btn_gaiming/sp");
		bg_level_exp_UITexture = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/top_left/bg_level/exp");
		// exp/lab is the deepest path in the top_left block and the last lookup, so every field is
		// set by the time Awake returns.
		exp_lab_UILabel = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top_left/bg_level/exp/lab");
	}
}
