/*
 * A single editable grid cell of the tool. It holds a text value and a color id, draws a sprite
 * from them and reports each saved change to UIGMToolsManager with its direction, row and column.
 * Input comes from several paths: a short press counts as a click, a press held 500 ms or longer
 * clears the cell, a double click appends an index, and hovering acts according to the manager's
 * hover mode. Typing in the UIInput also updates the cell. SetData restores a given color, while
 * UpdateData recolors with the manager's current color.
 */
using UnityEngine;
using BestHTTP;
using CommonEnum;
using CommonDelegate;
public class UIGMToolsOneItem : MonoBehaviour
{
    private string _str="";
    private UILabel lab;
    private UIInput _UIInput;
    public int _rowIndex;
    public int _columnIndex;
    private DirectionType _Type;
    private int _ColorId = 0;
    /// <summary>
    /// While true, MySubmitFunction ignores onChange. Text written by SetData or UpdateData is
    /// therefore not handled a second time as if it were a user edit.
    /// </summary>
    private bool isSetInput = false;
    /// <summary>
    /// Millisecond timestamp of the last press, used on release to tell a long press from a click.
    /// </summary>
    private long _lastTime = 0;
    void Awake()
    {
        lab = UITools.GetChildComponent<UILabel>(gameObject, "Label");
        UIEventListener listener = gameObject.GetComponent<UIEventListener>();
        UITools.AddDoubleOnclick(listener, new EventDelegate.Callback(OnBtnDoubleClick));
        listener.onPress += onPress;
        listener.onHover += onHover;
        _UIInput = gameObject.GetComponent<UIInput>();
        if (_UIInput != null)
        {
            EventDelegate.Add(_UIInput.onChange, MySubmitFunction);
        }
        UITools.ClearInput(_UIInput);
    }
    public void InitData(int row, int column, CommonEnum.DirectionType type)
    {
        _Type = type;
        _rowIndex = row;
        _columnIndex = column;
        gameObject.name = string.Format("{0}-{1}", _columnIndex, _rowIndex);
        UILabel _ColumnLab = UITools.GetChildComponent<UILabel>(gameObject, "column");
        UILabel _RowLab = UITools.GetChildComponent<UILabel>(gameObject, "row");
        // Only the first row shows the column number and only the first column shows the row
        // number. Cell 1-1 therefore shows both, like the headers of a table.
        if (_rowIndex == 1)
        {
            UITools.setActive(_ColumnLab, true);
            UITools.SetLabText(_ColumnLab, _columnIndex);
        }
        else
        {
            UITools.setActive(_ColumnLab, false);
        }

        if (_columnIndex == 1)
        {
            UITools.setActive(_RowLab, true);
            UITools.SetLabText(_RowLab, _rowIndex);
        }
        else
        {
            UITools.setActive(_RowLab, false);
        }
    }
    public void SetData(string str, int colorid, bool isSetInpt=true, bool isSave = true)
    {
        isSetInput = true;
        _ColorId = colorid;
        _str = str;
        UITools.SetInputText(_UIInput, str);
        string colorname = "";
        // An empty value always draws the "special_box_bg" sprite, but unlike UpdateColor it keeps
        // the given color id.
        if (string.IsNullOrEmpty(_str))
        {
            colorname = "special_box_bg";
        }
        else
        {
            colorname = ClientTools.GetColorNameByType(_ColorId);
        }
        UITools.setSpriteName(gameObject.GetComponent<UISprite>(), colorname);
        if (isSave)
            UIGMToolsManager.GetInstance().OnChangedGMToolsDatas(_Type, _rowIndex, _columnIndex, GetStr(), _ColorId);
        isSetInput = false;
    }
    public void UpdateData(string str, int colorid, bool isSetInpt = true, bool isSave= true)
    {
        isSetInput = true;
        _ColorId = colorid;
        _str = str;
        UITools.SetInputText(_UIInput, str);
        // UpdateColor is called with false so the change is saved only once, by the isSave branch
        // just below.
        UpdateColor(false);
        if (isSave)
            UIGMToolsManager.GetInstance().OnChangedGMToolsDatas(_Type, _rowIndex, _columnIndex, GetStr(), _ColorId);
        isSetInput = false;
    }
    private void UpdateColor(bool isSave = true)
    {
        string colorname = "";
        if (string.IsNullOrEmpty(_str))
        {
            colorname = "special_box_bg";
            // An emptied cell drops its color to 0. A non-empty cell always takes the manager's
            // current color, whatever colorid was passed in.
            _ColorId = 0;
        }
        else
        {
            _ColorId = UIGMToolsManager.GetInstance()._ColorId;
            colorname = ClientTools.GetColorNameByType(_ColorId);
        }
        UITools.setSpriteName(gameObject.GetComponent<UISprite>(), colorname);
        if (isSave)
            UIGMToolsManager.GetInstance().OnChangedGMToolsDatas(_Type, _rowIndex, _columnIndex, GetStr(), _ColorId);
    }
    private void OnBtnClick()
    {
        // 单击 修改格子数据
        if (string.IsNullOrEmpty(GetStr()))
        {
            UpdateData(UIGMToolsManager.GetInstance().GetIndex(_Type) + "", UIGMToolsManager.GetInstance()._ColorId);
        }
        else
        {
            if (UIGMToolsManager.GetInstance()._onHoverType == onHoverType.BigCube)
            {
                UpdateData(UIGMToolsManager.GetInstance().GetIndex(_Type) + "", UIGMToolsManager.GetInstance()._ColorId);
            }
            else
            {
                UpdateColor();
            }
        }
        Debug.Log(string.Format("{1}-{2}:  {0}", GetStr(), _columnIndex, _rowIndex));
    }
    private void MySubmitFunction()
    {
        // User typing is saved with the manager's current color. The recursion guard keeps
        // programmatic writes from re-entering here.
        if (!isSetInput)
            UpdateData(UITools.getInputText(_UIInput), UIGMToolsManager.GetInstance()._ColorId, false);
    }
    private void OnBtnDoubleClick()
    {
        //双击，修改为当前数据+序号
        int index = UIGMToolsManager.GetInstance().GetIndex(_Type);
        // For example, text "3" with index 5 becomes "3,5". An empty cell becomes ",5".
        UpdateData(string.Format("{0},{1}", GetStr(), index), UIGMToolsManager.GetInstance()._ColorId);
    }
    private void onHover(GameObject obj, bool isOver)
    {
        if (isOver)
        {
            // Hover acts only on entry. Add and BigCube behave like a click, Del clears the cell,
            // and any other mode does nothing.
            if (UIGMToolsManager.GetInstance()._onHoverType == CommonEnum.onHoverType.Add)
            {
                OnBtnClick();
            }
            else if (UIGMToolsManager.GetInstance()._onHoverType == CommonEnum.onHoverType.Del)
            {
                UpdateData("", UIGMToolsManager.GetInstance()._ColorId);
            }
            else if(UIGMToolsManager.GetInstance()._onHoverType == CommonEnum.onHoverType.BigCube)
            {
                OnBtnClick();
                Debug.Log(string.Format("{1}-{2}:  {0}", GetStr(), _columnIndex, _rowIndex));
            }
        }
    }

    private void onPress(GameObject obj, bool isPressed)
    {
        if (isPressed)
        {
            _lastTime = ClientTools.GetCurMilliTime();
        }
        else
        {
            // Holding for 500 ms or more clears the cell. A shorter press is treated as a single
            // click.
            if ((ClientTools.GetCurMilliTime() - _lastTime) >= 500)
            {
                UpdateData("", UIGMToolsManager.GetInstance()._ColorId);
            }
            else
            {
                OnBtnClick();
            }
        }
        
    }
    public string GetStr()
    {
        return _str;
    }
    public int GetIndex()
    {
        return _rowIndex;
    }
    public string GetColorStr()
    {
        return ClientTools.GetColorNameByType(_ColorId);
    }
}
