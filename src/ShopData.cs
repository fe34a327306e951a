/// <summary>
/// 商城数据（json/Shop）。An entry without googlepay_buykey is the free one, collected after a
/// rewarded ad.
/// </summary>
public class ShopData
{
    public int id;

    public int num;//获得的金币数量

    public string price;//显示的价格

    public string googlepay_buykey;
}
