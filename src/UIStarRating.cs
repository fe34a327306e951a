/*
 * Shows a prompt asking the player to rate the game. Awake finds the labels and buttons by child
 * path and hooks the two buttons; OnShow fills all five labels with localized text each time the
 * panel opens. Yes opens a store link taken from configuration, records the rating through
 * PlayerManager and closes with animation; No only closes.
 */
using UnityEngine;
using NTFrame;


public class UIStarRating : UIPanelBase
{
    UIEventListener _btn_Yes=null;
    UIEventListener _btn_No=null;

    UILabel _Lab01;
    UILabel _Lab02;
    UILabel _Lab03;
    UILabel _btn_Yes_lab;
    UILabel _btn_No_lab;
    UIEventListener _mask = null;

	private void Awake()
	{
        // All lookups use fixed paths under this panel, so they must match the prefab hierarchy.
        _btn_Yes_lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_yes/Label");
        _btn_No_lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_no/Label");
        _btn_Yes = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_yes");
        _btn_No = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_no");
        _Lab01 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/lab01");
        _Lab02 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/lab02");
        _Lab03 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/lab03");
        _mask= UITools.GetChildComponent<UIEventListener>(gameObject, "mask");
        
        UITools.AddOnclick(_btn_Yes, OnBtnYesClick);
        UITools.AddOnclick(_btn_No, OnBtnNoClick);

    }
    public override void OnClose()
    {
       
    }
   
    public override void OnShow(params object[] paramsList)
    {
        SetLab();
    }

    void SetLab()
    {
        // Each text is looked up by key, with an English default text passed as the second
        // argument.
        UITools.SetLabText(_Lab01, StringManager.GetInstance().GetValueEx("txt_wuxinghaoping_desc1", "please rate us in thestore."));        
        UITools.SetLabText(_Lab02, StringManager.GetInstance().GetValueEx("txt_wuxinghaoping_desc2", "Your Support"));
        UITools.SetLabText(_Lab03, StringManager.GetInstance().GetValueEx("txt_wuxinghaoping_desc3", "will help us grow up."));        
        UITools.SetLabText(_btn_Yes_lab, StringManager.GetInstance().GetValueEx("txt_wuxinghaoping_yes", "Yes,I like"));
        UITools.SetLabText(_btn_No_lab, StringManager.GetInstance().GetValueEx("txt_wuxinghaoping_no", "no,thanks later"));

    }

    void OnBtnYesClick()
    {
       
        // The link comes from the url_wuxinghaoping config value, with a built-in store link as
        // the default.
        Application.OpenURL(ConstValueDataManager.GetInstance().GetStringValueEx("url_wuxinghaoping", "https://play.google.com/store/apps/details?id=com.example.game"));
        // The rated flag is set before the panel closes, right after the link is opened.
        PlayerManager.GetInstance().SetIsStarRating(true, true);
        CloseWithAni();
    }
    void OnBtnNoClick()
    {

        CloseWithAni();
    }
}
