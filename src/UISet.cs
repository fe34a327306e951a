/*
 * Settings panel. Awake wires the buttons, and OnShow subscribes to game events and draws the
 * panel through SetData. Each switch click stores the inverted flag and then redraws the panel.
 * The language and country buttons open UISetSelect with true or false. When a change is confirmed
 * there, the SetYuYanSucc event makes this panel relabel itself.
 */
using UnityEngine;

/// <summary>
/// Settings: music and sound switches kept in PlayerPrefs, and the language and country buttons
/// that open the picker.
/// </summary>
public class UISet : UIPanelBase
{
    private UISetView _View;

    private void Awake()
    {
        _View = gameObject.AddComponent<UISetView>();

        UITools.AddOnclick(_View.bg_btn_closed_UIEventListener, CloseWithAni);
        UITools.AddOnclick(_View.yinyue_btn_yinyue_UIEventListener, OnMusicBtnClick);
        UITools.AddOnclick(_View.yinxiao_btn_yinxiao_UIEventListener, OnSoundBtnClick);
        UITools.AddOnclick(_View.Anchor_btn_yuyan_UIButton, OnYuYanBtnClick);
        UITools.AddOnclick(_View.Anchor_btn_guojia_UIButton, OnGuoJiaBtnClick);
    }

    public override void OnShow(params object[] paramsList)
    {
        // Paired with the removal in OnClose.
        SendEventManager.GetInstance()._GameChangeHandler += OnGameChangeHandler;
        // SetData reads every value fresh from PlayerPrefsManager and PlayerManager, so showing
        // the panel, flipping a switch and a language change all redraw with this one call.
        SetData();
    }

    public override void OnClose()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }

    private void SetData()
    {
        UITools.SetLabText(_View.bg_title_UILabel, StringManager.GetInstance().GetValueEx("txt_shezhi", "设置"));
        UITools.SetLabText(_View.yinyue_name_UILabel, StringManager.GetInstance().GetValueEx("txt_yinyue", "音乐"));
        UITools.SetLabText(_View.yinxiao_name_UILabel, StringManager.GetInstance().GetValueEx("txt_yinxiao", "音效"));

        bool isMusic = PlayerPrefsManager.GetInstance().IsCanPlayBgMusic();
        // The open and closed textures of each switch are set as opposites, so only one of them
        // shows at a time.
        UITools.setActive(_View.btn_yinyue_open_UITexture, isMusic);
        UITools.setActive(_View.btn_yinyue_closed_UITexture, !isMusic);
        bool isSound = PlayerPrefsManager.GetInstance().OnGetGameYiXiaoState();
        UITools.setActive(_View.btn_yinxiao_open_UITexture, isSound);
        UITools.setActive(_View.btn_yinxiao_closed_UITexture, !isSound);

        UITools.SetLabText(_View.btn_yuyan_lab_UILabel, PlayerManager.GetInstance().GetLanguageNameById(PlayerManager.GetInstance().GetPlayerLanguageId()));
        UITools.SetLabText(_View.btn_guojia_lab_UILabel, PlayerManager.GetInstance().GetPlayerCountryName());
    }

    private void OnMusicBtnClick()
    {
        // The new state is the inverse of the stored one. It is saved before the music is resumed
        // or paused, so the SetData call that follows reads the new value.
        bool isOpen = !PlayerPrefsManager.GetInstance().IsCanPlayBgMusic();
        PlayerPrefsManager.GetInstance().OnSaveGameMusicState(isOpen);
        if (isOpen)
        {
            MusicManager.GetInstance().ResumeBacksound();
        }
        else
        {
            MusicManager.GetInstance().PauseBacksound();
        }
        SetData();
    }

    private void OnSoundBtnClick()
    {
        // The sound switch only flips its stored flag; nothing is paused or resumed here.
        PlayerPrefsManager.GetInstance().OnSaveGameYiXiaoState(!PlayerPrefsManager.GetInstance().OnGetGameYiXiaoState());
        SetData();
    }

    private void OnYuYanBtnClick()
    {
        // The true parameter makes UISetSelect list languages; the country button passes false.
        GameUIManager.GetInstance().ShowPanel("UISetSelect", true);
    }

    private void OnGuoJiaBtnClick()
    {
        GameUIManager.GetInstance().ShowPanel("UISetSelect", false);
    }

    private void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        // Unity's overloaded == also catches a destroyed panel; hidden panels ignore events.
        if (this == null || gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        // Only the language-change event is handled. It rewrites the titles and the language and
        // country names in the newly chosen language.
        if (e != null && e.m_type == GameEventArgs.GameEventType.SetYuYanSucc)
        {
            SetData();
        }
    }
}
