/*
 * Shows a countdown as a series of number textures, then runs a callback given by the caller.
 * OnShow reads the start count, step delay and callback, and SetData starts the PlayCDTime
 * coroutine by name. That coroutine counts down to zero, waits once more, calls back, sends the
 * end event and hides the panel, and OnClose stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏开始倒计时
/// </summary>
public class UIGameCDTime : UIPanelBase {

    int startCount = 3;
    float delay = 0.5f;

    UITexture _Time;

    CommonDelegate.VoidDelegate _Func;

    void Awake()
    {
        _Time = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/time");
        UITools.ClearUITexture(_Time);
    }
    
    public override void OnShow(params object[] paramsList)
    {
        // 发场景状态消息
        SendEventManager.GetInstance().OnGameCDStart();

        // The three entries must box exactly an int, a float and the delegate, otherwise the casts
        // below throw.
        if(paramsList == null || paramsList.Length < 3)
        {
            this.CloseWithAni();
            return;
        }
        startCount = (int)paramsList[0];
        delay = (float)paramsList[1];
        CommonDelegate.VoidDelegate func = (CommonDelegate.VoidDelegate)paramsList[2];
        SetData(func);
    }
    public override void OnClose()
    {
        StopCoroutine("PlayCDTime");
    }

    public void SetData(CommonDelegate.VoidDelegate func)
    {
        _Func = func;
        // The coroutine is started by name so that the string-based StopCoroutine in OnClose can
        // stop it.
        StartCoroutine("PlayCDTime");
    }

    /// <summary>
    /// It runs startCount + 1 waits. With count 3 and delay 0.5, num_3, num_2, num_1 and num_0
    /// appear at 0, 0.5, 1.0 and 1.5 seconds, and the callback runs at 2.0.
    /// </summary>
    IEnumerator PlayCDTime()
    {
        UITools.SetUITexture(_Time, string.Format("num_{0}", startCount));
        while (startCount > 0)
        {
            yield return new WaitForSeconds(delay);
            startCount--;

            //注意,这里的逻辑要注意处理一下，否则最终不能显示为“0”

            if(startCount == 0)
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
            _Func();
        // 发场景状态消息
        SendEventManager.GetInstance().OnGameCDEnd();
        UITools.ClearUITexture(_Time);
        UITools.setActive(this.gameObject, false);
    }


   
}
