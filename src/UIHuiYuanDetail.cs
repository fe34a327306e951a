/// <summary>
/// Shows the member daily reward of coins and revival items read from the config table, and grants
/// them when the confirm button is pressed. SetLab caches the displayed amounts, the confirm
/// handler adds those cached amounts to the player's totals and records the day's reward as taken,
/// and the close button dismisses without granting.
/// </summary>
public class UIHuiYuanDetail : UIPanelBase
{
	private UILabel _title;
	private UILabel _lab01;
	private UILabel _lab02;
	private UIEventListener _btn_closed;
	private UIEventListener _btn_queding;
	private UILabel _btn_queding_lab;
	/// <summary>
	/// Cached when the panel is shown so the confirm button grants exactly the amounts on screen.
	/// </summary>
	private int _money_num;
	private int _item_num;
	private void Awake()
	{
		_title = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/bg/title");
		_lab01 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/money/num");
		_lab02 = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/fuhuoitem/num");
		_btn_closed = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/bg/btn_closed");
		_btn_queding = UITools.GetChildComponent<UIEventListener>(gameObject, "Anchor/btn");
		_btn_queding_lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/btn/lab");


		UITools.AddOnclick(_btn_closed, CloseWithAni);
		UITools.AddOnclick(_btn_queding, OnQueDingBtnClick);
	}

	public override void OnClose()
	{
	}

	public override void OnShow(params object[] paramsList)
	{
		SetLab();
	}

	private void SetLab()
	{
		UITools.SetLabText(_title, StringManager.GetInstance().GetValueEx("txt_huiyuanmeirifuli", "会员每日福利"));
		UITools.SetLabText(_btn_queding_lab, StringManager.GetInstance().GetValueEx("txt_que__ding", "确  定"));

		int vip_jinbi_num = ConstValueDataManager.GetInstance().GetIntValueEx("vip_jinbi_num", 1000);
		UITools.SetLabText(_lab01, string.Format("+{0}", ClientTools.GetCountStrByK(vip_jinbi_num)));
		int vip_fuhuoitem_num = ConstValueDataManager.GetInstance().GetIntValueEx("vip_fuhuoitem_num", 2);
		UITools.SetLabText(_lab02, string.Format("x{0}", vip_fuhuoitem_num));

		_money_num = vip_jinbi_num;
		_item_num = vip_fuhuoitem_num;
	}

	private void OnQueDingBtnClick()
	{
		// Adds the cached amounts to the current totals; if OnShow never ran, both are 0 and
		// nothing changes.
		PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() + _money_num, false);
		PlayerManager.GetInstance().SetFuHuoItemCount(PlayerManager.GetInstance().GetFuHuoItemCount() + _item_num, false);

		// Set only after granting; closing with the X button skips both the grant and this flag.
		PlayerManager.GetInstance().SetGetVIPRewardDay(true);
		CloseWithAni();
	}
}
