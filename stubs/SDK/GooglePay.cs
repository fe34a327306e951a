// Stand-in for Google Play billing: no store here, so every purchase answers unpaid (code 4, cancelled) through
// SendEventManager; only a test's own call may set another result for the next purchase. Once a run, when the game
// has loaded, it reports the subscription state of a player with none (code 0, key sub_state, no period), as the
// store does by itself at the start.
using System.Collections;
using UnityEngine;

public class GooglePay : MonoBehaviour
{
    public const int CODE_CANCELLED = 4;

    /// <summary>
    /// Result code of the next purchase only; reset to cancelled once used. Set by tests.
    /// </summary>
    public static int NextResult = CODE_CANCELLED;

    private static bool s_StateSent;

    private IEnumerator Start()
    {
        if (s_StateSent)
        {
            yield break;
        }
        s_StateSent = true;
        while (!PlayerManager.GetInstance()._IsLoadingSucc)
        {
            yield return null;
        }
        GooglePayReceiveMessageData data = new GooglePayReceiveMessageData();
        data.key = GooglepayGoodsManager.GetInstance().GetGooglePayBuyKey((int)CommonEnum.XiaoMiType.State);
        SendEventManager.GetInstance().OnUpdateGooglePaySucc(data);
    }

    public void BuyGoods(string key)
    {
        GooglePayReceiveMessageData data = new GooglePayReceiveMessageData();
        data.code = NextResult;
        data.key = key;
        NextResult = CODE_CANCELLED;
        Debug.Log(string.Format("GooglePay buy {0}: code {1}", key, data.code));
        SendEventManager.GetInstance().OnUpdateGooglePaySucc(data);
    }
}
