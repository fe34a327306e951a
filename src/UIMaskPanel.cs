/*
 * Panel whose awake, show and close handlers all do nothing.
 */
using UnityEngine;

public class UIMaskPanel : UIPanelBase
{
    void Awake()
    {
    }
    public override void OnShow(params object[] paramsList)
    {
    }
    public override void OnClose()
    {

    }
}
