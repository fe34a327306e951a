/*
 * Plays a three-step countdown and then runs a callback. OnShow takes the callback from its first
 * parameter and starts PlayCDTime, which shows the num_3, num_2 and num_1 textures delay seconds
 * apart, waits one more delay, calls the callback and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWaitTime : UIPanelBase
{
    UITexture _Time;
    CommonDelegate.VoidDelegate _Func = null;
    float delay;
    int startCount = 3;

	private void Awake()
	{
        // With the default 0.5 seconds the callback runs 1.5 seconds after the countdown starts.
        delay = ConstValueDataManager.GetInstance().GetFloatValueEx("txt_daojishidelay", 0.5f);
        _Time = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/time");
        UITools.ClearUITexture(_Time);
    }

	public override void OnShow(params object[] paramsList)
	{
        _Func = null;
        startCount = 3;
        if (paramsList == null || paramsList.Length == 0)
        {
            CloseWithAni();
            return;
        }
        // Must be a CommonDelegate.VoidDelegate, or the cast throws.
        _Func = (CommonDelegate.VoidDelegate)paramsList[0];
        StartCoroutine(PlayCDTime());

    }



    public override void OnClose()
    {
        StopCoroutine("PlayCDTime");
    }

    System.Collections.IEnumerator PlayCDTime()
    {
        UITools.SetUITexture(_Time, string.Format("num_{0}",startCount));
        // From 3 the loop runs twice, showing 2 and then 1.
        while (startCount > 1)
        {
            yield return new WaitForSeconds(delay);
            startCount--;
            if (startCount == 0)
            {
                
                UITools.SetUITexture(_Time, string.Format("num_{0}", startCount));
                
            }
            else
            {
                UITools.SetUITexture(_Time, string.Format("num_{0}", startCount));
            }
        }
        yield return new WaitForSeconds(delay);
        if (_Func != null)
        {
            _Func();
        }
        UITools.ClearUITexture(_Time);
        UITools.setActive(this.gameObject, false);
    }
}
