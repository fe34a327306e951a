using UnityEngine;

/// <summary>
/// Start component of the menu scene: registers the screens, then shows the loading screen the
/// first time and the main menu directly on later loads.
/// </summary>
public class GameMenuCtr : MonoBehaviour
{
    /// <summary>
    /// Clears the singletons so a reloaded scene builds fresh instances instead of reusing the last
    /// race's objects.
    /// </summary>
    private void Awake()
    {
        MusicManager.ClearInstance();
        RenderManager.ClearInstance();
        TimerManager.ClearInstance();
    }

    void Start()
    {
        // GameUIManager outlives the scene and InitDatas throws on a second registration, so the
        // registry is emptied first; the screens of the old scene are gone anyway.
        GameUIManager.GetInstance().Clear();
        GameUIManager.GetInstance().InitDatas();
        if (PlayerManager.GetInstance()._IsLoadingSucc)
        {
            GameUIManager.GetInstance().ShowPanel("UIMainMenu");
            return;
        }
        GameUIManager.GetInstance().ShowPanel("UILoading", new CommonDelegate.VoidDelegate(OnLoadingSucc));
    }

    private void OnLoadingSucc()
    {
        PlayerManager.GetInstance()._IsLoadingSucc = true;
        GameUIManager.GetInstance().ShowPanel("UIMainMenu");
    }
}
