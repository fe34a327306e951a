/*
 * Drives a two-sided grid editor panel in which a Left and a Right side each show a
 * GMToolsSaveDataDic template as rows of UIGMToolsItems, with input boxes for bili, name, time,
 * width and height. Picking a template in the popup list goes through SetData into SetLeftItem or
 * SetRightItem and then SetItems, which fills the inputs, hands the cells of the side's current
 * facing to UIGMToolsManager.InitData and rebuilds the rows through UpdataItems. Width, height,
 * clear and fuzhi actions change the manager's data first and then rebuild from the input boxes,
 * so those boxes are what the grid is drawn from. The painting mode is held in the manager's
 * _onHoverType, toggled by keys each frame and shown by the tuya label. The shengcheng button
 * builds side-suffixed template names, opens the UIGMToolsInput panel and, on its reply, saves
 * through PlayerPrefsManager and reloads the sides by template name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UIGMTools : UIPanelBase
{
    public string _name;
    private UIEventListener _changedWidthHeight_btn;
    private UIInput _left_name_input;
    private UIInput _left_time_input;
    private UIInput _left_width_input;
    private UIEventListener _left_jsonName_btn;
    private UILabel _left_jsonName_btn_Lab;
    private UIEventListener _left_create_btn;
    private UIEventListener _left_fuzhi_btn;
    private UIEventListener _left_clear_btn;
    private UIGrid _left_UIGrid;
    private UIEventListener _left_ctr_btn;
    private Transform _left_ctr_left;
    private Transform _left_ctr_right;
    private UIEventListener _left_changedheight_btn;
    private UIInput _left_changedheight_input;
    private UIEventListener _left_changedwidth_btn;
    private UIInput _left_changedwidth_input;
    private UIInput _right_name_input;
    private UIInput _right_time_input;
    private UIInput _right_width_input;
    private UIEventListener _right_jsonName_btn;
    private UILabel _right_jsonName_btn_Lab;
    private UIEventListener _right_create_btn;
    private UIEventListener _right_fuzhi_btn;
    private UIEventListener _right_clear_btn;
    private UIGrid _right_UIGrid;
    private UIEventListener _right_ctr_btn;
    private Transform _right_ctr_left;
    private Transform _right_ctr_right;
    private UIEventListener _right_changedheight_btn;
    private UIInput _right_changedheight_input;
    private UIEventListener _right_changedwidth_btn;
    private UIInput _right_changedwidth_input;
    private UIGrid _colorGrid;
    private UISprite _colorItem;
    private UIEventListener _Btn_shengcheng;
    private UIGrid _UIGrid_Item;
    private UIInput _Left_height;
    private UIInput _Right_height;
    private UIButton _sousuoBtn;
    private UIInput _sousuoInput;
    private UIPanel _PopView;
    private UIGrid _pop_UIGrid;
    private UIEventListener _MaskUIEventListener;
    private UIEventListener _pop_Item;
    public GMToolsSaveDataDic _SelectData;
    private GMToolsSaveDataDic _DefaultData;
    private UILabel _tuyaLab;

    private void Awake()
    {
        // Update does nothing, including the hover-mode keys, while this camera is null, so this
        // lookup also switches on all per-frame input for the panel.
        _UICam = GameUIManager.GetInstance().GetUICamera();
        // Every widget is found by a fixed child path under this panel, with false as the last
        // argument; the paths must match the panel's hierarchy or the field stays unresolved.
        _changedWidthHeight_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/changed", false);
        _tuyaLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/tuya", false);
        _Left_height = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/height/left_Input", false);
        _Right_height = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/height/lright_Input", false);
        _left_ctr_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/left/btn", false);
        _left_ctr_left = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top/left/btn/left", false);
        _left_ctr_right = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top/left/btn/right", false);
        // Assigns a static field, so SetBiLi and every other instance see the inputs of the panel
        // that woke most recently.
        _left_bili_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/left/bili/Input", false);
        _left_name_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/left/name/Input", false);
        _left_time_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/left/time/Input", false);
        _left_width_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/left/width/Input", false);
        _left_jsonName_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/left/popList", false);
        _left_jsonName_btn_Lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/left/popList/Label", false);
        _left_create_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/left/btns/btn_create", false);
        _left_fuzhi_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/left/btns/btn_fuzhi", false);
        _left_clear_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/left/btns/btn_clear", false);
        _left_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/ScrollView/leftGrid", false);
        _left_changedheight_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/left/changed_height/btn", false);
        _left_changedheight_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/left/changed_height/Input", false);
        _left_changedwidth_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/left/changed_width/btn", false);
        _left_changedwidth_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/left/changed_width/Input", false);

        _right_changedheight_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/right/changed_height/btn", false);
        _right_changedheight_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/right/changed_height/Input", false);
        _right_changedwidth_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/right/changed_width/btn", false);
        _right_changedwidth_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/right/changed_width/Input", false);
        _right_ctr_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/right/btn", false);
        _right_ctr_left = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top/right/btn/left", false);
        _right_ctr_right = UITools.GetChildComponent<Transform>(gameObject, "Anchor/top/right/btn/right", false);
        _right_bili_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/right/bili/Input", false);
        _right_name_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/right/name/Input", false);
        _right_time_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/right/time/Input", false);
        _right_width_input = UITools.GetChildComponent<UIInput>(gameObject, "Anchor/top/right/width/Input", false);
        _right_jsonName_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/right/popList", false);
        _right_jsonName_btn_Lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/top/right/popList/Label", false);
        _right_create_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/right/btns/btn_create", false);
        _right_fuzhi_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/right/btns/btn_fuzhi", false);
        _right_clear_btn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/right/btns/btn_clear", false);
        _right_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/ScrollView/rightGrid", false);
        _colorGrid = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/top/colorGrid", false);
        // The colour item, the row item and the popup item are hidden right after lookup and are
        // then used only as templates that UITools.GetOneCached clones into their grids.
        _colorItem = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/top/colorGrid/item", false);
        UITools.setActive(_colorItem, false);
        _Btn_shengcheng = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/top/btn_shengcheng", false);
        _UIGrid_Item = UITools.GetChildComponent<UIGrid>(gameObject, "Anchor/item", false);
        UITools.setActive(_UIGrid_Item, false);

        _sousuoBtn = UITools.GetChildComponent<UIButton>(gameObject, "popList/btn_sousuo", false);
        _MaskUIEventListener = UITools.GetChildComponent<UIEventListener>(gameObject, "popList/mask", false);
        _sousuoInput = UITools.GetChildComponent<UIInput>(gameObject, "popList/sousou/sousou_Input", false);

        _PopView = UITools.GetChildComponent<UIPanel>(gameObject, "popList", false);
        _pop_UIGrid = UITools.GetChildComponent<UIGrid>(gameObject, "popList/ScrollView_popList/Grid_popList", false);
        _pop_Item = UITools.GetChildComponent<UIEventListener>(gameObject, "popList/ScrollView_popList/Grid_popList/item_popList", false);
        UITools.setActive(_pop_Item, false);    

        // Every button is wired once here; the handlers read their values from the input boxes at
        // click time, so nothing else needs to be re-bound when data changes.
        UITools.AddOnclick(_changedWidthHeight_btn, OnChangedBtnClick);

        UITools.AddOnclick(_left_ctr_btn, OnLeftCtrBtnClick);
        UITools.AddOnclick(_right_ctr_btn, OnRightCtrBtnClick);
        UITools.AddOnclick(_left_jsonName_btn, OnLeftPopupListBtnClick);
        UITools.AddOnclick(_right_jsonName_btn, OnRightPopupListBtnClick);

        UITools.AddOnclick(_Btn_shengcheng, OnBtnShengChengClick);
        UITools.AddOnclick(_left_clear_btn, OnBtn_LeftClearClick);
        UITools.AddOnclick(_right_clear_btn, OnBtn_RightClearClick);
        UITools.AddOnclick(_left_create_btn, OnBtn_LeftCreateClick);
        UITools.AddOnclick(_right_create_btn, OnBtn_RightCreateClick);
        UITools.AddOnclick(_left_changedheight_btn, OnBtn_LeftchangedheightClick);
        UITools.AddOnclick(_right_changedheight_btn, OnBtn_RightchangedheightClick);
        UITools.AddOnclick(_left_changedwidth_btn, OnBtn_LeftchangedwidthClick);
        UITools.AddOnclick(_right_changedwidth_btn, OnBtn_RightchangedwidthClick);
        UITools.AddOnclick(_MaskUIEventListener, OnClosedMaskBtnClick);
        UITools.AddOnclick(_left_fuzhi_btn, OnLeftFuZhiBtnClick);
        UITools.AddOnclick(_right_fuzhi_btn, OnRightFuZhiBtnClick);

        UITools.AddOnclick(_sousuoBtn, OnSouSuoBtnClick);
    }

    public override void OnClose()
    {
        
    }

    public override void OnShow(params object[] paramsList)
    {
        // The order matters. clearUI resets both facings and the hover mode before UpdateTuYaStr
        // runs, so the label is hidden. The popup is then closed, the nine colour swatches are
        // rebuilt with colour 1 selected, and Init refills the step boxes.
        clearUI();
        UpdateTuYaStr();
        OnClosedMaskBtnClick();
        SetColorItems(_DefaultColorId);

        Init();
    }

    /// <summary>
    /// Static so that code without a panel reference can write a side's bili box. It needs Awake to
    /// have stored the static inputs first. Example: max 4 gives 1/4 = 0.25, while max 0 or below
    /// leaves value at 0 and avoids a division by zero.
    /// </summary>
    public static void SetBiLi(CommonEnum.DirectionType type, int max)
    {
        float value = 0f;
        if (max > 0)
        {
            value = 1f / max;
        }
        if (type == CommonEnum.DirectionType.Left)
        {
            UITools.SetInputText(_left_bili_input, string.Format("{0}", ClientTools.GetFloatByTwoDecimalPlaces(value)));
            return;
        }
        UITools.SetInputText(_right_bili_input, string.Format("{0}", ClientTools.GetFloatByTwoDecimalPlaces(value)));
    }
    #region 筛选类型
    /// <summary>
    /// The side that the last popup was opened for. The search button reuses it, so search results
    /// load into that same side, and it is Left until a popup has been opened.
    /// </summary>
    private CommonEnum.DirectionType _SouSuoType = CommonEnum.DirectionType.Left;
    /// <summary>
    /// Facing of each side, toggled by that side's ctr button and shown by its left and right arrow
    /// transforms. SetItems uses it to choose between the left or right width, start index and cell
    /// layer of the loaded data.
    /// </summary>
    public CommonEnum.DirectionType _leftType = CommonEnum.DirectionType.Left;
    public CommonEnum.DirectionType _rightType = CommonEnum.DirectionType.Left;
    #endregion
    #region Pop
    /// <summary>
    /// Cache of cloned popup rows. Rows are hidden and reused instead of destroyed whenever the
    /// list is shown again.
    /// </summary>
    private List<GameObject> _popItems = new List<GameObject>();
    #endregion
    #region 物体列
    /// <summary>
    /// Maps the manager's current hover mode to a coloured label using NGUI colour markup. Any mode
    /// other than Add, Del or BigCube leaves the string empty, and the label is then hidden.
    /// </summary>
    public void UpdateTuYaStr()
    {
        var str = "";
        if (UIGMToolsManager.GetInstance()._onHoverType == CommonEnum.onHoverType.Add)
        {
            str = "[7FFF00]正在涂鸦_添加[-]";
        }
        else if (UIGMToolsManager.GetInstance()._onHoverType == CommonEnum.onHoverType.Del)
        {
            str = "[FF0000]正在涂鸦_删除[-]";
        }
        else if (UIGMToolsManager.GetInstance()._onHoverType == CommonEnum.onHoverType.BigCube)
        {
            str = "[FF0000]正在涂鸦_Cube[-]";
        }
        UITools.SetLabText(_tuyaLab, str);
        UITools.setActive(_tuyaLab, !string.IsNullOrEmpty(str));
    }
    /// <summary>
    /// Cached row objects for each side's grid. UpdataItems hides them all and reactivates as many
    /// as the height box asks for.
    /// </summary>
    private List<GameObject> _LeftItems = new List<GameObject>();
    private List<GameObject> _RightItems = new List<GameObject>();
    #endregion
    #region color 
    private List<GameObject> _colorItems = new List<GameObject>();
    /// <summary>
    /// Reset to 1 by clearUI and passed to SetColorItems on show, so colour 1 starts selected each
    /// time the panel opens.
    /// </summary>
    private int _DefaultColorId = 1;
    #endregion
    #region 静态 输入框
    private static UIInput _left_bili_input = null;
    private static UIInput _right_bili_input = null;
    #endregion
    /// <summary>
    /// Presets the step boxes to 1 for height and -1 for width, so a change-height click adds one
    /// row and a change-width click removes one column unless the user edits the step.
    /// </summary>
    private void Init()
    {
        UITools.ClearInput(_left_changedheight_input);
        UITools.ClearInput(_right_changedheight_input);

        UITools.SetInputText(_left_changedheight_input, "1");
        UITools.SetInputText(_right_changedheight_input, "1");

        UITools.ClearInput(_left_changedwidth_input);
        UITools.ClearInput(_right_changedwidth_input);

        UITools.SetInputText(_left_changedwidth_input, "-1");
        UITools.SetInputText(_right_changedwidth_input, "-1");
    }

    private void OnClosedMaskBtnClick()
    {
        UITools.setActive(_PopView, false);
    }

    /// <summary>
    /// Clears only the left inputs, label, loaded data and visible rows; the facing and the
    /// manager's cell data are left as they are.
    /// </summary>
    private void clearLeftUI()
    {
        UITools.ClearInput(_left_name_input);
        UITools.ClearInput(_left_bili_input);
        UITools.ClearInput(_left_time_input);
        UITools.ClearInput(_left_width_input);
        UITools.ClearLab(_left_jsonName_btn_Lab);
        UITools.ClearInput(_Left_height);
        _leftData = null;
        UITools.HideAllItems(_LeftItems);
    }

    private void clearRightUI()
    {
        UITools.ClearInput(_right_name_input);
        UITools.ClearInput(_right_bili_input);
        UITools.ClearInput(_right_time_input);
        UITools.ClearInput(_right_width_input);
        UITools.ClearLab(_right_jsonName_btn_Lab);
        UITools.ClearInput(_Right_height);
        _rightData = null;
        UITools.HideAllItems(_RightItems);
    }

    private void clearUI()
    {
        // Both facings return to Left here and UpdateCtrState shows the matching arrows before the
        // sides are cleared.
        _rightType = CommonEnum.DirectionType.Left;
        _leftType = CommonEnum.DirectionType.Left;
        UpdateCtrState();
        clearLeftUI();
        clearRightUI();
        _DefaultColorId = 1;
        // Leaving the hover mode at UnKnow stops any painting that was active when the panel was
        // last open.
        UIGMToolsManager.GetInstance()._onHoverType = CommonEnum.onHoverType.UnKnow;
    }

    private void ShowPopScrollView(List<GMToolsSaveDataDic> list,  CommonEnum.DirectionType type)
    {
        // Records the side, so that a later search loads its result into the same side, and stops
        // painting so clicks in the popup do not paint.
        _SouSuoType = type;
        UIGMToolsManager.GetInstance()._onHoverType = CommonEnum.onHoverType.UnKnow;
        UpdateTuYaStr();
        // A null list is treated as empty; either way the player gets a tip and the popup stays
        // closed.
        if (list == null)
        {
            list = new List<GMToolsSaveDataDic>();
        }
        if (list == null || list.Count == 0)
        {
            ClientTools.ShowTips("本地数据是null，暂无列表");
            return;
        }
        if (_pop_UIGrid == null || _pop_Item == null)
        {
            return;
        }
        // Old rows are hidden before the popup opens, so a shorter list never shows stale entries
        // from a longer one.
        UITools.HideAllItems(_popItems);
        UITools.setActive(_PopView, true);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject popItemObj = UITools.GetOneCached(_popItems, _pop_UIGrid.gameObject, _pop_Item.gameObject);
            UITools.setActive(popItemObj, true);
            UIGMToolsPopItems popItem = popItemObj.GetComponent<UIGMToolsPopItems>();
            if (popItem == null)
            {
                popItem = popItemObj.AddComponent<UIGMToolsPopItems>();
            }
            if (popItem != null)
            {
                // The callback captures this call's type, so the chosen template goes to the side
                // the popup was opened for. Init resets the step boxes before the new data is
                // loaded.
                popItem.SetData(list[i], (GMToolsSaveDataDic data) =>
                {
                    UITools.setActive(_PopView, false);
                    Init();
                    SetData(type, data);
                });
            }

            UITools.GridReposition(_pop_UIGrid);
        }
    }

    #region 监听
    /// <summary>
    /// Evens out the two heights by raising the lower side. Example: left 5, right 3 sets the right
    /// box to 5, tells the manager to add 2 rows on Right and rebuilds the right grid. Equal
    /// heights change nothing.
    /// </summary>
    private void OnChangedBtnClick()
    {
        var left = GetInput_Height(CommonEnum.DirectionType.Left);
        var right = GetInput_Height(CommonEnum.DirectionType.Right);
        if (left != right)
        {
            if (left > right)//左边高，自动补齐右边
            {
                UITools.SetInputText(_Right_height, left.ToString());
                UIGMToolsManager.GetInstance().OnChangedGMToolsDatas(CommonEnum.DirectionType.Right, left - right, 0);
                OnBtn_RightCreateClick();
            }
            else//右边高，自动补齐左边）
            {
                UITools.SetInputText(_Left_height, right.ToString());
                UIGMToolsManager.GetInstance().OnChangedGMToolsDatas(CommonEnum.DirectionType.Left, right - left, 0);
                OnBtn_LeftCreateClick();
            }
        }
    }

    /// <summary>
    /// Flips the left facing and redraws the left side from its loaded data. SetItems then takes
    /// the other layer, width and start index; with no data loaded only the arrows change.
    /// </summary>
    private void OnLeftCtrBtnClick()
    {
        if (_leftType == CommonEnum.DirectionType.Left)
        {
            _leftType = CommonEnum.DirectionType.Right;
        }
        else
        {
            _leftType = CommonEnum.DirectionType.Left;
        }
        UpdateCtrState();
        SetItems(_leftData, CommonEnum.DirectionType.Left);
    }

    private void OnRightCtrBtnClick()
    {
        if (_rightType == CommonEnum.DirectionType.Left)
        {
            _rightType = CommonEnum.DirectionType.Right;
        }
        else
        {
            _rightType = CommonEnum.DirectionType.Left;
        }
        UpdateCtrState();
        SetItems(_rightData, CommonEnum.DirectionType.Right);
    }

    private void UpdateCtrState()
    {
        // Exactly one arrow of each pair is active, mirroring _leftType and _rightType.
        UITools.setActive(_left_ctr_left, _leftType == CommonEnum.DirectionType.Left);
        UITools.setActive(_left_ctr_right, _leftType == CommonEnum.DirectionType.Right);
        UITools.setActive(_right_ctr_left, _rightType == CommonEnum.DirectionType.Left);
        UITools.setActive(_right_ctr_right, _rightType == CommonEnum.DirectionType.Right);
    }

    private void OnLeftPopupListBtnClick()
    {
        ShowPopScrollView(UIGMToolsManager.GetInstance()._Datas, CommonEnum.DirectionType.Left);
    }

    private void OnRightPopupListBtnClick()
    {
        ShowPopScrollView(UIGMToolsManager.GetInstance()._Datas, CommonEnum.DirectionType.Right);

    }
    #endregion
    #region 
    /// <summary>
    /// The template last loaded into each side, or null after a clear. The ctr buttons redraw from
    /// these when the facing is flipped.
    /// </summary>
    private GMToolsSaveDataDic _leftData = null;
    private GMToolsSaveDataDic _rightData = null;
    /// <summary>
    /// Fills the chosen side first and only then asks the manager to update bili for that side, so
    /// the manager works with the newly loaded data.
    /// </summary>
    private void SetData(CommonEnum.DirectionType type, GMToolsSaveDataDic data)
    {
        if (type == CommonEnum.DirectionType.Left)
        {
            SetLeftItem(data);
        }
        else
        {
            SetRightItem(data);
        }
        UIGMToolsManager.GetInstance().UpdateBiLi(type);
    }

    /// <summary>
    /// Derives a facing from a template. A name containing "_left" wins over one containing
    /// "_right"; otherwise the first layer typed Left decides. If that layer has cells the result
    /// is Left, and if it has none the result is Right. With no Left layer at all the result is
    /// Right, and null data gives Left. Example: template "abc" with a Right layer and an empty
    /// Left layer gives Right.
    /// </summary>
    private CommonEnum.DirectionType GetDirectionTypeByData(GMToolsSaveDataDic data)
    {
        CommonEnum.DirectionType type = CommonEnum.DirectionType.Left;
        if (data != null)
        {
            if (data.template.Contains("_left"))
            {
                type = CommonEnum.DirectionType.Left;
            }
            else if (data.template.Contains("_right"))
            {
                type = CommonEnum.DirectionType.Right;
            }
            else
            {
                bool hasLeftLayer = false; //false默认是右的
                if (data.list != null && data.list.Count > 0)
                {
                    for (int i = 0; i < data.list.Count; i++)
                    {
                        if (data.list[i] != null)
                        {
                            if (data.list[i].type == (int)CommonEnum.DirectionType.Left)
                            {
                                hasLeftLayer = true;
                                if (data.list[i].datas != null && data.list[i].datas.Count != 0)
                                {
                                    break;
                                }
                                type = CommonEnum.DirectionType.Right;
                                break;
                            }
                        }
                    }
                }
                if (!hasLeftLayer)//默认属性设置为右
                {
                    type = CommonEnum.DirectionType.Right;
                }
            }
        }
        return type;
    }

    /// <summary>
    /// Passing isUpdateType false keeps the facing the user already chose, as the save callback
    /// does after reloading by name. A null template clears the side instead of drawing it.
    /// </summary>
    private void SetLeftItem(GMToolsSaveDataDic data, bool isUpdateType = true)
    {
        _leftData = data;
        if (_leftData == null)
        {
            clearLeftUI();
            return;
        }
        string str = "NULL";
        if (data != null)
        {
            str = data.template;
        }
        UITools.SetLabText(_left_jsonName_btn_Lab, str);
        if (isUpdateType)
        {
            // The facing is set before SetItems, because SetItems reads _leftType to choose the
            // layer and width.
            var type = GetDirectionTypeByData(_leftData);
            _leftType = type;
            UpdateCtrState();
        }
        SetItems(_leftData, CommonEnum.DirectionType.Left);
        // Rewrites bili, name and time with the same values SetItems just wrote, so these boxes
        // end up matching the template.
        UITools.SetInputText(_left_bili_input, string.Format("{0}",_leftData.bili));
        UITools.SetInputText(_left_name_input, string.Format("{0}",_leftData.suoshuname));
        UITools.SetInputText(_left_time_input, string.Format("{0}", _leftData.consttime));
    }

    private void SetRightItem(GMToolsSaveDataDic data, bool isUpdateType = true)
    {
        _rightData = data;
        if (_rightData == null)
        {
            clearRightUI();
            return;
        }
        string str = "NULL";
        if (data != null)
        {
            str = data.template;
        }
        UITools.SetLabText(_right_jsonName_btn_Lab, str);

        if (isUpdateType)
        {
            var type = GetDirectionTypeByData(_rightData);
            _rightType = type;
            UpdateCtrState();
        }
        SetItems(_rightData, CommonEnum.DirectionType.Right);
        UITools.SetInputText(_right_bili_input, string.Format("{0}", _rightData.bili));
        UITools.SetInputText(_right_name_input, string.Format("{0}", _rightData.suoshuname));
        UITools.SetInputText(_right_time_input, string.Format("{0}", _rightData.consttime));
    }

    /// <summary>
    /// Does nothing for null data. The panel side in type chooses which inputs and grid are filled,
    /// and that side's facing chooses between the left or right width, start index and cell layer
    /// of the data.
    /// </summary>
    private void SetItems(GMToolsSaveDataDic data, CommonEnum.DirectionType type)
    {
        if (data == null)
        {
            return;
        }
        int width = 0;
        int height = data.Height;
        int colorId = data.colorId;
        int time = data.consttime;
        string suoshuname = data.suoshuname;
        string bili = data.bili;
        var list = data.list;
        int startIndex = 0;
        bool isLeft = true;
        if (type == CommonEnum.DirectionType.Left)
        {
            if (_leftType == CommonEnum.DirectionType.Right)
            {
                isLeft = false;
            }
        }
        else
        {
            if (_rightType == CommonEnum.DirectionType.Right)
            {
                isLeft = false;
            }
        }

        // Example: a template with leftWidth 8 and rightWidth 6 shows width 8 while the side faces
        // Left and 6 after its ctr button flips it.
        if (isLeft)
        {
            width = data.leftWidth;
            startIndex = data.leftIndex;
        }
        else
        {
            width = data.rightWidth;
            startIndex = data.rightIndex;
        }
        // These locals start as the left-hand inputs and facing flag, so one block of code can
        // fill either side. For the Right side they are swapped to the right-hand ones just
        // below.
        UIInput nameInput = _left_name_input;
        UIInput biliInput = _left_bili_input;
        UIInput timeInput = _left_time_input;
        UIInput widthInput = _left_width_input;
        UIInput heightInput = _Left_height;
        CommonEnum.DirectionType sideType = _leftType;

        if (type != CommonEnum.DirectionType.Left)
        {
            nameInput = _right_name_input;
            biliInput = _right_bili_input;
            timeInput = _right_time_input;
            widthInput = _right_width_input;
            heightInput = _Right_height;
            sideType = _rightType;
        }



        // The inputs must be written before UpdataItems below, because it reads height and width
        // back from these boxes rather than from data.
        UITools.SetInputText(biliInput, string.Format("{0}", bili));
        UITools.SetInputText(nameInput, string.Format("{0}", suoshuname));
        UITools.SetInputText(timeInput, string.Format("{0}", time));
        UITools.SetInputText(widthInput, string.Format("{0}", width));
        UITools.SetInputText(heightInput, string.Format("{0}", height));
        // Also sets the selected colour in this panel and in the manager from the template's
        // colorId.
        SetColorItems(colorId);

        // Only the first layer whose type equals the facing is used. Its cells are copied into a
        // new list, so the manager does not hold the template's own list, and a missing layer
        // gives an empty list.
        List<GMToolsData> cells = null;
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].type == (int)sideType)
                {
                    cells = new List<GMToolsData>(list[i].datas);
                    break;
                }
            }
        }
        if (cells == null)
        {
            cells = new List<GMToolsData>();
        }

        // The manager receives the side, start index, colour and cells before the rows are
        // rebuilt, so the new rows are drawn after the manager has this side's data.
        UIGMToolsManager.GetInstance().InitData(type, startIndex, colorId, cells);
        UpdataItems(type);
    }

    /// <summary>
    /// Reads the name from the popup button's label, so it is whatever template was last shown
    /// there and is empty after a clear.
    /// </summary>
    public string GetInput_TempName(CommonEnum.DirectionType type)
    {
        if (type == CommonEnum.DirectionType.Left)
        {
            return UITools.GetLabText(_left_jsonName_btn_Lab);
        }
        return UITools.GetLabText(_right_jsonName_btn_Lab);
    }

    public string GetInput_SuoShuName(CommonEnum.DirectionType type)
    {
        if (type == CommonEnum.DirectionType.Left)
        {
            return UITools.getInputText(_left_name_input);
        }
        return UITools.getInputText(_right_name_input);
    }

    public int GetInput_ConstTime(CommonEnum.DirectionType type)
    {
        if (type == CommonEnum.DirectionType.Left)
        {
            return UITools.getInputNumber(_left_time_input);
        }
        return UITools.getInputNumber(_right_time_input);
    }

    public float GetInput_BiLi(CommonEnum.DirectionType type)
    {
        if (type == CommonEnum.DirectionType.Left)
        {
            return UITools.getInputFloat(_left_bili_input);
        }
        return UITools.getInputFloat(_right_bili_input);
    }

    /// <summary>
    /// Returns the larger of the two height boxes; on a tie the right value is returned, which is
    /// the same number.
    /// </summary>
    public int GetInput_MaxHeight()
    {
        var left = GetInput_Height(CommonEnum.DirectionType.Left);
        var right = GetInput_Height(CommonEnum.DirectionType.Right);
        if (left > right)
        {
            return left;
        }
        return right;
    }

    public int GetInput_Height(CommonEnum.DirectionType type)
    {
        if (type == CommonEnum.DirectionType.Left)
        {
            return UITools.getInputNumber(_Left_height);
        }
        return UITools.getInputNumber(_Right_height);
    }

    public int GetInput_Width(CommonEnum.DirectionType type)
    {
        if (type == CommonEnum.DirectionType.Left)
        {
            return UITools.getInputNumber(_left_width_input);
        }
        return UITools.getInputNumber(_right_width_input);
    }

    /// <summary>
    /// Rebuilds a side's grid from its height and width boxes, one row per height unit with row
    /// indexes starting at 1. Example: height 3 and width 10 activate three rows, each set to width
    /// 10. The isclear flag is passed through to each row.
    /// </summary>
    private void UpdataItems(CommonEnum.DirectionType type, bool isclear = false)
    {
        UIGrid grid = null;
        List<GameObject> items = null;
        int height = GetInput_Height(type);
        int width = GetInput_Width(type);
        if (type == CommonEnum.DirectionType.Left)
        {
            grid = _left_UIGrid;
            items = _LeftItems;
        }
        else
        {
            grid = _right_UIGrid;
            items = _RightItems;
        }

        // Without the grid or the row template nothing is rebuilt and the previous rows stay
        // visible.
        if (grid != null && _UIGrid_Item != null)
        {
            UITools.HideAllItems(items);
            for (var index = 1; index <= height; index++)
            {
                var item = UITools.GetOneCached(items, grid.gameObject, _UIGrid_Item.gameObject);
                UITools.setActive(item, true);
                var lineItems = item.GetComponent<UIGMToolsItems>();
                if (lineItems == null)
                {
                    lineItems = item.AddComponent<UIGMToolsItems>();
                }
                if (lineItems != null)
                {
                    
                    lineItems.SetData(index, width, type, isclear);
                }

                // The grid is repositioned after every added row, so the layout is current however
                // many rows are built.
                UITools.GridReposition(grid);
            }
            // Only a left rebuild moves the right grid, placing it by the left width. Example:
            // width 10 gives x = -1000 + (10 * 44 + 200) = -360 at y 300, and width 0 gives x =
            // -800.
            if (type == CommonEnum.DirectionType.Left)
            {
                UITools.SetTransformPosition(_right_UIGrid, new Vector3(-1000 +  (width * 44 + 200), 300, 0));
            }
        }
    }

    /// <summary>
    /// Width and height changes go to the manager's data first, then to the side's width or height
    /// input box, from which the grid is rebuilt.
    /// </summary>
    private void OnBtn_LeftchangedwidthClick()
    {
        // The step comes from the side's change-width box, which Init presets to -1. Example:
        // width 10 with step -1 becomes 9. A step of 0, or a box that reads as 0, does nothing.
        int value = UITools.getInputNumber(_left_changedwidth_input);
        if (value == 0)
        {
            return;
        }
        UIGMToolsManager.GetInstance().OnChangedGMToolsDatas(CommonEnum.DirectionType.Left, 0, value);
        UITools.SetInputText(_left_width_input, string.Format("{0}", GetInput_Width(CommonEnum.DirectionType.Left) + value));
        UpdataItems(CommonEnum.DirectionType.Left);
    }
    private void OnBtn_RightchangedwidthClick()
    {
        int value = UITools.getInputNumber(_right_changedwidth_input);
        if (value == 0)
        {
            return;
        }
        UIGMToolsManager.GetInstance().OnChangedGMToolsDatas(CommonEnum.DirectionType.Right, 0, value);
        UITools.SetInputText(_right_width_input, string.Format("{0}", GetInput_Width(CommonEnum.DirectionType.Right) + value));
        UpdataItems(CommonEnum.DirectionType.Right);
    }

    private void OnBtn_LeftchangedheightClick()
    {
        // Same flow as the width handlers with the delta in the height slot. Example: height 4
        // with step 1 becomes 5 rows.
        int value = UITools.getInputNumber(_left_changedheight_input);
        if (value == 0)
        {
            return;
        }
        UIGMToolsManager.GetInstance().OnChangedGMToolsDatas(CommonEnum.DirectionType.Left, value, 0);
        UITools.SetInputText(_Left_height, string.Format("{0}", GetInput_Height(CommonEnum.DirectionType.Left) + value));
        UpdataItems(CommonEnum.DirectionType.Left);
    }
    private void OnBtn_RightchangedheightClick()
    {
        int value = UITools.getInputNumber(_right_changedheight_input);
        if (value == 0)
        {
            return;
        }
        UIGMToolsManager.GetInstance().OnChangedGMToolsDatas(CommonEnum.DirectionType.Right, value, 0);
        UITools.SetInputText(_Right_height, string.Format("{0}", GetInput_Height(CommonEnum.DirectionType.Right) + value));
        UpdataItems(CommonEnum.DirectionType.Right);
    }

    /// <summary>
    /// Create only redraws from the current boxes; no manager data is changed.
    /// </summary>
    private void OnBtn_LeftCreateClick()
    {
        UpdataItems(CommonEnum.DirectionType.Left);
    }

    private void OnBtn_RightCreateClick()
    {
        UpdataItems(CommonEnum.DirectionType.Right);
    }

    /// <summary>
    /// The manager clears the side's data first, then the rows are rebuilt with isclear true.
    /// </summary>
    private void OnBtn_LeftClearClick()
    {
        UIGMToolsManager.GetInstance().ClearDatasByType(CommonEnum.DirectionType.Left);
        UpdataItems(CommonEnum.DirectionType.Left, true);
    }

    private void OnBtn_RightClearClick()
    {
        UIGMToolsManager.GetInstance().ClearDatasByType(CommonEnum.DirectionType.Right);
        UpdataItems(CommonEnum.DirectionType.Right, true);
    }

    /// <summary>
    /// The manager's fuzhi step runs on the side's data before the rows are redrawn, with isclear
    /// false.
    /// </summary>
    private void OnLeftFuZhiBtnClick()
    {
        UIGMToolsManager.GetInstance().FuZhiDatasByType(CommonEnum.DirectionType.Left);
        UpdataItems(CommonEnum.DirectionType.Left, false);
    }

    private void OnRightFuZhiBtnClick()
    {
        UIGMToolsManager.GetInstance().FuZhiDatasByType(CommonEnum.DirectionType.Right);
        UpdataItems(CommonEnum.DirectionType.Right, false);
    }


    #endregion
    #region 保存
    /// <summary>
    /// Stores the id here and in the manager, then marks as selected only active swatches whose id
    /// matches. Hidden cached swatches are skipped, and an id with no swatch leaves every swatch
    /// unselected.
    /// </summary>
    private void OnColorBtnClick(int id)
    { 
        _ColorId = id;
        UIGMToolsManager.GetInstance()._ColorId = _ColorId;
        if (_colorItems != null && _colorItems.Count > 0)
        {
            for (int i = 0; i < _colorItems.Count; i++)
            {
                if (_colorItems[i] != null)
                {
                    if (_colorItems[i].activeInHierarchy)
                    {
                        var colorItem = _colorItems[i].GetComponent<UIGMToolsColorItem>();
                        if (colorItem != null)
                        {
                            if (colorItem.GetColorId() == id)
                            {
                                colorItem.SetSelect(true);
                            }
                            else
                            {
                                colorItem.SetSelect(false);
                            }
                        }
                    }
                }
            }
        }
    }
    public int _ColorId = 0;

    /// <summary>
    /// Always builds nine swatches with ids 1 to 9 from the cache and then selects color. The
    /// selection still runs when the colour grid is missing.
    /// </summary>
    private void SetColorItems(int color)
    {
        if (_colorGrid != null)
        {
            UITools.HideAllItems(_colorItems);
            for (int i = 1; i <= 9; i++)
            {
                GameObject colorItemObj = UITools.GetOneCached(_colorItems, _colorGrid.gameObject, _colorItem.gameObject);
                UITools.setActive(colorItemObj, true);
                UIGMToolsColorItem colorItem = colorItemObj.GetComponent<UIGMToolsColorItem>();
                if (colorItem == null)
                {
                    colorItem = colorItemObj.AddComponent<UIGMToolsColorItem>();
                }
                if (colorItem != null)
                {
                    colorItem.SetData( i, OnColorBtnClick);
                }
                UITools.GridReposition(_colorGrid);
            }
        }
        OnColorBtnClick(color);
    }
    #endregion
    #region 关键步骤，保存


    /// <summary>
    /// Linear search of the manager's templates for the first exact template match. It returns null
    /// for no match or an empty list, which makes SetLeftItem or SetRightItem clear that side.
    /// </summary>
    private GMToolsSaveDataDic GetDataByName(string name)
    {
        if (UIGMToolsManager.GetInstance()._Datas != null && UIGMToolsManager.GetInstance()._Datas.Count > 0)
        {
            for (int i = 0; i < UIGMToolsManager.GetInstance()._Datas.Count; i++)
            {
                if (UIGMToolsManager.GetInstance()._Datas[i] != null)
                {
                    if (UIGMToolsManager.GetInstance()._Datas[i].template == name)
                    {
                        return UIGMToolsManager.GetInstance()._Datas[i];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Collects both sides' values, makes a side-suffixed template name for each, and opens the
    /// UIGMToolsInput panel. The saving happens in that panel's reply callback.
    /// </summary>
    private void OnBtnShengChengClick()
    {
        float rightBiLi = GetInput_BiLi(CommonEnum.DirectionType.Right);
        string rightName = GetInput_TempName(CommonEnum.DirectionType.Right);
        int rightTime = GetInput_ConstTime(CommonEnum.DirectionType.Right);
        float leftBiLi = GetInput_BiLi(CommonEnum.DirectionType.Left);
        string leftjsonName = GetInput_TempName(CommonEnum.DirectionType.Left);
        int leftTime = GetInput_ConstTime(CommonEnum.DirectionType.Left);
        // A template name without "_left" or "_right" gets a suffix from the side's facing: "boss"
        // facing Right becomes "boss_right". A name that already has either suffix is kept as it
        // is, and an empty label gives "NULL".
        string leftjsonNameStr = "NULL";
        if (!string.IsNullOrEmpty(leftjsonName))
        { 
            if (_leftType == CommonEnum.DirectionType.Left)
            {
                if (!leftjsonName.Contains("_left") && !leftjsonName.Contains("_right"))
                {
                    leftjsonNameStr = string.Format("{0}_left", leftjsonName);
                }
                else
                {
                    leftjsonNameStr = leftjsonName;
                }
            }
            else
            {
                if (!leftjsonName.Contains("_left") && !leftjsonName.Contains("_right"))
                {
                    leftjsonNameStr = string.Format("{0}_right", leftjsonName);
                }
                else
                {
                    leftjsonNameStr = leftjsonName;
                }
            }
        }
        string rightjsonNameStr = "NULL";
        if (!string.IsNullOrEmpty(rightName))
        {
            if (_rightType == CommonEnum.DirectionType.Left)
            {
                if (!rightName.Contains("_left") && !rightName.Contains("_right"))
                {
                    rightjsonNameStr = string.Format("{0}_left", rightName);
                }
                else
                {
                    rightjsonNameStr = rightName;
                }
            }
            else
            {
                if (!rightName.Contains("_left") && !rightName.Contains("_right"))
                {
                    rightjsonNameStr = string.Format("{0}_right", rightName);
                }
                else
                {
                    rightjsonNameStr = rightName;
                }
            }
        }

        // Only the right side's bili, time and name are passed to the input panel along with both
        // template names.
        GameUIManager.GetInstance().ShowPanel("UIGMToolsInput", rightBiLi, rightTime, GetInput_SuoShuName(CommonEnum.DirectionType.Right), leftjsonNameStr, rightjsonNameStr, new CommonDelegate.GMToolsInputDataDelegate((GMToolsInputData inputData) =>
        {
            // A null reply cancels the save; otherwise the returned bili, name and time are
            // written into the right-hand boxes.
            if (inputData == null)
            {
                return;
            }
            UITools.SetInputText(_right_bili_input, string.Format("{0}", inputData.bili));
            UITools.SetInputText(_right_name_input, string.Format("{0}", inputData.name));
            UITools.SetInputText(_right_time_input, string.Format("{0}", inputData.time));

            List<GMToolsDataJiSuan> left;
            List<GMToolsDataJiSuan> right;
            // UnKnow saves both sides, and stops when the manager's IsCheckDatas rejects the pair,
            // which can also replace the lists. Left or Right saves one side and passes that
            // side's list as both arguments.
            if (inputData.type == CommonEnum.DirectionType.UnKnow)
            {
                left = UIGMToolsManager.GetInstance().GetDatasUsedChang(CommonEnum.DirectionType.Left, true);
                right = UIGMToolsManager.GetInstance().GetDatasUsedChang(CommonEnum.DirectionType.Right, true);
                if (!UIGMToolsManager.GetInstance().IsCheckDatas(left, right, out left, out right))
                {
                    return;
                }
            }
            else if (inputData.type == CommonEnum.DirectionType.Left)
            {
                left = UIGMToolsManager.GetInstance().GetDatasUsedChang(CommonEnum.DirectionType.Left, true);
                right = left;
            }
            else
            {
                right = UIGMToolsManager.GetInstance().GetDatasUsedChang(CommonEnum.DirectionType.Right, true);
                left = right;
            }

            generateDynEffectFile(inputData.prefabname, inputData.bili, inputData.name, inputData.time, left, right);
            // After generating, the chosen template names are saved, with "" for the side that was
            // not saved. The manager reloads its data and the saved sides are reloaded by name,
            // keeping their current facings.
            if (inputData.type == CommonEnum.DirectionType.UnKnow)
            {
                PlayerPrefsManager.GetInstance().OnSaveGMDatas(inputData.leftjsonname, inputData.rightjsonname);
                UIGMToolsManager.GetInstance().Init();
                SetLeftItem(GetDataByName(inputData.leftjsonname), false);
                SetRightItem(GetDataByName(inputData.rightjsonname), false);
            }
            else if (inputData.type == CommonEnum.DirectionType.Left)
            {
                PlayerPrefsManager.GetInstance().OnSaveGMDatas(inputData.leftjsonname, "");
                UIGMToolsManager.GetInstance().Init();
                SetLeftItem(GetDataByName(inputData.leftjsonname), false);
            }
            else
            {
                PlayerPrefsManager.GetInstance().OnSaveGMDatas("", inputData.rightjsonname);
                UIGMToolsManager.GetInstance().Init();
                SetRightItem(GetDataByName(inputData.rightjsonname), false);
            }
        }));
    }

    /// <summary>
    /// Searches the manager's templates with the typed text and shows the matches in the popup for
    /// the side recorded in _SouSuoType. Empty text or no match only shows a tip.
    /// </summary>
    private void OnSouSuoBtnClick()
    {
        string inputStr = UITools.getInputText(_sousuoInput);
        if (string.IsNullOrEmpty(inputStr))
        {
            ClientTools.ShowTips("请输入字符串");
            return;
        }
        var datas = UIGMToolsManager.GetInstance().GetDatasByInput(inputStr);
        if (datas == null || datas.Count == 0)
        {
            ClientTools.ShowTips(string.Format("搜索{0}失败,暂无数据",inputStr));
            return;
        }
        ShowPopScrollView(datas, _SouSuoType);
    }


    /// <summary>
    /// Receives the prefab name, bili, name, time and both side lists chosen in the save callback;
    /// the body here only logs the prefab file name.
    /// </summary>
    private void generateDynEffectFile(string fileName , float baseOffset ,  string belongName , int costTime , List<GMToolsDataJiSuan> left , List<GMToolsDataJiSuan> right ) {


       
        Debug.Log("--------> dynamic effect create success ! flieName：" + fileName + ".prefab");
    }

    /// <summary>
    /// Keyed by element number, each entry pairs an element's before and after state as filled by
    /// fillDict.
    /// </summary>
    private Dictionary<int, ElemData> elemDict = new Dictionary<int, ElemData>();


    /// <summary>
    /// Points start as {0, 0}; sizes stay Vector3.zero and colours stay 0 until fillDict writes
    /// that phase.
    /// </summary>
    private class ElemData
    {
        public int[] beforePoint;
        public int[] afterPoint;
        public Vector3 beforeSize;
        public Vector3 afterSize;
        public string prefabName;
        public int beforeColor;
        public int afterColor;

        public ElemData(string prefabName)
        {
            this.prefabName = prefabName;
            this.beforePoint = new int[] { 0, 0 };
            this.afterPoint = new int[] { 0, 0 };
        }
    }

    /// <summary>
    /// Writes one phase, before or after, of elemDict from a list. The return value counts every
    /// position written, including overwrites of a key seen earlier.
    /// </summary>
    private int fillDict(bool isBefore, List<GMToolsDataJiSuan> list)
    {
        int sum = 0;
        if (list !=null && list.Count > 0)
        {
            for (int j = 0; j < list.Count; j++)
            {
                GMToolsDataJiSuan data = list[j];
                if (data != null)
                {
                    if (data._data != null)
                    {
                        string csvpositions = data._data.input;
                        if (!string.IsNullOrEmpty(csvpositions))
                        {
                            int x = data._data.column;
                            int y = data._data.row;

                            // A zero scale vector is treated as unset and becomes (1,1,1).
                            Vector3 scale =  data._vec!= Vector3.zero ? data._vec : Vector3.one;
                            string prefabName = ClientTools.GetColorNameByType(data._data.colorId);
                            // Entries whose comma-separated input yields no numbers are skipped,
                            // even when num is set.
                            List<int> keys = ClientTools.GetIntListByString(csvpositions, ',');
                            if (keys != null && keys.Count > 0)
                            {

                                // A non-zero num makes the whole entry one element keyed by num,
                                // counted once. Otherwise every number in the input is its own
                                // element key.
                                if (data._data.num != 0)
                                {
                                    sum++;
                                    int key = data._data.num;
                                    if (!elemDict.ContainsKey(key))
                                    {
                                        // The prefab name is fixed when a key is first created, so
                                        // a later entry with another colour changes only the
                                        // colour field, not the prefab name.
                                        elemDict.Add(key, new ElemData(prefabName));
                                    }
                                    var elemData = elemDict[key];

                                    if (isBefore)
                                    {
                                        // Points store the row as zero-based and the column as
                                        // given. Example: row 3, column 5 is stored as {2, 5}.
                                        elemData.beforePoint[0] = y - 1;
                                        elemData.beforePoint[1] = x;
                                        elemData.beforeSize = scale;
                                        elemData.beforeColor = data._data.colorId;
                                    }
                                    else
                                    {
                                        elemData.afterPoint[0] = y - 1;
                                        elemData.afterPoint[1] = x;
                                        elemData.afterSize = scale;
                                        elemData.afterColor = data._data.colorId;
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < keys.Count; i++)
                                    {
                                        sum++;
                                        int key = keys[i];
                                        if (!elemDict.ContainsKey(key))
                                        {
                                            elemDict.Add(key, new ElemData(prefabName));
                                        }
                                        var elemData = elemDict[key];
                                            
                                        if (isBefore)
                                        {
                                            elemData.beforePoint[0] = y - 1;
                                            elemData.beforePoint[1] = x;
                                            elemData.beforeSize = scale;
                                            elemData.beforeColor = data._data.colorId;
                                        }
                                        else
                                        {
                                            elemData.afterPoint[0] = y - 1;
                                            elemData.afterPoint[1] = x;
                                            elemData.afterSize = scale;
                                            elemData.afterColor = data._data.colorId;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
               
            }
        }
        return sum;
    }
    #endregion
    #region 截图
    private Camera _UICam = null;
    private void Update()
    {
        if (_UICam == null)
        {
            return;
        }
        InputKey();
        // Wheel down increases orthographicSize only from 3 or below, and wheel up decreases it
        // only from 3 or above, so a size starting between 2 and 4 stays in that range. Whenever
        // the size is 4 after a scroll, the scroll view is reset; for example 3 to 4 with wheel
        // down, or 5 to 4 with wheel up.
        if (Input.GetAxis("Mouse ScrollWheel") < 0)//向下滑动
        {
            if (_UICam.orthographicSize <= 3)
            {
                _UICam.orthographicSize += 1;
            }
            if (_UICam.orthographicSize == 4 )
            {
                UITools.ScrollResetPosition(UITools.GetChildComponent<UIScrollView>(gameObject, "Anchor/ScrollView", false));               
            }
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0)//向上滑动
        {
            if (_UICam.orthographicSize >= 3)
            {
                _UICam.orthographicSize -= 1;
            }
            if (_UICam.orthographicSize == 4)
            {
                UITools.ScrollResetPosition(UITools.GetChildComponent<UIScrollView>(gameObject, "Anchor/ScrollView", false));
            }
        }
    }

    /// <summary>
    /// Runs the manager's OnCalculationCube on each side's non-empty cell list in _CubeDic. The vec
    /// and item outputs are not read here. A null dictionary is replaced by an empty one, so the
    /// loop does nothing.
    /// </summary>
    private void Calculation()
    {
        var cubeDic = UIGMToolsManager.GetInstance()._CubeDic;
        if (cubeDic == null)
        {
            cubeDic = new Dictionary<CommonEnum.DirectionType, List<GMToolsData>>();
        }
        foreach (var side in cubeDic.Keys)
        {
            var cells = cubeDic[side];
            if (cells != null && cells.Count > 0)
            {
                UIGMToolsManager.GetInstance().OnCalculationCube(cells, out Vector3 vec,  out GMToolsData item);
            }
        }
    }

    #region 调试
    /// <summary>
    /// The checks form an else-if chain, so at most one mode change happens per frame and the right
    /// mouse button wins. Each input toggles its own mode on or back to UnKnow, then refreshes the
    /// label.
    /// </summary>
    private void InputKey() {
        if (Input.GetMouseButtonDown(1))
        {
            // Leaving BigCube for Add first runs Calculation on the collected cells; the same
            // happens for Del below.
            if (UIGMToolsManager.GetInstance()._onHoverType != CommonEnum.onHoverType.Add)
            {
                if (UIGMToolsManager.GetInstance()._onHoverType == CommonEnum.onHoverType.BigCube)
                {
                    Calculation();
                }
                UIGMToolsManager.GetInstance()._onHoverType = CommonEnum.onHoverType.Add;
            }
            else
            {
                UIGMToolsManager.GetInstance()._onHoverType = CommonEnum.onHoverType.UnKnow;
            }
            UpdateTuYaStr();
        }
        else if(Input.GetKeyDown(KeyCode.RightControl))
        {
            if (UIGMToolsManager.GetInstance()._onHoverType != CommonEnum.onHoverType.Del)
            {
                if (UIGMToolsManager.GetInstance()._onHoverType == CommonEnum.onHoverType.BigCube)
                {
                    Calculation();
                }
                UIGMToolsManager.GetInstance()._onHoverType = CommonEnum.onHoverType.Del;
            }
            else
            {
                UIGMToolsManager.GetInstance()._onHoverType = CommonEnum.onHoverType.UnKnow;
            }
            UpdateTuYaStr();
        }
       else if (Input.GetKeyDown(KeyCode.PageDown))
        {
            // Entering BigCube empties _CubeDic and asks the manager for each side's max index.
            // Leaving it runs Calculation on the collected cells before clearing _CubeDic, so the
            // order of those two calls matters.
            if (UIGMToolsManager.GetInstance()._onHoverType != CommonEnum.onHoverType.BigCube)
            {
                UIGMToolsManager.GetInstance()._CubeDic.Clear();
                UIGMToolsManager.GetInstance()._onHoverType = CommonEnum.onHoverType.BigCube;
                UIGMToolsManager.GetInstance().OnCalculationMaxIndex(CommonEnum.DirectionType.Left);
                UIGMToolsManager.GetInstance().OnCalculationMaxIndex(CommonEnum.DirectionType.Right);
            }
            else
            {
                UIGMToolsManager.GetInstance()._onHoverType = CommonEnum.onHoverType.UnKnow;
                Calculation();
                UIGMToolsManager.GetInstance()._CubeDic.Clear();
            }
            UpdateTuYaStr();
        }
    }
    #endregion
    #endregion
}
