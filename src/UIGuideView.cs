/*
 * Caches the widgets of a guide panel: a mask beside an Anchor, and under Anchor four item groups
 * of labels and sprites, one of which holds a clickable texture button. Awake resolves every field
 * by path from this GameObject. The class does nothing further with them, so the public fields
 * serve other code only once Awake has run.
 */
using UnityEngine;


public class UIGuideView : MonoBehaviour
{
	/// <summary>
	/// The mask is found at the top level, not under Anchor, and has its own collider and
	/// UIEventListener, so its input is separate from the Anchor items.
	/// </summary>
	public UISprite UIGuide_mask_UISprite;
	public BoxCollider UIGuide_mask_BoxCollider;
	public UIEventListener UIGuide_mask_UIEventListener;
	public Transform UIGuide_Anchor_Transform;
	/// <summary>
	/// item_move groups a finger sprite, a label and left and right sprites under one Transform.
	/// </summary>
	public Transform Anchor_item_move_Transform;
	public UISprite item_move_finger_UISprite;
	public UILabel item_move_Label_UILabel;
	public UISprite item_move_left_UISprite;
	public UISprite item_move_right_UISprite;
	public Transform Anchor_item_IKnowBtn_Transform;
	public UILabel item_IKnowBtn_desc_UILabel;
	/// <summary>
	/// The btn node is a UITexture rather than a UISprite, with a BoxCollider, UIButtonScale and
	/// UIEventListener on the same object; four lookups of one path fetch them.
	/// </summary>
	public UITexture item_IKnowBtn_btn_UITexture;
	public BoxCollider item_IKnowBtn_btn_BoxCollider;
	public UIButtonScale item_IKnowBtn_btn_UIButtonScale;
	public UIEventListener item_IKnowBtn_btn_UIEventListener;
	public Transform Anchor_item_Finger_Transform;
	public UILabel item_Finger_desc_UILabel;
	public UISprite item_Finger_shouzhi_UISprite;
	public UISprite item_Finger_quan_UISprite;
	/// <summary>
	/// item_Finger_2lab holds two labels, desc and desc1, and no sprites, unlike item_Finger.
	/// </summary>
	public Transform Anchor_item_Finger_2lab_Transform;
	public UILabel item_Finger_2lab_desc_UILabel;
	public UILabel item_Finger_2lab_desc1_UILabel;

	/// <summary>
	/// Virtual like UIGMView.Awake; an override must call base.Awake() for these paths to be
	/// resolved. Each field is assigned unconditionally, so Inspector values are replaced by the
	/// lookup results.
	/// </summary>
	public virtual void Awake()
	{
		UIGuide_mask_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "mask", false);
		UIGuide_mask_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "mask", false);
		UIGuide_mask_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "mask", false);
		UIGuide_Anchor_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor", false);
		Anchor_item_move_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/item_move", false);
		item_move_finger_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/item_move/finger", false);
		item_move_Label_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/item_move/Label", false);
		item_move_left_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/item_move/left", false);
		item_move_right_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/item_move/right", false);
		Anchor_item_IKnowBtn_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/item_IKnowBtn", false);
		item_IKnowBtn_desc_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/item_IKnowBtn/desc", false);
		item_IKnowBtn_btn_UITexture = UITools.GetChildComponent<UITexture>(base.gameObject, "Anchor/item_IKnowBtn/btn", false);
		item_IKnowBtn_btn_BoxCollider = UITools.GetChildComponent<BoxCollider>(base.gameObject, "Anchor/item_IKnowBtn/btn", false);
		item_IKnowBtn_btn_UIButtonScale = UITools.GetChildComponent<UIButtonScale>(base.gameObject, "Anchor/item_IKnowBtn/btn", false);
		item_IKnowBtn_btn_UIEventListener = UITools.GetChildComponent<UIEventListener>(base.gameObject, "Anchor/item_IKnowBtn/btn", false);
		Anchor_item_Finger_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/item_Finger", false);
		item_Finger_desc_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/item_Finger/desc", false);
		item_Finger_shouzhi_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/item_Finger/shouzhi", false);
		item_Finger_quan_UISprite = UITools.GetChildComponent<UISprite>(base.gameObject, "Anchor/item_Finger/quan", false);
		Anchor_item_Finger_2lab_Transform = UITools.GetChildComponent<Transform>(base.gameObject, "Anchor/item_Finger_2lab", false);
		item_Finger_2lab_desc_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/item_Finger_2lab/desc", false);
		item_Finger_2lab_desc1_UILabel = UITools.GetChildComponent<UILabel>(base.gameObject, "Anchor/item_Finger_2lab/desc1", false);
	}
}
