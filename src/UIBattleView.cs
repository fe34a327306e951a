/*
 * Binds the battle view's child components to public fields once, in Awake, by fetching each one
 * through UITools.GetChildComponent with a slash-separated path relative to this object. Under
 * Anchor the fields fall into groups: the piaoyi button, the chuangguan top bar with its counters
 * and coin display, the pipei ranking list and top bar, and the pause and continue buttons. Each
 * path must match the prefab hierarchy exactly. Renaming or moving a node in the prefab means
 * changing the matching string here.
 */
using UnityEngine;
public class UIBattleView : MonoBehaviour
{
	/// <summary>
	/// Root of all the groups below. Every other path starts with Anchor.
	/// </summary>
	public Transform UIBattle_Anchor_Transform;
	/// <summary>
	/// The piaoyi button group is a node with an open-state widget and a separate piaoyi_closed
	/// texture beside it.
	/// </summary>
	public Transform Anchor_piaoyi_Transform;
	public BoxCollider piaoyi_piaoyi_BoxCollider;
	public UIButtonScale piaoyi_piaoyi_UIButtonScale;
	public UIEventListener piaoyi_piaoyi_UIEventListener;
	public UIWidget piaoyi_piaoyi_UIWidget;
	public UITexture piaoyi_piaoyi_closed_UITexture;
	/// <summary>
	/// Fields from here to chuangguan_lab_defen_num belong to the chuangguan branch: a top bar with
	/// level, background, slider, thumb, level background and distance, then two score labels.
	/// </summary>
	public Transform Anchor_chuangguan_Transform;
	public Transform chuangguan_top_Transform;
	public UILabel top_level_UILabel;
	public UISprite top_bg_UISprite;
	public UISprite top_slider_UISprite;
	public UISprite top_slider_UISlider;
	public UIWidget slider_thumb_UIWidget;
	public UISprite thumb_Sprite_UISprite;
	public UISprite top_levelbg_UISprite;
	public UILabel top_distance_UILabel;
	public UILabel chuangguan_lab_defen_UILabel;
	public UILabel chuangguan_lab_defen_num_UILabel;
	/// <summary>
	/// This grid's two item nodes, jiasudai and piaoyi, each have their own bg sprite, sp sprite
	/// and num label. The grid lays them out.
	/// </summary>
	public UIGrid chuangguan_Grid_UIGrid;
	public Transform Grid_jiasudai_Transform;
	public UISprite jiasudai_bg_UISprite;
	public UISprite jiasudai_sp_UISprite;
	public UILabel jiasudai_num_UILabel;
	public Transform Grid_piaoyi_Transform;
	public UISprite piaoyi_bg_UISprite;
	public UISprite piaoyi_sp_UISprite;
	public UILabel piaoyi_num_UILabel;
	/// <summary>
	/// The coin display sits directly under chuangguan, beside the grid rather than inside it, and
	/// has the same bg, sp and num layout as the grid items.
	/// </summary>
	public Transform chuangguan_jinbi_Transform;
	public UISprite jinbi_bg_UISprite;
	public UISprite jinbi_sp_UISprite;
	public UILabel jinbi_num_UILabel;
	/// <summary>
	/// The pipei branch mirrors the chuangguan top bar under pipeiTop and adds a ranking grid. In
	/// the paths the grid lives under an extra rank node that the field names leave out.
	/// </summary>
	public Transform Anchor_pipei_Transform;
	public UIGrid pipei_Grid_UIGrid;
	/// <summary>
	/// Only one rankitem node is bound, the one found at the fixed path, with country, name,
	/// background and rank fields.
	/// </summary>
	public Transform Grid_rankitem_Transform;
	public UILabel rankitem_guojia_UILabel;
	public UILabel rankitem_name_UILabel;
	public UISprite rankitem_bg_UISprite;
	public UISprite rankitem_rank_UISprite;
	public Transform pipei_pipeiTop_Transform;
	public UILabel pipeiTop_level_UILabel;
	public UISprite pipeiTop_bg_UISprite;
	public UISprite pipeiTop_pipeiSlider_UISprite;
	public UISprite pipeiTop_pipeiSlider_UISlider;
	public UIWidget pipeiSlider_pipeithumb_UIWidget;
	public UISprite pipeithumb_Sprite_UISprite;
	public UISprite pipeiTop_levelbg_UISprite;
	public UILabel pipeiTop_distance_UILabel;
	/// <summary>
	/// Each button gets four fields from a single node: its sprite, collider, scale effect and
	/// event listener.
	/// </summary>
	public UISprite Anchor_btn_pause_UISprite;
	public BoxCollider Anchor_btn_pause_BoxCollider;
	public UIButtonScale Anchor_btn_pause_UIButtonScale;
	public UIEventListener Anchor_btn_pause_UIEventListener;
	public UISprite Anchor_btn_continue_UISprite;
	public BoxCollider Anchor_btn_continue_BoxCollider;
	public UIButtonScale Anchor_btn_continue_UIButtonScale;
	public UIEventListener Anchor_btn_continue_UIEventListener;

