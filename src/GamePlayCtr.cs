using UnityEngine;

public class GamePlayCtr : MonoBehaviour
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
        GamePlay.ClearInstance();
        DynamicCreateSceneManager.ClearInstance();
    }
    // Use this for initialization
    void Start()
    {
        GamePlay.GetInstance().onStart();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
