/*
 * A clickable color swatch. SetData stores a color id and a callback, sets the sprite from that id
 * and hides the selection mark. A click then hands the stored id back to the callback.
 */
using CommonDelegate;
using CommonEnum;
using UnityEngine;


public class UIGMToolsColorItem : MonoBehaviour
{
    private IntDelegate _Func;
    private int _colorId;
    void Awake()
    {
        UIEventListener listener = gameObject.GetComponent<UIEventListener>();
        UITools.AddOnclick(listener, new EventDelegate.Callback(OnBtnClick));
    }

    public void SetData(int colorId, IntDelegate func)
    {
        _Func = func;
        _colorId = colorId;
        UITools.setSpriteName(gameObject.GetComponent<UISprite>(), ClientTools.GetColorNameByType(colorId));
        SetSelect(false);
    }

    private void OnBtnClick()
    {
        if (_Func != null)
        {
            _Func(_colorId);
        }

    }

    public int GetColorId()
    {
        return _colorId;
    }

    /// <summary>
    /// Shows or hides the child named "select". SetData always resets it to hidden, so the owner
    /// must call this again to mark a swatch as chosen.
    /// </summary>
    public void SetSelect(bool isselect)
    {
        Transform selectMark = UITools.GetChildComponent<Transform>(gameObject, "select");
        UITools.setActive(selectMark, isselect);
    }
}
