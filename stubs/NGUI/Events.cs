// Stand-in for NGUI (Tasharen's UI toolkit): input and callbacks (EventDelegate, UICamera, UIEventListener,
// UIButton, UIButtonScale, UIInput, UIProgressBar, UISlider). UICamera delivers the host's taps as NGUI does: by message
// (OnClick, OnDoubleClick, OnPress, OnHover) to every component of the touched object.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }

    // Adds the callback unless the list already holds it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
        {
            if (del != null && del.mCallback == callback) return del;
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

}

public class UICamera : MonoBehaviour
{
    static readonly List<GameObject> s_Pressed = new List<GameObject>();

    public static bool IsPressed(GameObject go)
    {
        foreach (GameObject pressed in s_Pressed)
        {
            if (pressed != null && pressed == go) return true;
        }
        return false;
    }

    // Sends funcName (with obj, if given) to every component of an active object.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj);
    }

    static GameObject s_Clicked;
    static float s_ClickTime;

    // Host input: a tap on the object; a second one on it within 0.35 s is also a double-click, as in NGUI.
    public static void Click(GameObject go)
    {
        Notify(go, "OnClick", null);
        if (go == s_Clicked && Time.realtimeSinceStartup < s_ClickTime + 0.35f) Notify(go, "OnDoubleClick", null);
        s_Clicked = go;
        s_ClickTime = Time.realtimeSinceStartup;
    }

    // Host input: a finger goes down on (true) or up from (false) the object; while it is down, so is mouse button 0.
    public static void Press(GameObject go, bool isPressed)
    {
        Input.Hold(0, isPressed);
        s_Pressed.RemoveAll(p => p == null || p == go);
        if (isPressed) s_Pressed.Add(go);
        Notify(go, "OnPress", isPressed);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    // The host sends OnClick, OnDoubleClick, OnPress and OnHover.
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Runs onClick when enabled and its collider (if it has one) accepts taps.
    void OnClick()
    {
        if (!enabled) return;
        Collider col = GetComponent<Collider>();
        if (col == null || col.enabled) EventDelegate.Execute(onClick);
    }
}

// Type only: in NGUI it scales the button while pressed; nothing is drawn here.
public class UIButtonScale : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
    string mValue = "";

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public string defaultText = "";

    // A new value runs onChange, as typing does.
    public string value
    {
        get { return mValue; }
        set
        {
            string text = value ?? "";
            if (mValue == text) return;
            mValue = text;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    // 0..1; a new value runs onChange.
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar
{
}
