/*
 * Shows the subscription trial offer panel and hands a purchase success back to the caller. OnShow
 * takes a System.Action from its first parameter and fills the labels from the string and config
 * tables using NGUI color markup. The trial button starts a Google Play purchase for buy key 4,
 * and the agreement button opens a configured page. While shown, the panel listens for game change
 * events. When a purchase success arrives for that same key, it closes and invokes the stored
 * callback.
 */
using UnityEngine;

public class UIHuiYuan : UIPanelBase
{
	private UITexture _titleTex;
	private UILabel _lab01;
	private UILabel _lab02;
	private UILabel _lab03;
	private UIEventListener _btn_closed;
	private UIEventListener _btn_used;
	private UIEventListener _btn_xieyi;
	private UIEventListener _btn_mask;
	private UILabel _btn_used_lab;
	private UILabel _btn_used_desc01;
	private UILabel _btn_used_desc02;
	private UILabel _xieyi_desc;
	private int _renminbinum;
	/// <summary>
	/// Callback from the first OnShow parameter, run only after a matching purchase success; if
	/// null, success just closes the panel.
	/// </summary>
	private System.Action _Func;
	private void Awake()
	{
		// Each lookup depends on this exact child path in the prefab hierarchy.
		_btn_mask = UITools.GetChildComponent<UIEventListener>(gameObject, "mask");
		_titleTex = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/title");
		_lab01 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/view/lab01");
		_lab02 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/view/lab02");
		_lab03 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/view/lab03");
		_btn_closed = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn_closed");
		_btn_used = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/view/used/btn_used");
		_btn_xieyi = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/view/tips/btn_xieyi");
		_btn_used_lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/view/used/btn_used/Label");
		_btn_used_desc01 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/view/used/desc");
		_btn_used_desc02 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/view/used/money");
		_xieyi_desc = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/view/tips/btn_xieyi/Label");

		// Both the close button and the full-screen mask dismiss the panel without buying.
		UITools.AddOnclick(_btn_closed, CloseWithAni);
		UITools.AddOnclick(_btn_mask, CloseWithAni);
		UITools.AddOnclick(_btn_used, OnUsedBtnClcik);
		UITools.AddOnclick(_btn_xieyi, OnXieYiBtnClcik);
	}

	public override void OnClose()
	{
		// Undoes the subscription made in OnShow so a closed panel stops reacting to purchase
		// events; the two must stay paired.
		SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
	}

	public override void OnShow(params object[] paramsList)
	{
		// Subscribes before the parameters are checked, so even the early-close path is registered
		// until OnClose removes it.
		SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
		if (paramsList == null || paramsList.Length == 0)
		{
			CloseWithAni();
			return;
		}
		// The first parameter must be a System.Action; any other type throws InvalidCastException
		// at this cast.
		_Func = (System.Action)paramsList[0];
		SetLab();
	}

	private void SetLab()
	{
		int vip_fuhuoitem_num = ConstValueDataManager.GetInstance().GetIntValueEx("vip_fuhuoitem_num", 20);
		string fuhuoItemText = StringManager.GetInstance().GetValueEx("txt_dingyuehuiyuan_item1", "每日获得{0}个复活道具");
		// Highlights the count inside the localized template: 20 becomes [FFF04E]20[-], and the
		// line is then wrapped in an outer [FFFFFF]...[-] tag, nesting NGUI color markup.
		fuhuoItemText = string.Format(fuhuoItemText, string.Format("[{0}]{1}[-]", "FFF04E", vip_fuhuoitem_num));
		UITools.SetLabText(_lab01, string.Format("[{0}]{1}[-]", "FFFFFF", fuhuoItemText));

		int vip_jinbi_num = ConstValueDataManager.GetInstance().GetIntValueEx("vip_jinbi_num", 20);
		string jinbiText = StringManager.GetInstance().GetValueEx("txt_dingyuehuiyuan_item2", "每日获得{0}金币");
		// The coin amount goes through GetCountStrByK first, so the label shows that helper's text
		// rather than the raw integer.
		jinbiText = string.Format(jinbiText, string.Format("[{0}]{1}[-]", "FFF04E", ClientTools.GetCountStrByK(vip_jinbi_num)));
		UITools.SetLabText(_lab02, string.Format("[{0}]{1}[-]", "FFFFFF", jinbiText));

		string noAdText = StringManager.GetInstance().GetValueEx("txt_dingyuehuiyuan_item3", "移除插屏广告");
		UITools.SetLabText(_lab03, string.Format("[{0}]{1}[-]", "FFFFFF", noAdText));

		UITools.SetLabText(_btn_used_lab, StringManager.GetInstance().GetValueEx("txt_kaishishiyong", "开始试用"));

		int money = ConstValueDataManager.GetInstance().GetIntValueEx("vip_renmimbi", 50);
		// The price is built as [FF6A47]¥{money}.00[-]; with the default 50 it reads ¥50.00 and
		// fills the {0} of the trial sentence.
		string trialText = string.Format(StringManager.GetInstance().GetValueEx("txt_dingyuehuiyuan_shiyong_desc", "免费试用[FF6A47]3[-]天,此后每周{0}"), string.Format("[{1}]¥{0}.00[-]", money, "FF6A47"));
		UITools.SetLabText(_btn_used_desc01, string.Format("[{0}]{1}[-]", "0D0A1A", trialText));

		UITools.SetLabText(_xieyi_desc, StringManager.GetInstance().GetValueEx("txt_dingyuehuiyuan_xieyi_desc", "隐私政策,使用条款,服务协议"));

		_renminbinum = money;

		UITools.SetUITexture(_titleTex, StringManager.GetInstance().GetResNameByString("dingyue_bt"));
	}

	private void OnUsedBtnClcik()
	{
		// Only starts the purchase; the outcome is not returned here but arrives later as an
		// OnUpdateGooglePaySucc event in OnGameChangeHandler.
		Camera.main.GetComponent<GooglePay>().BuyGoods(GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey(4));
	}

	private void OnXieYiBtnClcik()
	{
		// The page address comes from the config table, with the second argument as its default.
		Application.OpenURL(ConstValueDataManager.GetInstance().GetStringValueEx("url_huiyuan_xieyi", "http://privacy.example/policy/privacy.html"));
	}

	private void OnGameChangeHandler(object obj, GameEventArgs e)
	{
		// Unity's overloaded == makes this true for a destroyed panel; inactive panels also ignore
		// events.
		if (this == null || gameObject == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		if (e == null)
		{
			return;
		}
		if (e.m_type == GameEventArgs.GameEventType.OnUpdateGooglePaySucc)
		{
			GooglePayReceiveMessageData data = e._GooglePayReceiveMessageData;
			if (data == null)
			{
				return;
			}
			// Only a success for the same key 4 that the trial button requested counts; other
			// purchases are ignored.
			if (data.key == GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey(4))
			{
				// Closes first, then runs the callback, so the caller's follow-up starts after the
				// panel begins closing.
				CloseWithAni();
				if (_Func != null)
				{
					_Func();
				}
			}
		}
	}
}
