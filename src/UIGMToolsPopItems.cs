/*
 * A selectable entry in a popup list. It shows the template field of a GMToolsSaveDataDic and
 * hands that same object to the supplied delegate when clicked.
 */
using UnityEngine;
using BestHTTP;
using CommonEnum;
using CommonDelegate;
public class UIGMToolsPopItems : MonoBehaviour
{
    private UISprite _bg;
    private UIEventListener _UIEventListener;
    private UILabel _lab;
    GMToolsSaveDataDic _data;
    private GMToolsSaveDataDicDelegate _Func;
    void Awake()
    {
        _UIEventListener = gameObject.GetComponent<UIEventListener>();
        _bg = gameObject.GetComponent<UISprite>();
        _lab = UITools.GetChildComponent<UILabel>(gameObject, "Label");
        UITools.AddOnclick(_UIEventListener, new EventDelegate.Callback(OnBtnClick));
    }
    public void SetData(GMToolsSaveDataDic data, GMToolsSaveDataDicDelegate func)
    {
        _Func = func;
        _data = data;
        // A null data argument throws here, because template is read directly from it.
        UITools.SetLabText(_lab, data.template);
    }
    private void OnBtnClick()
    {
        if (_Func != null)
        {
            _Func(_data);
        }
    }
    public GMToolsSaveDataDic getData()
    {
        return _data;
    }
}
