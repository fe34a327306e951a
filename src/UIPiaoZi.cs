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
        // An earlier message's timer is stopped, so it cannot hide this one early.
        UITools.setActive(_Lab, true);
        _Str = str;
        StopAllCoroutines();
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
