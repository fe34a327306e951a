/*
 * Pause menu. Showing it pauses the robots and the background music and refreshes the operation
 * widget under Anchor/operation. Continue, from its button or a tap on the mask, resumes both and
 * closes. Main loads the menu scene.
 */
using UnityEngine;
using NTFrame;

public class UIGamePause : UIPanelBase
{
    UIOperation _UIOperation;
    // 返回主界面
    UIEventListener _btn_main;
    // 继续
    UIEventListener _btn_jixu;

    void Awake()
    {
        _btn_main = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/btn_mainscene");
        _btn_jixu = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/btn_jixu");

        // Tapping the background mask acts the same as pressing continue.
        UITools.AddOnclick(UITools.GetChildComponent<UIEventListener>(this.gameObject, "mask"), OnJiXuBtnClick);
        UITools.AddOnclick(_btn_jixu, OnJiXuBtnClick);
        UITools.AddOnclick(_btn_main, OnMainBtnClick);

        if (_UIOperation == null)
            _UIOperation = UITools.GetChildComponent<Transform>(this.gameObject, "Anchor/operation").gameObject.AddComponent<UIOperation>();
    }
    public override void OnClose()
    {
        if (null != _UIOperation)
        {
            _UIOperation.ClosedUI();
        }
    }

    public override void OnShow(params object[] paramsList)
    {
        // The call with false pauses the robots. OnJiXuBtnClick makes the matching call with true.
        BattleManager.GetInstance().robotPauseOrRun(false, -1);
        MusicManager.GetInstance().PauseBacksound();

        if (null != _UIOperation)
        {
            _UIOperation.SetData();
            _UIOperation.SetLab();
        }
    }
  
    void OnMainBtnClick()
    {
        // This path loads the menu without resuming the music or the robots.
        ScenesManager.GetInstance().LoadScene(CommonEnum.SceneType.GameMenu);

        this.CloseWithAni();
    }

    void OnJiXuBtnClick()
    {
        MusicManager.GetInstance().ResumeBacksound();
        BattleManager.GetInstance().robotPauseOrRun(true, -1);
        this.CloseWithAni();
    }
    
}
