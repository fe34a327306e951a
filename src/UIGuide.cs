/*
 * Shows one of three guide layouts, chosen by the first show parameter, with text looked up
 * through StringManager from the key given as the second parameter. The text-and-button layout
 * blocks input with the mask and sizes its background to the text. The move layout hides the mask.
 * The finger layout closes once the mouse button is held past a configured time. An optional third
 * parameter makes the button open the finger guide instead of closing.
 */
using UnityEngine;

public class UIGuide : UIPanelBase
{
    UIGuideView _View;

    CommonEnum.GuideType _GuideType = CommonEnum.GuideType.None;

    UILabel lab_move;
    UILabel lab_iknowbtn;
    UILabel lab_finger;

    UIEventListener _mask;

    float longpress;
    void Awake()
    {
        // The long-press threshold in seconds comes from the config value "longpress_limit" and
        // defaults to 1.5.
        longpress = ConstValueDataManager.GetInstance().GetFloatValueEx("longpress_limit", 1.5f);
        _View = this.gameObject.AddComponent<UIGuideView>();

        _mask = UITools.GetChildComponent<UIEventListener>(this.gameObject, "mask");

        UITools.AddOnclick(_View.item_IKnowBtn_btn_UIEventListener, OnBtnClick);

        lab_move = _View.item_move_Label_UILabel;
        lab_iknowbtn = _View.item_IKnowBtn_desc_UILabel;
        lab_finger = _View.item_Finger_desc_UILabel;
    }

    public override void OnClose()
    {

    }

    bool _IsZhuanWanYinDao = false;
    public override void OnShow(params object[] paramsList)
    {
        isLongPress = false;
        timer = 0f;

        // With fewer than two parameters the panel closes without sending the start event.
        if (paramsList == null || paramsList.Length < 2)
        {
            CloseWithAni();
            return;
        }
        SendEventManager.GetInstance().OnGuideStart();
        _GuideType = (CommonEnum.GuideType)paramsList[0];

        string desc = StringManager.GetInstance().GetValue((string)paramsList[1]);

        if (paramsList.Length >= 3)
        {
            // When there is no third parameter, this flag keeps the value from an earlier show.
            _IsZhuanWanYinDao = (bool)paramsList[2];
        }

        UITools.setActive(_View.Anchor_item_move_Transform, _GuideType == CommonEnum.GuideType.Move);
        UITools.setActive(_View.Anchor_item_Finger_Transform, _GuideType == CommonEnum.GuideType.Text_Finger);
        UITools.setActive(_View.Anchor_item_IKnowBtn_Transform, _GuideType == CommonEnum.GuideType.Text_IKnowBtn);

        if (_GuideType == CommonEnum.GuideType.Text_IKnowBtn)
        {
            _mask.GetComponent<UnityEngine.BoxCollider>().enabled = true;
            string colortext = "[0D0A1A]{0}[-]";

            UITools.SetLabText(lab_iknowbtn, string.Format(colortext, desc));

            //计算面板大小
            var bg = UITools.GetChildComponent<UISprite>(this.gameObject, "Anchor/item_IKnowBtn/bg");

            int bgWidth = 0;
            if (lab_iknowbtn != null)
            {
                bgWidth = lab_iknowbtn.width;
            }

            // The width is the label width plus 100, with a floor of 494: a 300-wide label gives
            // 494, and a 450-wide label gives 550.
            bgWidth += 100;

            //默认494
            if (bgWidth < 494)
            {
                bgWidth = 494;
            }

            UITools.SetWidth(bg, bgWidth);
        }
        else if (_GuideType == CommonEnum.GuideType.Move)
        {
            _mask.GetComponent<UnityEngine.BoxCollider>().enabled = false;

            UITools.SetLabText(lab_move, desc);
        }
        else if (_GuideType == CommonEnum.GuideType.Text_Finger)
        {
            _mask.GetComponent<UnityEngine.BoxCollider>().enabled = false;

            UITools.SetLabText(lab_finger, desc);
        }

        UITools.setActive(_mask, _GuideType != CommonEnum.GuideType.Move);

        UITools.SetLabText(UITools.GetChildComponent<UILabel>(this.gameObject, "Anchor/item_IKnowBtn/btn/Label"), StringManager.GetInstance().GetValueEx("txt_wozhidaole", "我知道了"));
    }

    void OnBtnClick()
    {
        if (_IsZhuanWanYinDao)
        {
            // This branch neither closes the panel nor sends the end event. It only asks for the
            // finger guide.
            GameUIManager.GetInstance().TryShowUIGuide(CommonEnum.GuideType.Text_Finger, string.Format("{0}", StringManager.GetInstance().GetValueEx("txt_qingchanganjixu", "现在请长按进行漂移。")));
        }
        else
        {
            CloseWithAni();
            SendEventManager.GetInstance().OnGuideEnd();
        }
    }

    float timer = 0f;
    bool isLongPress = false;
    void Update()
    {
        if (_GuideType == CommonEnum.GuideType.Text_Finger)
        {
            if (Input.GetMouseButton(0))
            {
                // The hold time builds up across frames while the button is down and resets to 0
                // when the button is released.
                timer += Time.deltaTime;

                if (timer >= longpress)
                {
                    isLongPress = true;
                    // Closing deactivates the panel at once, so Update does not run again while the
                    // button is still held, and the end event fires once.
                    CloseWithAni();
                    SendEventManager.GetInstance().OnGuideEnd();
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (isLongPress)
                {
                    Debug.LogError("timer=" + timer + " >= " + longpress + "s 是长按");
                }
                else
                {
                    Debug.LogError("timer=" + timer + " < " + longpress + "s 不是长按");
                }

                isLongPress = false;

                timer = 0f;
            }
        }
    }
}
