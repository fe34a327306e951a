/*
 * Edits the operation settings stored through PlayerPrefsManager. SetData loads an OperationData
 * and draws it. The two tab buttons switch its _type between 1 and 2, the slider writes its
 * _float, and ClosedUI saves it back.
 */
using UnityEngine;

/// <summary>
/// 开关界面
/// </summary>
public class UIOperation : MonoBehaviour
{

    private UILabel _operation_TitleLab;

    private UIEventListener _operation_btn_HuaDong;
    private UIEventListener _operation_btn_Click;

    private UISprite _operation_HuaDong_Select;
    private UISprite _operation_Click_Select;
    private Transform _operation_HuaDong_Trans;
    private Transform _operation_Click_Trans;

    private UISlider _operation_huaDong_UISlider;
    private UILabel _operation_huaDong_UISliderValueLab;
    private UILabel _operation_huaDong_UISliderTitleLab;

    private UIEventListener _operation_click_leftbtn;
    private UIEventListener _operation_click_rightbtn;

    private UILabel _operation_click_title;


    private OperationData _data;
    private void Awake()
    {

        _operation_TitleLab = UITools.GetChildComponent<UILabel>(gameObject, "title");
        _operation_btn_HuaDong = UITools.GetChildComponent<UIEventListener>(gameObject, "btn_huadong");
        _operation_btn_Click = UITools.GetChildComponent<UIEventListener>(gameObject, "btn_click");
        _operation_HuaDong_Select = UITools.GetChildComponent<UISprite>(gameObject, "btn_huadong/select");
        _operation_Click_Select = UITools.GetChildComponent<UISprite>(gameObject, "btn_click/select");
        _operation_HuaDong_Trans = UITools.GetChildComponent<Transform>(gameObject, "huadong");
        _operation_Click_Trans = UITools.GetChildComponent<Transform>(gameObject, "click");
        _operation_click_leftbtn = UITools.GetChildComponent<UIEventListener>(gameObject, "click/btn_left");
        _operation_click_rightbtn = UITools.GetChildComponent<UIEventListener>(gameObject, "click/btn_right");
        _operation_click_title = UITools.GetChildComponent<UILabel>(gameObject, "click/title");

        _operation_huaDong_UISlider = UITools.GetChildComponent<UISlider>(gameObject, "huadong/slider");
        _operation_huaDong_UISliderValueLab = UITools.GetChildComponent<UILabel>(gameObject, "huadong/lab");
        _operation_huaDong_UISliderTitleLab = UITools.GetChildComponent<UILabel>(gameObject, "huadong/title");
        if (_operation_huaDong_UISlider != null)
        {
            // Clearing the list first leaves onSliderChange as the only listener.
            _operation_huaDong_UISlider.onChange.Clear();
            EventDelegate.Add(_operation_huaDong_UISlider.onChange, onSliderChange);
        }

        UITools.AddOnclick(_operation_btn_Click, onClickBtnClick);
        UITools.AddOnclick(_operation_btn_HuaDong, onHuaDongBtnClick);
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void ClosedUI(bool isRefreshRightScale = true)
    {
        // Persists the edited data and then refreshes the car's steering scale; the
        // isRefreshRightScale argument is ignored.
        PlayerPrefsManager.GetInstance().onSaveOperationData(_data);
        CarParam.get().refreshRightScale();
    }
    /// <summary>
    /// ------------------------------------------------------------
    /// 设置数据
    /// </summary>
    public void SetData()
    {
        // The data is loaded again on each call, so edits made earlier and not saved through
        // ClosedUI are dropped.
        _data = PlayerPrefsManager.GetInstance().onGetOperationData();
        if (_data == null)
        {
            ClientTools.ShowTips("ERROR");
            return;
        }
        UpdataData();
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    void UpdataData()
    {
        var type = _data._type;
        // Type 1 shows the huadong panel and its highlight, and type 2 shows the click panel. Any
        // other value shows neither and leaves the slider untouched.
        UITools.setActive(_operation_HuaDong_Trans, type == 1);
        UITools.setActive(_operation_HuaDong_Select, type == 1);
        UITools.setActive(_operation_Click_Trans, type == 2);
        UITools.setActive(_operation_Click_Select, type == 2);

        if (type == 1)
        {
            var val = _data.GetFloat();
            // The label shows the stored value, but the slider is set to 0 for values at or below
            // 0.1, so slider position 0 stands for the 0.1 minimum; a stored 0.1 shows "0.1" with
            // the slider at 0.
            UITools.SetLabText(_operation_huaDong_UISliderValueLab, string.Format("{0}", val));
            if (val <= 0.1f)
            {
                val = 0;
            }
            UITools.SetSlider(_operation_huaDong_UISlider, val);
        }

    }
    /// <summary>
    /// 设置文字
    /// </summary>
    public void SetLab()
    {       
        UITools.SetLabText(_operation_huaDong_UISliderTitleLab, StringManager.GetInstance().GetValueEx("txt_huadongsudu", "滑动速度") + ":");
    }
    private void onSliderChange()
    {
        if(_data == null)
        {
            return;
        }
        if (_operation_huaDong_UISlider == null)
        {
            return;
        }
        float val = _operation_huaDong_UISlider.value;
        // The value is raised to 0.1 so the low end of the slider matches the minimum that
        // UpdataData displays; a slider value of 0.04 becomes 0.1 before it is passed to
        // GetFloatByOneDecimalPlaces.
        if(val <= 0.1f)
        {
            val = 0.1f;
        }
        val = ClientTools.GetFloatByOneDecimalPlaces(val);
        UITools.SetLabText(_operation_huaDong_UISliderValueLab, string.Format("{0}", val));
        // The value is kept as a string in _data._float and is persisted only when ClosedUI runs.
        _data._float = string.Format("{0}", val);
    }

    private void onClickBtnClick()
    {
        if (_data == null)
        {
            return;
        }
        // Switching mode changes only _type in memory and redraws; the stored float is kept for
        // the other mode.
        _data._type = 2;
        UpdataData();
    }


    private void onHuaDongBtnClick()
    {
        if (_data == null)
        {
            return;
        }
        _data._type = 1;
        UpdataData();
    }

}
