using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 漂字UI
/// </summary>
public class UIPiaoZi : MonoBehaviour
{
    private UILabel _Lab;
    private string _Str;
    void Start()
    {
        _Lab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/Label");
        UITools.setActive(_Lab, false);
    }

    void Update()
    {

    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="str"></param>
    public void SetData(string str)
    {
        // Every call starts a new coroutine without stopping earlier ones, so an older timer can
        // hide a newer message early.
        UITools.setActive(_Lab, true);
        _Str = str;
        StartCoroutine(PlayCDTime());
    }

    private IEnumerator PlayCDTime()
    {
        UITools.SetLabText(_Lab, _Str);
        yield return new WaitForSeconds(2.0f);
        UITools.setActive(_Lab, false);
        UITools.ClearLab(_Lab);
    }
}
