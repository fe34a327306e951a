using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the level-complete effect for 1.5 seconds and then closes itself.
/// </summary>
public class UIGameWinEffect : UIPanelBase
{
    private GameObject _WinLabEffectObj;
    private Transform _trans;
    private Transform _trans_en;

    void Awake()
    {
        Transform _trans_Cache = UITools.GetChildComponent<Transform>(gameObject, "Anchor");

        // The effect prefab is loaded and parented once in Awake, hidden until OnShow; if loading
        // fails, every later setActive gets null references.
        _WinLabEffectObj = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_chuangguanchengong"))) as GameObject;
        if (_WinLabEffectObj != null)
        {
            _WinLabEffectObj.transform.SetParent(_trans_Cache.transform);
            UITools.setActive(_WinLabEffectObj, false);
            UITools.SetTransformPosition(_WinLabEffectObj, Vector3.zero);
            UITools.SetTransformRotation(_WinLabEffectObj, Vector3.zero);
            UITools.SetTransformScale(_WinLabEffectObj, Vector3.one);
            _WinLabEffectObj.name = "effect_chuangguanchengong";
            UITools.setActive(_WinLabEffectObj, false);

            _trans = UITools.GetChildComponent<Transform>(_WinLabEffectObj, "word1");
            _trans_en = UITools.GetChildComponent<Transform>(_WinLabEffectObj, "word1_en");

            UITools.setActive(_trans_en, false);
            UITools.setActive(_trans, false);
        }
    }

    public override void OnClose()
    {
    }
    
    public override void OnShow(params object[] paramsList)
    {
        CommonEnum.LanguageType type = GameManager.GetInstance().GetLanguageType();
        // Only one word variant is shown: the English one for English, the other for every other
        // language.
        UITools.setActive(_trans, type != CommonEnum.LanguageType.English);
        UITools.setActive(_trans_en, type == CommonEnum.LanguageType.English);

        //--顯示ui
        UITools.setActive(_WinLabEffectObj, true);

        // Started by name so it can be stopped by the same name.
        StartCoroutine("ClosedUI");
    }

    IEnumerator ClosedUI()
    {
        yield return new WaitForSeconds(1.5f);
        StopCoroutine("ClosedUI");
        CloseWithAni();
    }
}
