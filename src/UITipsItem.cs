/*
 * One floating tip: SetData sizes it to its text and starts a coroutine that resets its position,
 * lets Update move it toward _to at 230 units per second for 0.8 seconds, and then hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITipsItem : MonoBehaviour
{
    UISprite _Bg;
    UILabel _lab;
    bool isUpdate = false;

    Vector3 _from = Vector3.zero;
    Vector3 _to = new Vector3(0f,100,0f);
    int _minWidth = 300;

    float _speed = 230;
    float _duration = 0.8f;
    private void Awake()
    {
        _from = this.transform.localPosition;
        _Bg = UITools.GetChildComponent<UISprite>(gameObject, "bg", false);
        _lab = UITools.GetChildComponent<UILabel>(gameObject, "lab", false);
        isUpdate = false;
    }
    public void SetPanelDepth(int index)
    {
        // Needs a UIPanel on this object; depth is the tipsadddepth config value (default 1000)
        // plus the tip's index.
        gameObject.GetComponent<UIPanel>().depth = ConstValueDataManager.GetInstance().GetIntValueEx("tipsadddepth", 1000) + index;
    }
    public void SetData(string str)
    {
       
        isUpdate = false;
        UITools.SetLabText(_lab, str);
        // The background is 140 wider than the label and never narrower than 440: a 120-wide label
        // gives 440, a 500-wide label gives 640.
        int labelWidth = _lab.width;
        if (labelWidth <= _minWidth)
        {
            labelWidth = _minWidth;
        }
        _Bg.width = labelWidth + 140;
        UITools.setActive(this, true);
        StartCoroutine(WaitForSecond());
    }
    System.Collections.IEnumerator WaitForSecond()
    {
        this.gameObject.transform.localPosition = _from;
        isUpdate = true;
        yield return new WaitForSeconds(_duration);
        isUpdate = false;
        UITools.setActive(this, false);
    }

    private void Update()
    {
        if (!isUpdate)
            return;

        float step = _speed * Time.deltaTime;
        this.gameObject.transform.localPosition = Vector3.MoveTowards(this.gameObject.transform.localPosition, _to, step);
    }
}
