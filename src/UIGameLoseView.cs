/*
 * Binds the lose screen's child components to public fields in Awake, using
 * UITools.GetChildComponent with paths relative to this object. The layout is a main-scene button
 * under Anchor, a centered grid holding a title and the fuhuo and play-again buttons, and a full
 * mask node outside Anchor. Field names leave out the center node that appears in the paths, so
 * each path string, not the field name, has to match the prefab.
 */
using UnityEngine;
public class UIGameLoseView : MonoBehaviour
{
	public Transform UIGameLose_Anchor_Transform;
	/// <summary>
	/// The main-scene button sits directly under Anchor, and four component fields are read from
	/// that one node.
	/// </summary>
	public BoxCollider Anchor_btn_mainscene_BoxCollider;
	public UIButtonScale Anchor_btn_mainscene_UIButtonScale;
	public UIEventListener Anchor_btn_mainscene_UIEventListener;
	public UISprite Anchor_btn_mainscene_UISprite;
	/// <summary>
	/// The grid and its children live under Anchor/center/Grid. The field names drop the center
	/// level.
	/// </summary>
	public UIGrid Anchor_Grid_UIGrid;
	public UILabel Grid_title_UILabel;
	/// <summary>
	/// The fuhuo button uses a texture rather than a sprite, and it has child sp texture and desc
	/// label nodes.
	/// </summary>
	public UITexture Grid_btn_fuhuo_UITexture;
	public BoxCollider Grid_btn_fuhuo_BoxCollider;
	public UIButtonScale Grid_btn_fuhuo_UIButtonScale;
	public UIEventListener Grid_btn_fuhuo_UIEventListener;
	public UITexture btn_fuhuo_sp_UITexture;
	public UILabel btn_fuhuo_desc_UILabel;
	public UISprite Grid_btn_playeagain_UISprite;
	public BoxCollider Grid_btn_playeagain_BoxCollider;
	public UIEventListener Grid_btn_playeagain_UIEventListener;
	public UIButtonScale Grid_btn_playeagain_UIButtonScale;
	public UILabel btn_playeagain_Label_UILabel;
	/// <summary>
	/// The mask is a direct child of the panel root, not of Anchor, and carries a sprite, a
	/// collider and an event listener.
	/// </summary>
	public UISprite UIGameLose_mask_UISprite;
	public BoxCollider UIGameLose_mask_BoxCollider;
	public UIEventListener UIGameLose_mask_UIEventListener;

	/// <summary>
	/// This is virtual like the battle view's Awake. An override must call base.Awake or these
	/// fields stay unset.
	/// </summary>
	public virtual void Awake()
	{
		this.UIGameLose_Anchor_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor", false);
		this.Anchor_btn_mainscene_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/btn_mainscene", false);
		this.Anchor_btn_mainscene_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/btn_mainscene", false);
		this.Anchor_btn_mainscene_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "Anchor/btn_mainscene", false);
		this.Anchor_btn_mainscene_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/btn_mainscene", false);
		this.Anchor_Grid_UIGrid = UITools.GetChildComponent<UIGrid>(base.gameObject, "Anchor/center/Grid", false);
		this.Grid_title_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/center/Grid/title", false);
		this.Grid_btn_fuhuo_UITexture = UITools.GetChildComponent<UITexture>(base.gameObject, "Anchor/center/Grid/btn_fuhuo", false);
		this.Grid_btn_fuhuo_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/center/Grid/btn_fuhuo", false);
		this.Grid_btn_fuhuo_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/center/Grid/btn_fuhuo", false);
		this.Grid_btn_fuhuo_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "Anchor/center/Grid/btn_fuhuo", false);
		this.btn_fuhuo_sp_UITexture = UITools.GetChildComponent<UITexture>(base.gameObject, "Anchor/center/Grid/btn_fuhuo/sp", false);
		this.btn_fuhuo_desc_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/center/Grid/btn_fuhuo/desc", false);
		this.Grid_btn_playeagain_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/center/Grid/btn_playeagain", false);
		this.Grid_btn_playeagain_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/center/Grid/btn_playeagain", false);
		this.Grid_btn_playeagain_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "Anchor/center/Grid/btn_playeagain", false);
		this.Grid_btn_playeagain_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/center/Grid/btn_playeagain", false);
		this.btn_playeagain_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/center/Grid/btn_playeagain/Label", false);
		// The mask paths are just mask because the node is at the root, so they keep working if
		// Anchor is rearranged.
		this.UIGameLose_mask_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "mask", false);
		this.UIGameLose_mask_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "mask", false);
		this.UIGameLose_mask_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "mask", false);
	}
}
