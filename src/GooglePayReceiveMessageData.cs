/// <summary>
/// Result of a Google Play purchase: code 0 paid, 4 cancelled, 6 special coin case; the period is read for the
/// membership (VIP) subscription.
/// </summary>
public class GooglePayReceiveMessageData
{
    public int code;
    public string key;
    public long startTime;
    public long endTime;
}
