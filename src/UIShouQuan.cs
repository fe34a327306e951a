using UnityEngine;

/// <summary>
/// Consent dialog shown until the player agrees to the user agreement and privacy policy; the
/// agreement is kept in the archive (PlayerData.isAgaree).
/// </summary>
public class UIShouQuan : UIPanelBase
{
    private UILabel _TitleLab;
    private UILabel _DescLab;
    private UIEventListener _AgreeBtn;
    private UILabel _AgreeBtnLab;
    private UIEventListener _XieYiBtn;
    private UILabel _XieYiLab;

    private void Awake()
    {
        _TitleLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/bg/title");
        _DescLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/desc");
        _AgreeBtn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_agree");
        _AgreeBtnLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_agree/Label");
        _XieYiBtn = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_xieyi");
        _XieYiLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn_xieyi/Label");

        UITools.AddOnclick(_AgreeBtn, OnAgreeBtnClick);
        UITools.AddOnclick(_XieYiBtn, OnXieYiBtnClick);
    }

    /// <summary>
    /// Labels are set on every show, so a language chosen since the last show is used.
    /// </summary>
    public override void OnShow(params object[] paramsList)
    {
        UITools.SetLabText(_TitleLab, StringManager.GetInstance().GetValueEx("txt_shouquan_title", "用户协议与隐私政策"));
        UITools.SetLabText(_DescLab, StringManager.GetInstance().GetValueEx("txt_shouquan_desc", "请您阅读并同意用户协议与隐私政策后开始游戏。"));
        UITools.SetLabText(_AgreeBtnLab, StringManager.GetInstance().GetValueEx("txt_tongyi", "同意"));
        UITools.SetLabText(_XieYiLab, StringManager.GetInstance().GetValueEx("txt_dingyuehuiyuan_xieyi_desc", "隐私政策,使用条款,服务协议"));
    }

    private void OnAgreeBtnClick()
    {
        // Agreement is saved before the dialog closes, so it holds even if the close animation is
        // cut short.
        PlayerManager.GetInstance().SetAgaree(true);
        CloseWithAni();
    }

    private void OnXieYiBtnClick()
    {
        // The address comes from the ConstValue key url_huiyuan_xieyi. The literal is used only
        // when that key is missing.
        Application.OpenURL(ConstValueDataManager.GetInstance().GetStringValueEx("url_huiyuan_xieyi", "http://privacy.example/policy/privacy.html"));
    }
}
