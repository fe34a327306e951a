/*
 * Shows one card: its name, a render texture of the card by id, and a lock mark shown while the
 * card is not owned. SetData must run first. UpdateData then re-reads the card from CarManager by
 * the stored id and refreshes only the lock.
 */
using NTFrame;
using UnityEngine;

public class UICardItem : MonoBehaviour
{
    CardInfo _CardInfo;
    public void UpdateData()
    {
        if (_CardInfo == null)
        {
            return;
        }
        // Re-fetching by id picks up ownership changes made elsewhere. The stored info is replaced
        // with the result.
        _CardInfo = CarManager.GetInstance().GetCardInfoByID(_CardInfo.id);
        UITools.setActive(UITools.GetChildComponent<Transform>(gameObject, "lock", false), !_CardInfo.IsHave());
    }
    public void SetData(CardInfo info)
    {
        UITexture mTex = UITools.GetChildComponent<UITexture>(gameObject, "tex", false);
        UILabel mName = UITools.GetChildComponent<UILabel>(gameObject, "name", false);
        Transform mLock = UITools.GetChildComponent<Transform>(gameObject, "lock", false);
        // Null info, or info without data, leaves the previously shown card and its display as
        // they were.
        if (info == null || info.GetData() == null)
        {
            return;
        }
        _CardInfo = info;
        UITools.SetLabText(mName, _CardInfo.GetName());
        UITools.setActive(mLock, !_CardInfo.IsHave());
        RenderManager.GetInstance().SetRenderTex(mTex, info.id, 500);
    }
    public CardInfo GetInfo()
    {
        return _CardInfo;
    }
}
