/*
 * Holds references to the NGUI widgets of a map info panel and fills all of them in Awake by
 * looking each one up under this object's own hierarchy with a slash-separated path. Under Anchor,
 * the panel's nodes fall into a few groups: a backdrop texture and close button, a task area, a
 * ranking area with two tab buttons and a scrolling grid, and map_open and map_closed groups with
 * their buttons and labels. Beyond these lookups the class adds no behaviour. Because every path
 * is a plain string, each one must match the prefab's node names exactly.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour so that Unity calls Awake when the object initialises. It must sit on
/// the panel's root object, because every path in Awake is resolved from this.gameObject.
/// </summary>
public class UIMapInfoView : MonoBehaviour
{
    /// <summary>
    /// Backdrop texture at Anchor/tex. The next two fields are the BoxCollider and UIDragScrollView
    /// on that same node, so all three refer to components of one object.
    /// </summary>
    public UITexture Anchor_tex_UITexture;

    public UnityEngine.BoxCollider Anchor_tex_BoxCollider;

    public UIDragScrollView Anchor_tex_UIDragScrollView;

    public UnityEngine.Transform ScrollView_btn_closed_Transform;

    /// <summary>
    /// Despite the ScrollView prefix, this field and the btn_closed fields after it are looked up
    /// at Anchor/btn_closed, directly under Anchor.
    /// </summary>
    public UISprite ScrollView_btn_closed_UISprite;

    public UnityEngine.BoxCollider ScrollView_btn_closed_BoxCollider;

    public UIEventListener ScrollView_btn_closed_UIEventListener;

    public UIButtonScale ScrollView_btn_closed_UIButtonScale;

    public UIDragScrollView ScrollView_btn_closed_UIDragScrollView;

    /// <summary>
    /// Root of the task area at Anchor/parent/top_center/UITask. The Grid, taskItem, sp_task and bg
    /// fields that follow all sit beneath this node.
    /// </summary>
    public UnityEngine.Transform ScrollView_UITask_Transform;

    public UIGrid UITask_Grid_UIGrid;

    /// <summary>
    /// Awake looks up only the one path .../Grid/taskItem, so this field refers to that single node
    /// rather than to every item the grid may hold.
    /// </summary>
    public UISprite Grid_taskItem_UISprite;

    public UISprite taskItem_star_UISprite;

    public UILabel taskItem_lab_UILabel;

    public UISprite UITask_sp_task_UISprite;

    public UILabel sp_task_lab_UILabel;

    public UISprite sp_task_icon_UISprite;

    public UITexture UITask_bg_UITexture;

    /// <summary>
    /// Root of the ranking area. It is placed under Anchor/parent directly rather than under
    /// top_center like the task and map groups.
    /// </summary>
    public UnityEngine.Transform ScrollView_UIRank_Transform;

    /// <summary>
    /// The myRank texture has two labels, lab_rank and lab_time, and each of those has its own
    /// nested lab child, held in the next four fields.
    /// </summary>
    public UITexture UIRank_myRank_UITexture;

    public UILabel myRank_lab_rank_UILabel;

    public UILabel lab_rank_lab_UILabel;

    public UILabel myRank_lab_time_UILabel;

    public UILabel lab_time_lab_UILabel;

    public UnityEngine.Transform UIRank_btns_Transform;

    /// <summary>
    /// The btn_quanguo tab carries a widget, collider, event listener and drag component on one
    /// node, with press and commom sprites and a lab label as children. The btn_quanqiu fields
    /// below follow the same layout.
    /// </summary>
    public UIWidget btns_btn_quanguo_UIWidget;

    public UnityEngine.BoxCollider btns_btn_quanguo_BoxCollider;

    public UIEventListener btns_btn_quanguo_UIEventListener;

    public UIDragScrollView btns_btn_quanguo_UIDragScrollView;

    public UISprite btn_quanguo_press_UISprite;

    public UISprite btn_quanguo_commom_UISprite;

    public UILabel btn_quanguo_lab_UILabel;

    public UIWidget btns_btn_quanqiu_UIWidget;

    public UnityEngine.BoxCollider btns_btn_quanqiu_BoxCollider;

    public UIEventListener btns_btn_quanqiu_UIEventListener;

    public UIDragScrollView btns_btn_quanqiu_UIDragScrollView;

    public UISprite btn_quanqiu_press_UISprite;

    public UISprite btn_quanqiu_commom_UISprite;

    public UILabel btn_quanqiu_lab_UILabel;

    public UISprite UIRank_sp_rank_UISprite;

    public UILabel UIRank_lab_rank_UILabel;

    public UILabel UIRank_lab_guojia_UILabel;

    public UILabel UIRank_lab_name_UILabel;

    public UILabel UIRank_lab_time_UILabel;

    /// <summary>
    /// This panel and the UIScrollView in the next field are fetched from the same ScrollView node.
    /// </summary>
    public UIPanel UIRank_ScrollView_UIPanel;

    public UIScrollView UIRank_ScrollView_UIScrollView;

    public UIGrid ScrollView_Grid_UIGrid;

    /// <summary>
    /// The single rankItem node under the grid; its guojia, rank_tex (with a line child), name,
    /// time and rank_lab children fill the fields after it.
    /// </summary>
    public UISprite Grid_rankItem_UISprite;

    public UILabel rankItem_guojia_UILabel;

    public UISprite rankItem_rank_tex_UISprite;

    public UISprite rank_tex_line_UISprite;

    public UILabel rankItem_name_UILabel;

    public UILabel rankItem_time_UILabel;

    public UILabel rankItem_rank_lab_UILabel;

    public UIWidget ScrollView_Container_UIWidget;

    public UITexture UIRank_bg_UITexture;

    public UnityEngine.BoxCollider UIRank_bg_BoxCollider;

    public UIDragScrollView UIRank_bg_UIDragScrollView;

    /// <summary>
    /// The null node under UIRank and its Label child are looked up like every other node; Awake
    /// does not change their visibility.
    /// </summary>
    public UnityEngine.Transform UIRank_null_Transform;

    public UILabel null_Label_UILabel;

    /// <summary>
    /// Despite the ScrollView prefix, Container_up and Container_down are looked up directly under
    /// Anchor, not inside a scroll view.
    /// </summary>
    public UIWidget ScrollView_Container_up_UIWidget;

    public UIWidget ScrollView_Container_down_UIWidget;

    /// <summary>
    /// Root of the map_open group under Anchor/parent/top_center, alongside UITask and map_closed.
    /// </summary>
    public UnityEngine.Transform ScrollView_map_open_Transform;

    public UISprite map_open_btn_start_UISprite;

    public UnityEngine.BoxCollider map_open_btn_start_BoxCollider;

    public UIEventListener map_open_btn_start_UIEventListener;

    public UIButtonScale map_open_btn_start_UIButtonScale;

    /// <summary>
    /// Typed UISprite, and Awake also requests a UISprite at btn_start/lab, so this field holds the
    /// sprite on that node even though its name ends in UILabel.
    /// </summary>
    public UISprite btn_start_Label_UILabel;

    /// <summary>
    /// Unlike btn_start, the btn_tiaoguobenguan node also has a UIDragScrollView, and its text
    /// child is named Label rather than lab.
    /// </summary>
    public UISprite map_open_btn_tiaoguobenguan_UISprite;

    public UIButtonScale map_open_btn_tiaoguobenguan_UIButtonScale;

    public UnityEngine.BoxCollider map_open_btn_tiaoguobenguan_BoxCollider;

    public UIEventListener map_open_btn_tiaoguobenguan_UIEventListener;

    public UIDragScrollView map_open_btn_tiaoguobenguan_UIDragScrollView;

    public UILabel btn_tiaoguobenguan_Label_UILabel;

    public UILabel map_open_lab_title_UILabel;

    public UITexture lab_title_bg_UITexture;

    /// <summary>
    /// Root of the map_closed group, which holds the btn_tv button, the desc1, desc2 and num
    /// labels, and a star sprite with icon and num children.
    /// </summary>
    public UnityEngine.Transform ScrollView_map_closed_Transform;

    public UISprite map_closed_btn_tv_UISprite;

    public UnityEngine.BoxCollider map_closed_btn_tv_BoxCollider;

    public UIButtonScale map_closed_btn_tv_UIButtonScale;

    public UIEventListener map_closed_btn_tv_UIEventListener;

    public UILabel btn_tv_Label_UILabel;

    public UILabel map_closed_desc1_UILabel;

    public UILabel map_closed_desc2_UILabel;

    public UILabel map_closed_num_UILabel;

    public UISprite map_closed_star_UISprite;

    public UISprite star_icon_UISprite;

    public UILabel star_num_UILabel;

    /// <summary>
    /// Declared last but assigned first in Awake. Its path is just Anchor, the parent of every
    /// other node looked up here.
    /// </summary>
    public UnityEngine.Transform UIMapInfo_Anchor_Transform;

    /// <summary>
    /// Unity calls Awake once per instance, before Start. Each assignment overwrites any value set
    /// in the Inspector. Because the method is virtual, a subclass that overrides it must call
    /// base.Awake(), or none of these fields get assigned.
    /// </summary>
    public virtual void Awake()
    {
        // Every lookup starts from this.gameObject rather than from a child found earlier, so the
        // statements do not depend on one another and their order can change freely.
        this.UIMapInfo_Anchor_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor");
        // The same path appears several times in a row with a different type argument each time,
        // once for each component on that node.
        this.Anchor_tex_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/tex");
        this.Anchor_tex_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/tex");
        this.Anchor_tex_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/tex");
        this.ScrollView_btn_closed_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/btn_closed");
        this.ScrollView_btn_closed_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/btn_closed");
        this.ScrollView_btn_closed_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/btn_closed");
        this.ScrollView_btn_closed_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/btn_closed");
        this.ScrollView_btn_closed_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/btn_closed");
        // From here to the bg texture, every path runs through Anchor/parent/top_center/UITask.
        this.ScrollView_UITask_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/parent/top_center/UITask");
        this.UITask_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(this.gameObject, "Anchor/parent/top_center/UITask/Grid");
        this.Grid_taskItem_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/UITask/Grid/taskItem");
        this.taskItem_star_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/UITask/Grid/taskItem/star");
        this.taskItem_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/top_center/UITask/Grid/taskItem/lab");
        this.UITask_sp_task_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/UITask/sp_task");
        this.sp_task_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/top_center/UITask/sp_task/lab");
        this.sp_task_icon_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/UITask/sp_task/icon");
        this.UITask_bg_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/parent/top_center/UITask/bg");
        // The ranking lookups share the prefix Anchor/parent/UIRank, so moving or renaming that
        // node in the prefab means editing every path through to the null Label.
        this.ScrollView_UIRank_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/parent/UIRank");
        this.UIRank_myRank_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/parent/UIRank/myRank");
        this.myRank_lab_rank_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/myRank/lab_rank");
        this.lab_rank_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/myRank/lab_rank/lab");
        this.myRank_lab_time_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/myRank/lab_time");
        this.lab_time_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/myRank/lab_time/lab");
        this.UIRank_btns_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/parent/UIRank/btns");
        this.btns_btn_quanguo_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanguo");
        this.btns_btn_quanguo_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanguo");
        this.btns_btn_quanguo_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanguo");
        this.btns_btn_quanguo_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanguo");
        this.btn_quanguo_press_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanguo/press");
        this.btn_quanguo_commom_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanguo/commom");
        this.btn_quanguo_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanguo/lab");
        this.btns_btn_quanqiu_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanqiu");
        this.btns_btn_quanqiu_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanqiu");
        this.btns_btn_quanqiu_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanqiu");
        this.btns_btn_quanqiu_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanqiu");
        this.btn_quanqiu_press_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanqiu/press");
        this.btn_quanqiu_commom_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanqiu/commom");
        this.btn_quanqiu_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/btns/btn_quanqiu/lab");
        this.UIRank_sp_rank_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/UIRank/sp_rank");
        this.UIRank_lab_rank_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/lab_rank");
        this.UIRank_lab_guojia_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/lab_guojia");
        this.UIRank_lab_name_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/lab_name");
        this.UIRank_lab_time_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/lab_time");
        // The UIPanel and UIScrollView are read from one ScrollView node, and the Grid and
        // Container below are its children.
        this.UIRank_ScrollView_UIPanel = UITools.GetChildComponent<UIPanel>(this.gameObject, "Anchor/parent/UIRank/ScrollView");
        this.UIRank_ScrollView_UIScrollView = UITools.GetChildComponent<UIScrollView>(this.gameObject, "Anchor/parent/UIRank/ScrollView");
        this.ScrollView_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(this.gameObject, "Anchor/parent/UIRank/ScrollView/Grid");
        this.Grid_rankItem_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/UIRank/ScrollView/Grid/rankItem");
        this.rankItem_guojia_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/ScrollView/Grid/rankItem/guojia");
        this.rankItem_rank_tex_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/UIRank/ScrollView/Grid/rankItem/rank_tex");
        this.rank_tex_line_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/UIRank/ScrollView/Grid/rankItem/rank_tex/line");
        this.rankItem_name_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/ScrollView/Grid/rankItem/name");
        this.rankItem_time_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/ScrollView/Grid/rankItem/time");
        this.rankItem_rank_lab_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/ScrollView/Grid/rankItem/rank_lab");
        this.ScrollView_Container_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/parent/UIRank/ScrollView/Container");
        this.UIRank_bg_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/parent/UIRank/bg");
        this.UIRank_bg_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/parent/UIRank/bg");
        this.UIRank_bg_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/parent/UIRank/bg");
        this.UIRank_null_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/parent/UIRank/null");
        this.null_Label_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/UIRank/null/Label");
        // These two widgets are looked up directly under Anchor, unlike the rank Container, which
        // is under UIRank/ScrollView.
        this.ScrollView_Container_up_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/Container_up");
        this.ScrollView_Container_down_UIWidget = UITools.GetChildComponent<UIWidget>(this.gameObject, "Anchor/Container_down");
        this.ScrollView_map_open_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/parent/top_center/map_open");
        this.map_open_btn_start_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/map_open/btn_start");
        this.map_open_btn_start_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/parent/top_center/map_open/btn_start");
        this.map_open_btn_start_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/parent/top_center/map_open/btn_start");
        this.map_open_btn_start_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/parent/top_center/map_open/btn_start");
        // The type argument here is UISprite, matching the field's declared type rather than its
        // name.
        this.btn_start_Label_UILabel = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/map_open/btn_start/lab");
        this.map_open_btn_tiaoguobenguan_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/map_open/btn_tiaoguobenguan");
        this.map_open_btn_tiaoguobenguan_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/parent/top_center/map_open/btn_tiaoguobenguan");
        this.map_open_btn_tiaoguobenguan_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/parent/top_center/map_open/btn_tiaoguobenguan");
        this.map_open_btn_tiaoguobenguan_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/parent/top_center/map_open/btn_tiaoguobenguan");
        this.map_open_btn_tiaoguobenguan_UIDragScrollView = UITools.GetChildComponent<UIDragScrollView>(this.gameObject, "Anchor/parent/top_center/map_open/btn_tiaoguobenguan");
        this.btn_tiaoguobenguan_Label_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/top_center/map_open/btn_tiaoguobenguan/Label");
        this.map_open_lab_title_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/top_center/map_open/lab_title");
        this.lab_title_bg_UITexture = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/parent/top_center/map_open/lab_title/bg");
        // The map_closed lookups mirror map_open, both under Anchor/parent/top_center. The star
        // child with its icon and num labels is looked up last.
        this.ScrollView_map_closed_Transform = UITools.GetChildComponent<UnityEngine.Transform>(this.gameObject, "Anchor/parent/top_center/map_closed");
        this.map_closed_btn_tv_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/map_closed/btn_tv");
        this.map_closed_btn_tv_BoxCollider = UITools.GetChildComponent<UnityEngine.BoxCollider>(this.gameObject, "Anchor/parent/top_center/map_closed/btn_tv");
        this.map_closed_btn_tv_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(this.gameObject, "Anchor/parent/top_center/map_closed/btn_tv");
        this.map_closed_btn_tv_UIEventListener = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/parent/top_center/map_closed/btn_tv");
        this.btn_tv_Label_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/top_center/map_closed/btn_tv/Label");
        this.map_closed_desc1_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/top_center/map_closed/desc1");
        this.map_closed_desc2_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/top_center/map_closed/desc2");
        this.map_closed_num_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/top_center/map_closed/num");
        this.map_closed_star_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/map_closed/star");
        this.star_icon_UISprite = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/parent/top_center/map_closed/star/icon");
        this.star_num_UILabel = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/parent/top_center/map_closed/star/num");
    }
}
