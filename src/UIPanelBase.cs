/*
 * Gives every managed panel empty show and close hooks, a teardown that removes child objects, and
 * a self-close that goes back through the manager.
 */
using UnityEngine;

/// <summary>
/// ui界面管理基类
/// </summary>
public class UIPanelBase : MonoBehaviour
{
    /// <summary>
    /// 界面显示的时候调用
    /// </summary>
    public virtual void OnShow(params object[] paramsList)
    {

    }

    /// <summary>
    /// 界面关闭的时候调用
    /// </summary>
    public virtual void OnClose()
    {

    }

    /// <summary>
    /// 界面销毁的时候调用
    /// </summary>
    public virtual void OnDestory()
    {
        // The Unity null checks skip teardown on an already destroyed panel.
        if (this == null || gameObject == null) { return; }
        NGUITools.DestroyChildren(this.gameObject.transform);
    }

    //关闭当前界面，适用所有界面
    public virtual void CloseWithAni()
    {
        if (this != null && gameObject != null)
        {
            // This relies on the object's name matching the panel key, which GetPanel sets when it
            // creates the panel.
            GameUIManager.GetInstance().ClosePanel(gameObject.name);
        }
    }
}
