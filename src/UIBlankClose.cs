/*
 * Turns an NGUI widget into a clickable backdrop. When it is clicked, each UIPanelBase on an
 * enclosing UIPanel is asked to close with its animation. Awake pushes the widget to depth -100,
 * keeps its collider sized to the widget and hooks the click. SetDepth can move the widget later,
 * and clearing _EnableClose blocks closing.
 */
using UnityEngine;

/// <summary>
/// 点击UI界面 黑色背景自动关闭
/// </summary> 

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UIEventListener))]
[RequireComponent(typeof(UIWidget))] 
public class UIBlankClose : MonoBehaviour
{
    UIWidget widget;
    private void Awake()
    {
        widget = this.gameObject.GetComponent<UIWidget>();
        widget.depth = -100;
        widget.autoResizeBoxCollider = true;
        widget.ResizeCollider();
        this.gameObject.GetComponent<UIEventListener>().onClick = OnBlankClick;


    }

    public void SetDepth(int depth)
    {
        if (widget != null)
        {
            widget.depth = depth;
        }
    }

    void OnBlankClick(GameObject go)
    {
        if (!_EnableClose)
        {
            return;
        }
        UIPanel[] uiPanels = this.gameObject.GetComponentsInParent<UIPanel>();
        for (int i = 0; i < uiPanels.Length; i++)
        {
            // Panels with no parent transform are skipped, so only nested panels close.
            if (uiPanels[i].gameObject.transform.parent != null)
            {
                UIPanelBase panel = uiPanels[i].GetComponent<UIPanelBase>();
                if (panel != null)
                {
                    panel.CloseWithAni();
                }
            }
        }
    }

    public bool _EnableClose = true;
}
