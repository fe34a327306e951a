/*
 * Lazily created singleton that maps purchases to Google Pay buy keys: shop and card entries
 * supply their own key, and three XiaoMiType codes map to fixed keys.
 */
using UnityEngine;

public class GooglepayGoodsManager
{
    private static GooglepayGoodsManager m_Manager = null;
    public string GetGooglePayBuyKey(ShopData data)
    {
        if (data != null)
        {
            return data.googlepay_buykey;
        }
        // A null entry yields an empty key rather than throwing.
        return "";
    }
    public string GetGooglePayBuyKey(CardData data)
    {
        if (data != null)
        {
            return data.googlepay_buykey;
        }
        return "";
    }
    public string GetGooglePayBuyKey(int type)
    {
        if (type == (int)CommonEnum.XiaoMiType.Subscribe)
        {
            return "buy_subscribe";
        }
        else if (type == (int)CommonEnum.XiaoMiType.NoAd)
        {
            return "buy_noad";
        }
        else if (type == (int)CommonEnum.XiaoMiType.State)
        {
            return "sub_state";
        }
        // Any type code other than the three listed also yields an empty key.
        return "";
    }
    public static GooglepayGoodsManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new GooglepayGoodsManager();
        }
        return m_Manager;
    }
}
