// Stand-in for Google Play billing: no store here, so every purchase answers unpaid (code 4, cancelled) through
// SendEventManager; only a test's own call may set another result for the next purchase.
using UnityEngine;

public class GooglePay : MonoBehaviour
{
    public const int CODE_CANCELLED = 4;

    /// <summary>
    /// Result code of the next purchase only; reset to cancelled once used. Set by tests.
    /// </summary>
    public static int NextResult = CODE_CANCELLED;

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
