/*
 * Sets the panel's single label to a localized loading message each time it is shown; closing does
 * nothing.
 */
using UnityEngine;


public class UISceneLoadingTips : UIPanelBase
{
    #region 

    #endregion
    public override void OnShow(params object[] paramsList)
    {
        UITools.SetLabText(UITools.GetChildComponent<UILabel>(gameObject, "Anchor/Label"), StringManager.GetInstance().GetValueEx("txt_ziyuanzhuanbeijiazaizhongqingshaohouzaishi", "资源准备加载中，请稍后…"));
    }

    public override void OnClose()
    {

    }
}
