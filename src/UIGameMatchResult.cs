/*
 * Shows the result of a ranked match. OnShow counts the match and closes the countdown and wait
 * panels. A win is decided when the player's own rank is 3 or better. It then takes the rank list,
 * fills pooled rows in SetData and logs the quest outcome. The buttons lead to the menu, a new
 * match with the current match id, or a tip. Player data is written when the panel closes.
 */
using UnityEngine;
using System.Collections.Generic;
using NTFrame;

/*******************************************************

 * 描述：  游戏匹配结果
*******************************************************/

public class UIGameMatchResult : UIPanelBase
{
    UIGameMatchResultView _View;

    UIGrid _UIGrid;
    Transform _ItemTrans;
    
    /// <summary>
    /// These rows are reused across showings through GetOneCached rather than recreated.
    /// </summary>
    List<GameObject> _Items = new List<GameObject>();
    List<RankData> _List = new List<RankData>();
    CommonEnum.GameResultType _GameResultType;
    
    void Awake()
    {
        _View = this.gameObject.AddComponent<UIGameMatchResultView>();
        _UIGrid = _View.Anchor_Grid_UIGrid;
        _ItemTrans = _View.Grid_item_UISprite;
        // The template row is hidden so that only its clones appear in the grid.
        UITools.setActive(_ItemTrans, false);

        UITools.AddOnclick(_View.btns_btn_main_UIEventListener, OnMainBtnClick);
        UITools.AddOnclick(_View.btns_btn_playagain_UIEventListener, OnGamePlayBtnClick);
        UITools.AddOnclick(_View.btns_btn_share_UIEventListener, OnShareBtnClick);
    }

    public override void OnClose()
    {
        // Player data changed while the panel was open is written out here, including the
        // incremented match count and any ad rewards from the rows.
        PlayerManager.GetInstance().writeArchive();
    }

    public override void OnShow(params object[] paramsList)
    {
        UITools.SetLabText(_View.Ancho_lab_win_UILabel, StringManager.GetInstance().GetValueEx("txt_shengli", "胜利"));
        UITools.SetLabText(_View.Ancho_lab_lose_UILabel, StringManager.GetInstance().GetValueEx("txt_shibai", "失败"));
        // Every showing of this panel adds one to the match count.
        PlayerManager.GetInstance().SetPiPeiTime(PlayerManager.GetInstance().GetPiPeiTime() + 1, false, true);
        GameUIManager.GetInstance().ClosePanel("UIGameCDTime");
        GameUIManager.GetInstance().ClosePanel("UIWaitTime");

        // The result starts as Fail, so missing rank data for the player counts as a loss. Ranks 1
        // to 3 win, and rank 4 or worse fails.
        _GameResultType =  CommonEnum.GameResultType.Fail;
        RankData myRankData = BattleManager.GetInstance().GetRankDataById(BattleManager.GetInstance().GetMyorderId());
        if (myRankData != null)
        {
            if(myRankData._rank <= 3)
                _GameResultType = CommonEnum.GameResultType.Win;
        }
        _List = BattleManager.GetInstance().getRankList();
        SetData();

        if (BattleManager.GetInstance().BattleData != null)
        {
            if (_GameResultType == CommonEnum.GameResultType.Win)
            {
                // Only a win also calls OnTryLogByAdjustMap, and logging happens only when
                // BattleData exists.
                BattleManager.GetInstance().OnTryLogByAdjustMap(BattleManager.GetInstance().BattleData._mapId, false);
                //调用QUEST_COMPLETE
                SDKManager.GetInstance().LogQuestCompleted(BattleManager.GetInstance().BattleData._mapId);
                
            }
            else
            {
                 SDKManager.GetInstance().LogQuestFailed(BattleManager.GetInstance().BattleData._mapId);
            }
           
        }
    }

    void SetData()
    {
        string texName = "tex_pipei_lose";
        if (_GameResultType == CommonEnum.GameResultType.Win)
            texName = "tex_pipei_win";

        UITools.SetUITexture(_View.Anchor_tex_UITexture, texName);
        UITools.setActive(_View.Ancho_lab_win_UILabel, _GameResultType == CommonEnum.GameResultType.Win);
        UITools.setActive(_View.Ancho_lab_lose_UILabel, _GameResultType == CommonEnum.GameResultType.Fail);

        // All pooled rows are hidden first, and the loop reactivates one row per non-null entry.
        UITools.HideAllItems(_Items);
        if (null != _List && _List.Count > 0 && null != _UIGrid && null != _ItemTrans)
        {
            for (int i = 0; i < _List.Count; i++)
            {
                RankData data = _List[i];   
                if (data == null)
                    continue;
                GameObject item = UITools.GetOneCached(_Items, _UIGrid.gameObject, _ItemTrans.gameObject);
                UITools.setActive(item, true);
                // The row component is added on first use when the cloned template does not
                // already carry it.
                UIRankItemEd rankItem = item.GetComponent<UIRankItemEd>();
                if(rankItem == null)
                    rankItem = item.AddComponent<UIRankItemEd>();
                if(rankItem != null)
                    rankItem.SetData(_List[i], _List.Count);
            }
            _UIGrid.Reposition();
        }
        UITools.GridReposition(_UIGrid);
    }

    void OnMainBtnClick()
    {
        SDKManager.GetInstance().TryShowInterstitialAd("InterstitialAd_UIPiPei_MainMenu",() => {
            this.CloseWithAni();
            ScenesManager.GetInstance().LoadScene(CommonEnum.SceneType.GameMenu);
        });
    }

    void OnGamePlayBtnClick()
    {
        SDKManager.GetInstance().TryShowInterstitialAd("InterstitialAd_UIPiPei_PlayAgain",() => {
            // The panel is not closed here. Matching is re-entered with the match id held by
            // BattleManager.
            MatchingManager.GetInstance().OnEnterMatchingPlayer(BattleManager.GetInstance()._CurMatchId);
        });
    }

    void OnShareBtnClick()
    {
        ClientTools.ShowTips("txt_zanweikaiqi");
    }
}
