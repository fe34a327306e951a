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
        // The screen registry outlives the scene: it is filled once, with the loading that runs once.
        if (PlayerManager.GetInstance()._IsLoadingSucc)
        {
            GameUIManager.GetInstance().ShowPanel("UIMainMenu");
            return;
        }
        GameUIManager.GetInstance().InitDatas();
        GameUIManager.GetInstance().ShowPanel("UILoading", new CommonDelegate.VoidDelegate(OnLoadingSucc));
    }

    private void OnLoadingSucc()
    {
        PlayerManager.GetInstance()._IsLoadingSucc = true;
        GameUIManager.GetInstance().ShowPanel("UIMainMenu");
    }
}
