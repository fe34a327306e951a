/*
 * Shows the defeat panel and its revive choices. OnShow takes the revive callback, stops music,
 * needs battle data and then fills the panel. SetData picks which revive button to show and writes
 * the completion percent. Reviving by item spends one item, and reviving by video waits for the
 * reward-ad callback. Both routes end in FuHuoSucc, which runs the stored callback and closes the
 * panel. Play-again and menu first go through an interstitial-ad request.
 */
using UnityEngine;
using NTFrame;

/*******************************************************

 * 描述：游戏失败UI
*******************************************************/

public class UIGameLose : UIPanelBase
{
    UIGameLoseView _View;

    UIEventListener _FuHuo_Shipin_Btn;
    UILabel _FuHuo_Shipin_title;
    UITexture _FuHuo_Shipin_tex;

    UIEventListener _FuHuo_Item_Btn;
    UILabel _FuHuo_Item_title;
    UILabel _FuHuo_Item_count_lab;
    UITexture _FuHuo_Item_tex;


    CommonDelegate.VoidDelegate _FuHuoFunc;

    void Awake()
    {
        // The view component is added at runtime. It supplies the play-again, main-menu, title and
        // grid widgets used below.
        _View = this.gameObject.AddComponent<UIGameLoseView>();
        _FuHuo_Shipin_Btn = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/center/Grid/btn_fuhuo_shipin");
        _FuHuo_Shipin_title = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/center/Grid/btn_fuhuo_shipin/desc");
        _FuHuo_Shipin_tex = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/center/Grid/btn_fuhuo_shipin/sp");

        _FuHuo_Item_Btn = UITools.GetChildComponent<UIEventListener>(this.gameObject, "Anchor/center/Grid/btn_fuhuo_item");
        _FuHuo_Item_title = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/center/Grid/btn_fuhuo_item/desc");
        _FuHuo_Item_count_lab = UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/center/Grid/btn_fuhuo_item/num");
        _FuHuo_Item_tex = UITools.GetChildComponent<UITexture>(this.gameObject, "Anchor/center/Grid/btn_fuhuo_item/sp");

        UITools.AddOnclick(_View.Grid_btn_playeagain_UIEventListener, OnPlayAgainBtnClick);
        UITools.AddOnclick(_View.Anchor_btn_mainscene_UIEventListener, OnMainBtnClick);


        UITools.AddOnclick(_FuHuo_Shipin_Btn, OnFuHuoBtnClick);
        UITools.AddOnclick(_FuHuo_Item_Btn, OnFuHuoByItemBtnClick);
    }

    public override void OnClose()
    {
    }

    public override void OnShow(params object[] paramsList)
    {
        // The drift tip is closed first, even when this panel then closes itself for bad input.
        GameUIManager.GetInstance().ClosePanel("UICarDriftTip");
        if (paramsList == null || paramsList.Length <= 0)
        {
            this.CloseWithAni();
            return;
        }

        // The cast throws if the entry is not a CommonDelegate.VoidDelegate. A null entry is
        // accepted, and FuHuoSucc then only closes the panel.
        _FuHuoFunc = (CommonDelegate.VoidDelegate)paramsList[0];
        MusicManager.GetInstance().StopBacksound();

        // SetData and the quest log both read BattleData, so the panel closes without it. The
        // music has already been stopped by then.
        if (BattleManager.GetInstance().BattleData == null)
        {
            this.CloseWithAni();
            return;
        }

        UITools.SetLabText(_FuHuo_Item_title, StringManager.GetInstance().GetValue("txt_yaofuhuoma"));
        UITools.SetLabText(_FuHuo_Shipin_title, StringManager.GetInstance().GetValue("txt_yaofuhuoma"));
        SetData();

        SDKManager.GetInstance().LogQuestFailed(BattleManager.GetInstance().BattleData._mapId);
    }
    void SetData()
    {
        float completion = BattleManager.GetInstance().BattleData.GetWanChengDuValue();
       
       
        // When revive is allowed, exactly one button shows. With count 2 it is the item button;
        // with count 0 it is the video button. That button's texture fill shows completion.
        if (BattleManager.GetInstance().IsCanFuHuo())
        {
            int count = PlayerManager.GetInstance().GetFuHuoItemCount();
            UITools.setActive(_FuHuo_Item_Btn, count > 0);
            UITools.setActive(_FuHuo_Shipin_Btn, count == 0);
            if (count > 0)
            {
                if (null != _FuHuo_Item_tex)
                {
                    _FuHuo_Item_tex.fillAmount = completion;
                }

                // With four items owned the label reads 1/4, since each revive spends one.
                UITools.SetLabText(_FuHuo_Item_count_lab, string.Format("1/{0}", count));
            }
            else
            {
                if (null != _FuHuo_Shipin_tex)
                {
                    _FuHuo_Shipin_tex.fillAmount = completion;
                }
            }
        }
        else
        {
            UITools.setActive(_FuHuo_Shipin_Btn, false);
            UITools.setActive(_FuHuo_Item_Btn, false);
        }


        // CeilToInt rounds up, so 0.421 becomes 43 and 0.995 becomes 100. Only the top is clamped,
        // so a completion above 1 shows 100.
        int percent = Mathf.CeilToInt(completion * 100);
        if (percent >=100)
        {
            percent = 100;
        }
        string percentFormat = StringManager.GetInstance().GetValueEx("txt_wanchengbaifenbi", "完成{0}%");      

        UITools.SetLabText(_View.Grid_title_UILabel, string.Format(percentFormat, percent));
        // The grid is laid out again after the revive buttons were shown or hidden.
        UITools.GridReposition(_View.Anchor_Grid_UIGrid);
    }
    
    void OnPlayAgainBtnClick()
    {
		// Closing and replaying happen only inside the ad callback, so nothing proceeds until
		// TryShowInterstitialAd invokes it.
		SDKManager.GetInstance().TryShowInterstitialAd("InterstitialAd_UIGameLose_PlayAgain",() => {		
			this.CloseWithAni();
			GamePlay.GetInstance().OnResultByGamePlayAgain(false);
		});		
    }

    void OnMainBtnClick()
    {
		SDKManager.GetInstance().TryShowInterstitialAd("InterstitialAd_UIGameLose_Menu",() => {
			ScenesManager.GetInstance().LoadScene(CommonEnum.SceneType.GameMenu);
		});
    }

    void OnFuHuoByItemBtnClick()
    {
        // There is no count check here. This button is only shown by SetData when the count is
        // above zero.
        PlayerManager.GetInstance().SetFuHuoItemCount((PlayerManager.GetInstance().GetFuHuoItemCount() - 1), true);
        FuHuoSucc();
    }

    void OnFuHuoBtnClick()
    {
        // The revive happens only when the SDK invokes onRewardSucc_SDK.
        SDKManager.GetInstance().OnShowRewardAd_UIGameLose_FuHuo(onRewardSucc_SDK);
    }
    void onRewardSucc_SDK()
    {
        PlayerManager.GetInstance().SetWatchVideosTime(true, 1);
        FuHuoSucc();
    }

    void FuHuoSucc()
    {
        // The revive callback runs before the panel closes and before the success tip appears.
        if (_FuHuoFunc != null)
            _FuHuoFunc();
        this.CloseWithAni();
        ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_fuhuochengong", "复活成功！"));
    }
}