	/// <summary>
	/// This is virtual so a subclass can extend it. An override that does not call base.Awake
	/// leaves every field here unset. Unity runs Awake once when the object is first active, so
	/// later code such as Start can read these fields.
	/// </summary>
	public virtual void Awake()
	{
		// The third argument is passed as false on every lookup in this method.
		this.UIBattle_Anchor_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor", false);
		this.Anchor_piaoyi_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/piaoyi", false);
		// Four fields come from the same node, Anchor/piaoyi/piaoyi, one for each component type.
		// Each field holds whatever the lookup returns for that type.
		this.piaoyi_piaoyi_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/piaoyi/piaoyi", false);
		this.piaoyi_piaoyi_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/piaoyi/piaoyi", false);
		this.piaoyi_piaoyi_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "Anchor/piaoyi/piaoyi", false);
		this.piaoyi_piaoyi_UIWidget = UITools.GetChildComponent<UIWidget>(base.gameObject, "Anchor/piaoyi/piaoyi", false);
		this.piaoyi_piaoyi_closed_UITexture = UITools.GetChildComponent<UITexture>(base.gameObject, "Anchor/piaoyi/piaoyi_closed", false);
		this.Anchor_chuangguan_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/chuangguan", false);
		this.chuangguan_top_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/chuangguan/top", false);
		// From here through lab_defen_num, the paths go through Anchor/chuangguan/top or directly
		// under chuangguan.
		this.top_level_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/chuangguan/top/level", false);
		this.top_bg_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/top/bg", false);
		this.top_slider_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/top/slider", false);
		this.top_slider_UISlider = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/top/slider", false);
		this.slider_thumb_UIWidget = UITools.GetChildComponent<UIWidget>(base.gameObject, "Anchor/chuangguan/top/slider/thumb", false);
		this.thumb_Sprite_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/top/slider/thumb/Sprite", false);
		this.top_levelbg_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/top/levelbg", false);
		this.top_distance_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/chuangguan/top/distance", false);
		this.chuangguan_lab_defen_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/chuangguan/lab_defen", false);
		this.chuangguan_lab_defen_num_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/chuangguan/lab_defen_num", false);
		this.chuangguan_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(base.gameObject, "Anchor/chuangguan/Grid", false);
		this.Grid_jiasudai_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/chuangguan/Grid/jiasudai", false);
		this.jiasudai_bg_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/Grid/jiasudai/bg", false);
		this.jiasudai_sp_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/Grid/jiasudai/sp", false);
		this.jiasudai_num_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/chuangguan/Grid/jiasudai/num", false);
		this.Grid_piaoyi_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/chuangguan/Grid/piaoyi", false);
		this.piaoyi_bg_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/Grid/piaoyi/bg", false);
		this.piaoyi_sp_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/Grid/piaoyi/sp", false);
		this.piaoyi_num_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/chuangguan/Grid/piaoyi/num", false);
		this.chuangguan_jinbi_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/chuangguan/jinbi", false);
		this.jinbi_bg_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/jinbi/bg", false);
		this.jinbi_sp_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/chuangguan/jinbi/sp", false);
		this.jinbi_num_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/chuangguan/jinbi/num", false);
		this.Anchor_pipei_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/pipei", false);
		// The path includes the rank node between pipei and Grid, so moving the grid in the prefab
		// changes this string and every rankitem path below it.
		this.pipei_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(base.gameObject, "Anchor/pipei/rank/Grid", false);
		this.Grid_rankitem_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/pipei/rank/Grid/rankitem", false);
		this.rankitem_guojia_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/pipei/rank/Grid/rankitem/guojia", false);
		this.rankitem_name_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/pipei/rank/Grid/rankitem/name", false);
		this.rankitem_bg_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/pipei/rank/Grid/rankitem/bg", false);
		this.rankitem_rank_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/pipei/rank/Grid/rankitem/rank", false);
		// The pipeiTop lookups follow the same child names as the chuangguan top bar: level, bg, a
		// slider with thumb/Sprite, levelbg and distance.
		this.pipei_pipeiTop_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/pipei/pipeiTop", false);
		this.pipeiTop_level_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/pipei/pipeiTop/level", false);
		this.pipeiTop_bg_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/pipei/pipeiTop/bg", false);
		this.pipeiTop_pipeiSlider_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/pipei/pipeiTop/pipeiSlider", false);
		this.pipeiTop_pipeiSlider_UISlider = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/pipei/pipeiTop/pipeiSlider", false);
		this.pipeiSlider_pipeithumb_UIWidget = UITools.GetChildComponent<UIWidget>(base.gameObject, "Anchor/pipei/pipeiTop/pipeiSlider/pipeithumb", false);
		this.pipeithumb_Sprite_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/pipei/pipeiTop/pipeiSlider/pipeithumb/Sprite", false);
		this.pipeiTop_levelbg_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/pipei/pipeiTop/levelbg", false);
		this.pipeiTop_distance_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/pipei/pipeiTop/distance", false);
		// The pause button and the continue button are separate nodes directly under Anchor, each
		// read for four component types.
		this.Anchor_btn_pause_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/btn_pause", false);
		this.Anchor_btn_pause_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/btn_pause", false);
		this.Anchor_btn_pause_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/btn_pause", false);
		this.Anchor_btn_pause_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "Anchor/btn_pause", false);
		this.Anchor_btn_continue_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/btn_continue", false);
		this.Anchor_btn_continue_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/btn_continue", false);
		this.Anchor_btn_continue_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/btn_continue", false);
		this.Anchor_btn_continue_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "Anchor/btn_continue", false);
	}
}
