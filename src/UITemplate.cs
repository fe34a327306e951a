/*
 * Shows a queue of short-lived effect tips, one every 0.1 seconds. AddTip appends an id to _List;
 * Update drains it in order, and CreateTip takes an instance of the hidden template from
 * UITools.GetOneCached, attaches a TipsChildItem and starts it. Each TipsChildItem builds its
 * effect once in Awake, gets a render queue from its place in the batch and hides itself after 0.8
 * seconds. The panel also listens to the game change event while shown.
 */
using System.Collections.Generic;
using UnityEngine;
public class UITemplate : UIPanelBase
{
    GameObject _Template;
    GameObject _Parent;
    List<GameObject> _Items = new List<GameObject>();
    List<int> _List = new List<int>();


    private const float UPDATE_TIME = 0.1f;
    private float _TotalTime = 0.0f;

    private int _CurIndex = 0;
    private void Awake()
    {
        _Template = UITools.GetChild(gameObject, "Anchor/item");
        UITools.setActive(_Template, false);
        _Parent = UITools.GetChild(gameObject, "Anchor");
        // OnShow subscribes again only after removing this one, so OnClose leaves none attached.
        SendEventManager.GetInstance()._GameChangeHandler += new GameChangeHandler(OnGameChangeHandler);
    }
    
	public override void OnShow(params object[] paramsList)
	{
		SendEventManager.GetInstance()._GameChangeHandler -= new GameChangeHandler(OnGameChangeHandler);
		SendEventManager.GetInstance()._GameChangeHandler += new GameChangeHandler(OnGameChangeHandler);
	}

	public override void OnClose()
	{
        SendEventManager.GetInstance()._GameChangeHandler -= new GameChangeHandler(OnGameChangeHandler);
    }
    void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // this == null uses Unity's overloaded comparison, so a destroyed panel that is still
        // subscribed returns here.
        if (this == null || this.gameObject == null || !this.gameObject.activeInHierarchy)
            return;

    }
    
    void Update()
    {
        if (_List.Count == 0)
            return;
        _TotalTime += Time.deltaTime;
        if (_TotalTime > UPDATE_TIME)
        {
            // The queue is cleared only one tick after its last id is shown: three ids added at
            // once show on three consecutive ticks and the fourth tick clears them.
            if (_CurIndex < 0 || _CurIndex >= _List.Count)
            {
                _List.Clear();
                return;
            }
            CreateTip(_List[_CurIndex]);
            _TotalTime = 0f;
            _CurIndex++;
        }
    }

    public void AddTip(int tipId)
    {
        if (_List.Count == 0)
        {
            // Starting at UPDATE_TIME makes the first Update after an empty queue pass the >
            // check, so the first tip shows at once instead of 0.1 seconds later.
            _TotalTime = UPDATE_TIME;
            _CurIndex = 0;
        }
        _List.Add(tipId);
    }

    private void CreateTip(int tipId)
    {
        if (_Template == null)
            return;
        if (_Items == null)
            return;
        if (_Parent == null)
            return;
        GameObject item = UITools.GetOneCached(_Items, _Parent, _Template);
        if (item == null)
            return;
        item.SetActive(true);
        TipsChildItem tips = item.GetComponent<TipsChildItem>();
        if (tips == null)
        {
            tips = item.AddComponent<TipsChildItem>();
        }
        UITools.setActive(tips,true);
        // _CurIndex still holds this tip's position here, since Update increments it only after
        // CreateTip returns.
        tips.SetPanelDepth(_CurIndex);
        tips.SetData(tipId);
    }

    public class TipsChildItem : MonoBehaviour
    {
        Transform _Bg;
        private float _duration = 0.8f;

        void Awake()
        {
            GameObject effect = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_ui_ball"))) as GameObject;
            effect.transform.SetParent(transform);
            UITools.setActive(effect, true);
            UITools.SetTransformPosition(effect, Vector3.zero);
            UITools.SetTransformRotation(effect, Vector3.zero);
            UITools.SetTransformScale(effect, Vector3.one);
            UITools.setUILayer(effect.transform);
            _Bg = effect.transform;
        }

        public void SetPanelDepth(int index)
        {
            // Index 0 gives queue 3010 and index 2 gives 3012, so later tips of one batch get a
            // higher render queue.
            Shaderutility.ChangeQueue(_Bg.gameObject, 3010 + index);
        }
        public void SetData(int tipId)
        {
            UITools.setActive(this, true);
            StartCoroutine(WaitForSecond());
        }
        System.Collections.IEnumerator WaitForSecond()
        {
            yield return new WaitForSeconds(_duration);
            UITools.setActive(this, false);
        }
    }
}
