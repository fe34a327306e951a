/*
 * Builds a modal input panel for a tool. OnShow fills six fields from its parameters. One of three
 * buttons (left, right, all) then reads the fields back, packs them into a GMToolsInputData tagged
 * with a direction and passes it to the caller's delegate. The delegate comes in through OnShow
 * and is kept in _Func until the next OnShow, so OnShow must run before any button can report
 * data. The close button and every successful submit both end in CloseWithAni.
 */
using UnityEngine;
using BestHTTP;
using CommonEnum;
using CommonDelegate;
public class UIGMToolsInput : UIPanelBase
{
    private UIInput _uiInput_left;
    private UIInput _uiInput_right;
    private UIInput _uiInput_prefab;
    private UIInput _uiInput_prefab_name;
    private UIInput _uiInput_prefab_bili;
    private UIInput _uiInput_prefab_time;

    private UIEventListener _btn_Left;
    private UIEventListener _btn_Right;
    private UIEventListener _btn_All;

    /// <summary>
    /// Caller-supplied receiver of the submitted data; it stays null if OnShow bailed out early.
    /// </summary>
    private GMToolsInputDataDelegate _Func;
    void Awake()
    {
        _btn_Left = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_left");
        _btn_Right = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_right");
        _btn_All = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_all");
        UITools.AddOnclick(_btn_Left, new EventDelegate.Callback(OnBtnLeftClick));
        UITools.AddOnclick(_btn_Right, new EventDelegate.Callback(OnBtnRightClick));
        UITools.AddOnclick(_btn_All, new EventDelegate.Callback(OnBtnAllClick));
        UIEventListener closedbtn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/bg/btn_closed");
        UITools.AddOnclick(closedbtn, new EventDelegate.Callback(OnClosedBtnClick));
        _uiInput_left = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/Input_left");
        _uiInput_right = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/Input_right");
        _uiInput_prefab = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/Input_prefab");
        _uiInput_prefab_name = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/name/Input");
        _uiInput_prefab_bili = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/bili/Input");
        _uiInput_prefab_time = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/time/Input");
        
    }

    public override void OnShow(params object[] paramsList)
    {
        // A null list or fewer than six entries closes the panel at once, and no field is filled.
        if(paramsList == null || paramsList.Length < 6)
        {
            CloseWithAni();
            return;
        }
        // The casts are positional and exact: float, int, string, string, string, delegate.
        // Unboxing a value of another type, such as a double in slot 0, throws
        // InvalidCastException.
        float bili = (float)paramsList[0];
        int time = (int)paramsList[1];
        string name = (string)paramsList[2];
        string leftjsonname = (string)paramsList[3];
        string rightjsonname = (string)paramsList[4];
        _Func = (GMToolsInputDataDelegate)paramsList[5];
        // All fields are cleared before they are written, so nothing typed during an earlier
        // showing survives.
        UITools.ClearInput(_uiInput_left);
        UITools.ClearInput(_uiInput_right);
        UITools.ClearInput(_uiInput_prefab);
        UITools.ClearInput(_uiInput_prefab_name);
        UITools.ClearInput(_uiInput_prefab_bili);
        UITools.ClearInput(_uiInput_prefab_time);
        // Appending "" turns a null name into an empty string instead of passing null to
        // SetInputText.
        UITools.SetInputText(_uiInput_prefab_name, name + "");
        UITools.SetInputText(_uiInput_prefab_bili, bili + "");
        UITools.SetInputText(_uiInput_prefab_time, time + "");
        // The prefab field is derived from the name, for example "stage3" becomes "stage3_prefab".
        // The user can still edit it before submitting.
        UITools.SetInputText(_uiInput_prefab, string.Format("{0}_prefab", name));
        UITools.SetInputText(_uiInput_left, string.Format("{0}", leftjsonname));
        UITools.SetInputText(_uiInput_right, string.Format("{0}", rightjsonname));
        
    }
    public override void OnClose()
    {
        
    }

    private void OnBtnLeftClick()
    {
        OnBtnClick(DirectionType.Left);
    }

    private void OnBtnRightClick()
    {
        OnBtnClick(DirectionType.Right);
    }
    private void OnBtnAllClick()
    {
        // The "all" button is reported as DirectionType.UnKnow, which stands for both sides rather
        // than one.
        OnBtnClick(DirectionType.UnKnow);
    }

    private void OnBtnClick(CommonEnum.DirectionType type)
    {
        string _leftjsonname = UITools.getInputText(_uiInput_left);
        string _rightjsonname = UITools.getInputText(_uiInput_right);
        string _prefab = UITools.getInputText(_uiInput_prefab);
        float _bili = UITools.getInputFloat(_uiInput_prefab_bili);
        int _time = UITools.getInputNumber(_uiInput_prefab_time);
        string name = UITools.getInputText(_uiInput_prefab_name);
        // The left, right and prefab fields must all be non-empty. If any is blank the click does
        // nothing and the panel stays open. Name, bili and time are not checked, so they pass
        // through as read.
        if (!string.IsNullOrEmpty(_leftjsonname) && !string.IsNullOrEmpty(_rightjsonname) && !string.IsNullOrEmpty(_prefab))
        {
            GMToolsInputData data = new GMToolsInputData();
            data.leftjsonname = _leftjsonname;
            data.rightjsonname = _rightjsonname;
            data.prefabname = _prefab;
            data.bili = _bili;
            data.time = _time;
            data.name = name;
            data.type = type;
            if (_Func != null)
            {
                _Func(data);
            }
            // The panel closes after a valid submit even when no delegate was supplied.
            CloseWithAni();
        }
    }
    private void OnClosedBtnClick()
    {
        CloseWithAni();
    }
}

/// <summary>
/// Plain data carrier filled by UIGMToolsInput.OnBtnClick. The type field records which button
/// produced it.
/// </summary>
public class GMToolsInputData
{
    public string leftjsonname;
    public string rightjsonname;
    public string prefabname;
    public float bili;
    public string name;
    public int time;
    public DirectionType type;
}
