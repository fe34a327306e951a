/*
 * Shows text tips one at a time. OnShow turns a string key into localized text and queues it;
 * Update pops the queue every 0.1 seconds and CreateTip hands each text to a UITipsItem on a
 * reused instance of the template. The queue is emptied whenever the panel is enabled or disabled,
 * so pending tips do not survive hiding it.
 */
using System.Collections.Generic;
using UnityEngine;
public class UITips : UIPanelBase
{
    GameObject _Template;
    GameObject _Parent;
    List<GameObject> _Items = new List<GameObject>();
    BetterList<string> _List = new BetterList<string>();

    /// <summary>
    /// Static, so once Awake reads the template background's height, every reader of BgHeight sees
    /// that value.
    /// </summary>
    public static int BgHeight = 24;


    private const float UPDATE_TIME = 0.1f;
    private float _TotalTime = 0.0f;

    private int _CurIndex = 0;
    int index = 0;

    private void Awake()
    {
        _Template = UITools.GetChild(gameObject, "Anchor/item");
        UITools.setActive(_Template, false);
        _Parent = UITools.GetChild(gameObject, "Anchor");

        UISprite bg = UITools.GetChildComponent<UISprite>(gameObject, "Anchor/item/bg", false);
        if (bg != null)
        {
            BgHeight = bg.height;
        }

    }

    private void OnEnable()
    {
        _List.Clear();
    }

    private void OnDisable()
    {
        _List.Clear();
    }

    public override void OnShow(params object[] paramsList)
	{
        if (paramsList == null || paramsList.Length == 0)
        {
            CloseWithAni();
            return;
        }


        // The first parameter must be a string key; any other type throws InvalidCastException
        // here.
        string tipKey = (string)paramsList[0];
        AddTip(StringManager.GetInstance().GetValue(tipKey));
    }

	public override void OnClose()
	{
    }

    private void SetData(string str)
    {

    }

    void Update()
    {
        if (_List.size == 0)
            return;
        _TotalTime += Time.deltaTime;
        if (_TotalTime > UPDATE_TIME)
        {
            if (_CurIndex < 0 || _CurIndex >= _List.size)
            {
                _List.Clear();
                return;
            }
            CreateTip(_List[_CurIndex]);
            _TotalTime = 0f;
            _CurIndex++;
        }
    }

    public void AddTip(string str)
    {
        if (_List.size == 0)
        {
            _TotalTime = UPDATE_TIME;
            _CurIndex = 0;
        }
        _List.Add(str);
    }

    private void CreateTip(string str)
    {
        if (_Template != null && _Items != null && _Parent != null)
        {
            GameObject item = UITools.GetOneCached(_Items, _Parent, _Template);
            if (item != null)
            {
                item.SetActive(true);
                UITipsItem tipItem = item.GetComponent<UITipsItem>();
                if (tipItem == null)
                {
                    tipItem = item.AddComponent<UITipsItem>();
                }
                UITools.setActive(tipItem, true);
                tipItem.SetPanelDepth(index);
                tipItem.SetData(str);
            }
        }
        // index grows on every call, even when no item is created, and is never reset, so each tip
        // gets a higher panel depth than any earlier one, across batches.
        index++;

    }
}
