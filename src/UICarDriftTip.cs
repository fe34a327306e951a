/*
 * Shows the current drift angle as a bar while a drift lasts. OnShow subscribes to the shared game
 * event, sets the bar from an angle passed as the first parameter, and sizes the sprite from the
 * level of the BUF_TYPE_2 buff. Angle events then move the bar, and the drift-end event closes the
 * panel with its animation.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 飘
/// </summary>
public class UICarDriftTip : UIPanelBase
{
    private List<GameObject> _Items = new List<GameObject>();
    private List<DriftData> _Datas = new List<DriftData>();

    private UISprite _sp;
    private UISlider _slider;

    void Awake()
    {
        _slider = UITools.GetChildComponent<UISlider>(gameObject, "Anchor/bg", false);
        _sp = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/bg/sp", false);
    }

    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }

    public override void OnShow(params object[] paramsList)
    {
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;

        float angle = 0;
        if(paramsList != null && paramsList.Length >= 1)
        {
            // The parameter must be a boxed float; unboxing any other numeric type with this cast
            // throws InvalidCastException.
            angle = (float)(paramsList[0]);
        }

        _Datas = ClientTools.GetDriftDatas();
        UITools.SetSlider(_slider, GetValue(angle));

        BuffInfo info = BuffManager.GetInstance().GetInfoByType((int)BUFF_TYPE.BUF_TYPE_2);
        int width = 118;
        // The width follows the buff's current level id; with no buff data, or an id outside the
        // listed ones, it stays 118.
        if(info != null && info.GetData() != null)
        {
            BuffData data = info.GetData();
            if(data.id == 110)
            {
                width = 118;
            }
            else if (data.id == 120)
            {
                width = 122;
            }
            else if (data.id == 130)
            {
                width = 127;
            }
            else if (data.id == 140)
            {
                width = 132;
            }
            else if (data.id == 150)
            {
                width = 137;
            }
            else if (data.id == 160)
            {
                width = 142;
            }
            else if (data.id == 170)
            {
                width = 147;
            }
            else if (data.id == 180)
            {
                width = 152;
            }
            else if (data.id == 190)
            {
                width = 157;
            }
            else if (data.id == 200)
            {
                width = 162;
            }
        }
        UITools.SetWidth(_sp, width);
    }

    /// <summary>
    /// Maps the angle to a fill from 0 to 1 over 180 degrees: 90 gives 0.5, anything above 180
    /// gives 1, and a negative angle gives a negative value.
    /// </summary>
    private float GetValue(float angle)
    {
        if(angle > 180)
        {
            return 1;
        }
        return angle / 180;
    }

    private void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        if (this == null || gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        if (e == null)
        {
            return;
        }
        if (e.m_type == GameEventArgs.GameEventType.OnUpdateCarDriftAngle)
        {
            UITools.SetSlider(_slider, GetValue(e._float));
        }
        else if(e.m_type == GameEventArgs.GameEventType.OnEndDrift)
        {
            CloseWithAni();
        }
    }
}
