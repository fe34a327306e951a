/*
 * Plays a short win effect. Awake instantiates the effect prefab once under Anchor and hides it
 * along with both word children. OnShow activates the English or non-English word according to the
 * language, shows the effect, and starts a coroutine that closes the panel 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGameWinEffect : UIPanelBase
{
    private GameObject _WinLabEffectObj;
    private Transform _word;
    private Transform _word_en;

    void Awake()
    {
        Transform anchor = UITools.GetChildComponent<Transform>(gameObject, "Anchor");

        // The as cast yields null if the instance is not a GameObject, and then all setup below is
        // skipped.
        _WinLabEffectObj = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_chuangguanchengong"))) as GameObject;
        if (_WinLabEffectObj != null)
        {
            _WinLabEffectObj.transform.SetParent(anchor);
            UITools.setActive(_WinLabEffectObj, false);
            UITools.SetTransformPosition(_WinLabEffectObj, Vector3.zero);
            UITools.SetTransformRotation(_WinLabEffectObj, Vector3.zero);
            UITools.SetTransformScale(_WinLabEffectObj, Vector3.one);
            _WinLabEffectObj.name = "effect_chuangguanchengong";
            UITools.setActive(_WinLabEffectObj, false);

            _word = UITools.GetChildComponent<Transform>(_WinLabEffectObj, "word1");
            _word_en = UITools.GetChildComponent<Transform>(_WinLabEffectObj, "word1_en");

            UITools.setActive(_word_en, false);
            UITools.setActive(_word, false);
        }
    }

    public override void OnClose()
    {
    }
    
    public override void OnShow(params object[] paramsList)
    {
        CommonEnum.LanguageType type = GameManager.GetInstance().GetLanguageType();
        // Exactly one word child is shown: word1_en for English, and word1 for any other language.
        UITools.setActive(_word, type != CommonEnum.LanguageType.English);
        UITools.setActive(_word_en, type == CommonEnum.LanguageType.English);

        //--顯示ui
        UITools.setActive(_WinLabEffectObj, true);

        // Each show schedules its own close, so the panel dismisses itself without input.
        StartCoroutine("ClosedUI");
    }

    IEnumerator ClosedUI()
    {
        yield return new WaitForSeconds(1.5f);
        StopCoroutine("ClosedUI");
        CloseWithAni();
    }
}
