/*
 * Fills one row of the match result list from a RankData: the car render, name, stars, coins,
 * country and tier sprites, a coloured rank number and a background. Only the player's own row
 * gets an action button. A rank of 3 or better offers a double reward, and a worse rank offers a
 * penalty waiver. Both go through a reward ad whose success callback adds coins and exp from the
 * stored data.
 */
using UnityEngine;
using NTFrame;

/*******************************************************

 * 描述：匹配结果Item
*******************************************************/

public class UIRankItemEd : MonoBehaviour
{
    /// <summary>
    /// This is set by SetData and read by both reward callbacks.
    /// </summary>
    RankData _Data;

    Transform _selectTrans;
    UITexture _carTex;
    UILabel _rankLab;
    UILabel _lab_name;
    UILabel _lab_star;
    UILabel _lab_jinbi;
    UILabel _lab_btn_chengfa;
    UILabel _lab_btn_jinbi;
    UISprite _guojiaSp;
    UISprite _duanweiSp;

    UIEventListener _btnMoney;
    UIEventListener _btnMianChuChengFa;

    void Awake()
    {
        _selectTrans = UITools.GetChildComponent<Transform>(this.gameObject, "select");
        _carTex = UITools.GetChildComponent<UITexture>(this.gameObject, "car");
        _rankLab = UITools.GetChildComponent<UILabel>(this.gameObject, "rank");
        _lab_name = UITools.GetChildComponent<UILabel>(this.gameObject, "name");
        _lab_star = UITools.GetChildComponent<UILabel>(this.gameObject, "star/num");
        _lab_jinbi = UITools.GetChildComponent<UILabel>(this.gameObject, "jinbi/num");
        _lab_btn_chengfa = UITools.GetChildComponent<UILabel>(this.gameObject, "btn_chufa/lab");
        _lab_btn_jinbi = UITools.GetChildComponent<UILabel>(this.gameObject, "btn_money/Label");
        _guojiaSp = UITools.GetChildComponent<UISprite>(this.gameObject, "guojia");
        _duanweiSp = UITools.GetChildComponent<UISprite>(this.gameObject, "duanwei/icon");

        _btnMoney = UITools.GetChildComponent<UIEventListener>(this.gameObject, "btn_money");
        _btnMianChuChengFa = UITools.GetChildComponent<UIEventListener>(this.gameObject, "btn_chufa");

        UITools.AddOnclick(_btnMoney, OnMoneyBtnClick);
        UITools.AddOnclick(_btnMianChuChengFa, OnMianChuChengFaBtnClick);
    }

    public void SetData(RankData data, int playercount)
    {
        // A null input returns early and leaves the row showing its previous data.
        if(data == null)
            return;
        _Data = data;

        // The car is rendered to a 500 by 500 texture.
        RenderManager.GetInstance().SetRenderTex(_carTex, data._useCarId, 500);
        UITools.SetLabText(_lab_name, _Data.GetName());

        UITools.SetLabText(_lab_star, _Data.GetExp());
        UITools.SetLabText(_lab_jinbi, _Data.GetGoldCoin());
        UITools.SetLabText(_lab_btn_chengfa, StringManager.GetInstance().GetValueEx("txt_miannewlinechuchengfa", "免除\n惩罚"));
        UITools.SetLabText(_lab_btn_jinbi, "X2");

        UITools.setSpriteName(_guojiaSp, _Data.GetCountryRes());
        UITools.setSpriteName(_duanweiSp, _Data.GetDuanWeiRes(), true);

        // Both flags stay false on other players' rows. For the player's own row, rank 2 shows the
        // coin button and rank 5 shows the waiver button.
        bool _show_jinbi_btn = false;
        bool _show_chufa_btn = false;
        if (_Data._ismySelf)
        {
            if (_Data.GetRank() <= 3)
            {
                _show_jinbi_btn = true;
            }
            else if (_Data.GetRank() >= 4)
            {
                _show_chufa_btn = true;
            }
        }
        string _bgTex = "shengli_bg1";
        string _color = "0D0A1A";
        // Ranks 4 and below get white text on shengli_bg2, while ranks 1 to 3 keep the dark colour
        // on shengli_bg1.
        if (_Data.GetRank() >= 4)
        {
            _color = "FFFFFF";
            _bgTex = "shengli_bg2";
        }
        
        // This uses the NGUI colour tag form, so rank 2 becomes "[0D0A1A]2[-]".
        UITools.SetLabText(_rankLab, string.Format("[{0}]{1}[-]", _color, _Data._rank));



        UITools.setActive(_btnMoney, _show_jinbi_btn);
        UITools.setActive(_btnMianChuChengFa, _show_chufa_btn);
        // The background texture is looked up by child path on every call instead of being cached
        // in Awake.
        UITools.SetUITexture(UITools.GetChildComponent<UITexture>(this.gameObject, "bg"), _bgTex);
       

        UITools.setActive(_selectTrans, _Data._ismySelf);
    }
    public RankData GetInfo()
    {
        return _Data;
    }

    void OnMoneyBtnClick()
    {
		// The coins are granted only in onRewardSucc_SDK, after the reward ad reports success.
		SDKManager.GetInstance().TryShowInterstitialAd("");
		SDKManager.GetInstance().OnShowRewardAd_UIGameMatchResult_Win_DoubleReward(onRewardSucc_SDK);
    }
    void onRewardSucc_SDK()
    {
        // The button is hidden on the first success, so any later callback fails this check and
        // grants nothing more.
        if (_btnMoney.isActiveAndEnabled)
        {
            PlayerManager.GetInstance().SetWatchVideosTime(true, 1);
            if (_Data != null)
            {
                UITools.setActive(_btnMoney, false);

                // The row's coin and exp amounts are added once more. A row showing 200 coins and
                // 30 exp adds 200 and 30 again, which doubles them.
                int _goldcoin = _Data._goldcoin;
                int _exp = _Data._exp;

                PlayerManager.GetInstance().SetGoldCoinCount((PlayerManager.GetInstance().GetGoldCoinCount() + _goldcoin), false);
                PlayerManager.GetInstance().SetExp(PlayerManager.GetInstance().GetExpDuanWei() + _exp);
            }
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_shuagnbeijianglichenggong", "领取双倍奖励成功！"));
        }
    }

    void OnMianChuChengFaBtnClick()
    {
		SDKManager.GetInstance().TryShowInterstitialAd("");
		SDKManager.GetInstance().OnShowRewardAd_UIGameMatchResult_Fail_MianChuChengFa(OnMianChuChengFaSucc);
    }
    void OnMianChuChengFaSucc()
    {
        // As with the coin button, hiding this button on success blocks a second grant.
        if (_btnMianChuChengFa.isActiveAndEnabled)
        {
            PlayerManager.GetInstance().SetWatchVideosTime(true, 1);

            if (_Data != null)
            {
                UITools.setActive(_btnMianChuChengFa, false);
                // Abs adds back the size of each amount, so -50 coins and -10 exp give +50 and
                // +10. Positive values are added unchanged.
                int _goldcoin = System.Math.Abs(_Data._goldcoin);
                int _exp = System.Math.Abs(_Data._exp);
                PlayerManager.GetInstance().SetGoldCoinCount((PlayerManager.GetInstance().GetGoldCoinCount() + _goldcoin), false);
                PlayerManager.GetInstance().SetExp(PlayerManager.GetInstance().GetExpDuanWei() + _exp);
            }
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_mianchuchengfachenggong", "免除惩罚成功！"));
        }
    }
}
