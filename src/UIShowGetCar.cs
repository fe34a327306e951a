using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// "New car" popup, opened with a car id. Each car is shown once: an id already waiting is not
/// added again, and cars won together are shown one after another.
/// </summary>
public class UIShowGetCar : UIPanelBase
{
    private UILabel _TitleLab;
    private UILabel _NameLab;
    private UITexture _CarTex;
    private UIEventListener _Btn;
    private UILabel _BtnLab;
    private List<int> _CarIds = new List<int>();

    private void Awake()
    {
        _TitleLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/title");
        _NameLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/name");
        _CarTex = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/tex");
        _Btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn");
        _BtnLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn/lab");

        UITools.AddOnclick(_Btn, OnBtnClick);
    }

    public override void OnShow(params object[] paramsList)
    {
        if (paramsList != null && paramsList.Length > 0)
        {
            // A first parameter that is not an int throws. An id that is already queued is not
            // queued twice.
            int id = (int)paramsList[0];
            if (!_CarIds.Contains(id))
            {
                _CarIds.Add(id);
            }
        }
        // Shown with no id while nothing is queued, the popup closes at once.
        if (_CarIds.Count == 0)
        {
            CloseWithAni();
            return;
        }
        SetData();
    }

    public override void OnClose()
    {
        // Closing drops any cars still queued.
        _CarIds.Clear();
    }

    private void SetData()
    {
        // The head of the queue is shown. OnBtnClick removes it and then shows the next car.
        int id = _CarIds[0];
        CardInfo info = CarManager.GetInstance().GetCardInfoByID(id);
        UITools.SetLabText(_TitleLab, StringManager.GetInstance().GetValueEx("txt_gongxihuodexinsaiche", "恭喜获得新赛车"));
        // A car id with no info shows an empty name.
        UITools.SetLabText(_NameLab, info != null ? info.GetName() : "");
        UITools.SetLabText(_BtnLab, StringManager.GetInstance().GetValueEx("txt_que__ding", "确  定"));
        RenderManager.GetInstance().SetRenderTex(_CarTex, id, 500);
    }

    private void OnBtnClick()
    {
        if (_CarIds.Count > 0)
        {
            _CarIds.RemoveAt(0);
        }
        if (_CarIds.Count > 0)
        {
            SetData();
            return;
        }
        CloseWithAni();
    }
}
