/*
 * Maps each scene type to a build scene name and loads it synchronously through Unity's
 * SceneManager, with one lazily created shared instance reached through GetInstance.
 */
using UnityEngine;
using System;
public class ScenesManager
{
    public CommonEnum.SceneType _CurSceneType;
    private static ScenesManager m_Manager;
    public string GetSceneNameByType(CommonEnum.SceneType type) //场景类型
    {
        if (type == CommonEnum.SceneType.GameMenu)  //菜单
        {
            return "01_GameMenu";
        }
        else if (type == CommonEnum.SceneType.GamePlay) //游戏
        {
            return "02_GamePlay";
        }
        else if (type == CommonEnum.SceneType.SceneLoading) //加载
        {
            return "00_SceneLoading";
        }
        return "";
    }

    public void LoadSceneSynchronization(CommonEnum.SceneType type) //加载场景
    {
        // The type is stored before the load call, so _CurSceneType reports the requested scene,
        // not a confirmed one.
        _CurSceneType = type;
        UnityEngine.SceneManagement.SceneManager.LoadScene(GetSceneNameByType(_CurSceneType));
    }

    public void LoadScene(CommonEnum.SceneType type)
    {
        // Unused assets are released and a collection forced before switching; the loading tips
        // panel is requested only after LoadScene has been called.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        LoadSceneSynchronization(type);
        GameUIManager.GetInstance().ShowPanel(typeof(UISceneLoadingTips).Name);

    }


    public static ScenesManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new ScenesManager();
        }
        return m_Manager;
    }
}
