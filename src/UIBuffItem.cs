/*
 * One buff entry that shows the next purchasable level of its buff and buys it. SetData chooses
 * which level to show and caches its price and level data. OnBtnClick spends the cached price,
 * moves the buff to that level through BuffManager and writes the player archive; when coins are
 * short, it opens the shop instead.
 */
using UnityEngine;


public class UIBuffItem : MonoBehaviour
{
    /// <summary>
    /// Row height, read by UIBuff.OnItemInit to size the widget.
    /// </summary>
    public int height = 110;
    void Awake()
    {
        height = 110;
        _lab1 = UITools.GetChildComponent<UILabel>(gameObject, "lab1", false);
        _lab2 = UITools.GetChildComponent<UILabel>(gameObject, "lab2", false);
        _btn = UITools.GetChildComponent<UIEventListener>(gameObject, "btn", false);
        _moneyLab = UITools.GetChildComponent<UILabel>(gameObject, "btn/Label", false);
        _moneyIcon = UITools.GetChildComponent<UISprite>(gameObject, "btn/icon", false);
        UITools.AddOnclick(_btn, OnBtnClick);
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="info"></param>
    public void SetData(BuffInfo info)
    {
        _NextData = null;
        _Info = info;
        if (_Info == null)
        {
            return;
        }
        string name = "";
        string des = "";
        int money = 0;
        BuffData data = _Info.GetData();

        UITools.setActive(_btn, true);
        
        // No current level: the first level of this type is shown and offered.
        if (data == null)
        {
            BuffData firstData = BuffManager.GetInstance().GetOneDataByType(info.type);
            name = firstData.GetName();
            des = firstData.GetDes();
            money = firstData.GetMoney();
            _NextData = firstData;
        }
        else
        {
            BuffData nextData = BuffManager.GetInstance().GetDataById(data.next);
            // The current level has no next one, so the button is hidden, the current level's text
            // and price are shown, and _NextData stays null.
            if(nextData == null)
            {
                UITools.setActive(_btn, false);
                name = data.GetName();
                des = data.GetDes();
                money = data.GetMoney();
            }else{
                // Otherwise the next level is both shown and offered.
                _NextData = nextData;
                name = nextData.GetName();
                des = nextData.GetDes();
                money = nextData.GetMoney();
            }
        }
        costmoney = money;
        UITools.SetLabText(_lab1, name);
        UITools.SetLabText(_lab2, des);
        UITools.SetLabText(_moneyLab, ClientTools.GetCountStrByK(money));
        UITools.UpdataObjs(_moneyIcon);
    }

    private void OnBtnClick()
    {
        if (_Info == null && _NextData == null)
        {
            return;
        }
        // IsEnough decides between buying and opening the shop. On purchase the coin count is set
        // to the old count minus the cached price, then the buff moves to _NextData's id and the
        // archive is written.
        if (PlayerManager.GetInstance().IsEnough(costmoney, true))
        {
            PlayerManager.GetInstance().SetGoldCoinCount(PlayerManager.GetInstance().GetGoldCoinCount() - costmoney, false);
            BuffManager.GetInstance().onUpdateOneInfo(_Info.type, _NextData.id);
            PlayerManager.GetInstance().writeArchive();
            ClientTools.ShowTips(StringManager.GetInstance().GetValueEx("txt_buff_succ", "恭喜您，buff使用成功！"));
            SDKManager.GetInstance().LogByAdjust("ADJUST_EVENT_TOKEN");
        }
        else
        {
            GameUIManager.GetInstance().ShowPanel("UIShop");
        }
    }

    public int GetBuffType()
    {
        if (_Info == null)
        {
            return -1;
        }
        return _Info.type;
    }

    private UILabel _lab1;
    private UILabel _lab2;
    private UIEventListener _btn;
    private UILabel _moneyLab;
    private UISprite _moneyIcon;

    private BuffInfo _Info;
    private int costmoney = 0;
    private BuffData _NextData;
}
