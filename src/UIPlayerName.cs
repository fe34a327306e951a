/*
 * Runs a rename panel. Awake creates the view component, wires the confirm and close buttons, and
 * hooks the input's change event. OnShow clears the field and sets the current player name as its
 * default text. Spaces are stripped as the player types. On confirm, the name is sent to
 * PlayerManager only when it is non-empty and differs from the current one, and then the panel
 * closes with its animation.
 */
using System;
using UnityEngine;

public class UIPlayerName : UIPanelBase
{
    private UIPlayerNameView _View;

    private UIInput _uiInput;
    private void Awake()
    {
        // Every later access to buttons, labels and the input goes through this component, so it
        // must exist before the handlers below are wired.
        _View = gameObject.AddComponent<UIPlayerNameView>();

        UITools.AddOnclick(_View.Anchor_btn_UIButton, OnBtnClick);
        UITools.AddOnclick(_View.bg_btn_closed_UIEventListener, OnClosedBtnClick);
        
        _uiInput = _View.Anchor_Input_UIInput;
        // The change listener is hooked only when the view has an input; later UITools calls
        // receive _uiInput as it is, null included.
        if (_uiInput != null)
        {
            EventDelegate.Add(_uiInput.onChange, OnInputChange);
        }
    }

    public override void OnShow(params object[] paramsList)
    {
        UITools.ClearInput(_uiInput);
        // The input is cleared first, and the current name goes in as default text rather than as
        // the field's content.
        UITools.SetInputDefaultText(_uiInput, PlayerManager.GetInstance().GetPlayerName());

        UITools.SetLabText(_View.bg_title_UILabel, StringManager.GetInstance().GetValueEx("txt_xiugaimignzi", "修改名字"));
        UITools.SetLabText(_View.btn_lab_UILabel, StringManager.GetInstance().GetValueEx("txt_quedingkongge", "确  定"));
    }

    public override void OnClose()
    {
        
    }

    private void OnBtnClick()
    {
        string name = UITools.getInputText(_uiInput);
        if (string.IsNullOrEmpty(name)) 
        {
            return;
        }
        // In a development build only, these two exact inputs open the cheat panel or switch the
        // test mode instead of renaming; elsewhere they are ordinary names.
        if(Debug.isDebugBuild && name == "ma66qa")
        {
            CloseWithAni();
            GameUIManager.GetInstance().ShowPanel("UIGM");
            return;
        }
        else if(Debug.isDebugBuild && name == "ma66qq")
        {
            CloseWithAni();
            UIMainMenu.SetTest();
            return;
        }
        // Submitting the unchanged name returns without a request and leaves the panel open.
        if(name == PlayerManager.GetInstance().GetPlayerName())
        {
            return;
        }
        // The request is sent and the panel closes at once, without waiting for any reply.
        PlayerManager.GetInstance().onSendEditPlayerName(name);
        CloseWithAni();
    }

    private void OnInputChange()
    {
        string content = UITools.getInputText(_uiInput);
        if (string.IsNullOrEmpty(content))
        {
            return;
        }
        // Example: typing "ab c" writes "abc" back into the input. If that write raises onChange
        // again, the second pass finds no space and changes nothing.
        bool hasSpace = content.Contains(" ");
        
        if (hasSpace)
        {
            content = content.Replace(" ", "");
            UITools.SetInputText(_uiInput, content);
        }
    }
    private void OnClosedBtnClick()
    {
        CloseWithAni();
    }
}
