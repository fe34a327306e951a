/*
 * Keeps one lazily created manager that maps panel names to prefab entries and caches the panel
 * components it creates under the UI camera. InitDatas must fill the registry before any panel is
 * requested, because GetPanel reads the prefab name and component type from it. ShowPanel and
 * ClosePanel both go through GetPanel, so naming a panel that is not cached creates it first. The
 * Try and Show helpers check game state before calling ShowPanel. OnClosedAllUI and Clear empty
 * the cache, so the next request for a panel builds a new instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUIManager
{
    //存储各个ui的unity组件（所有ui界面）
    Dictionary<string, PanelModule> panelPathDic = new Dictionary<string, PanelModule>();
    /// <summary>
    /// Holds the created panel components under the same keys as the registry. An entry whose Unity
    /// object has been destroyed compares equal to null, and GetPanel replaces it.
    /// </summary>
    Dictionary<string, UIPanelBase> _LoadedPanel = new Dictionary<string, UIPanelBase>();

    //UI Root指向 已经加载过的ui界面
    Transform _UIRootTransform;

    //获得UI Camera
    public Camera GetUICamera()
    {
        // Going through the property looks the camera node up on first use and again after it has
        // been destroyed.
        if (uiRootTransform != null)
        {
            // GetComponent returns null when the node at UI Root/Camera carries no Camera, so
            // callers can get null from either branch.
            return uiRootTransform.gameObject.GetComponent<Camera>();
        }
        return null;
    }

    public void TryShowUICarDriftTip(float angle)
    {
        // The tip shows only in the ChuangGuan pattern, only while battle data exists, and only on
        // maps up to the configured id.
        if (BattleManager.GetInstance().GamePatternType == CommonEnum.GamePatternType.ChuangGuan)
        {
            if (BattleManager.GetInstance().BattleData == null)
            {
                return;
            }
            // The threshold is read under the key piaoyi_tip_mapid, with 10005 passed as the
            // second argument.
            int mapId = ConstValueDataManager.GetInstance().GetIntValueEx("piaoyi_tip_mapid", 10005);
            // With a threshold of 10005, map 10003 shows the tip and map 10006 does not, because
            // the comparison is less than or equal.
            if (BattleManager.GetInstance().BattleData._mapId <= mapId)
            {
                GetInstance().ShowPanel("UICarDriftTip", angle);
            }
        }
    }

    //游戏场景Root节点
    Transform _sceneRootTransform;
    public Transform uiRootTransform
    {
        get
        {
            // GameObject.Find only sees active objects, so UI Root/Camera must exist and be active
            // on first access, or reading .transform throws. The Unity null check also triggers a
            // new lookup after the root is destroyed.
            if (_UIRootTransform == null)
                _UIRootTransform = GameObject.Find("UI Root/Camera").transform;
            return _UIRootTransform;
        }
    }

    public Transform sceneRootTransform
    {
        get
        {
            // The same lookup rule applies to the scene root, searched at scene UI Root/Camera.
            if (_sceneRootTransform == null)
                _sceneRootTransform = GameObject.Find("scene UI Root/Camera").transform;
            return _sceneRootTransform;
        }
    }

    /// <summary>
    /// Created on the first GetInstance call and shared by every caller afterwards.
    /// </summary>
    static GameUIManager m_Manager = null;

    /// <summary>
    /// Empties the registry as well as the cache, so InitDatas must run again before any GetPanel.
    /// Unlike OnClosedAllUI, this calls no OnDestory on cached panels.
    /// </summary>
    public void Clear()
    {
        panelPathDic.Clear();
        _LoadedPanel.Clear();
    }

    public void InitDatas()
    {
        // The name given to each PanelModule is also its key, and CloseWithAni depends on that
        // because it closes a panel by its object's name.
        panelPathDic.Add("UIZhuanPanResult", new PanelModule("UIZhuanPanResult", 2000, typeof(UIZhuanPanResult)));
        panelPathDic.Add("UIGameWinEffect", new PanelModule("UIGameWinEffect", 2000, typeof(UIGameWinEffect)));
        panelPathDic.Add("UIQianDao", new PanelModule("UIQianDao", 2000, typeof(UIQianDao)));
        panelPathDic.Add("UIZhuanPan", new PanelModule("UIZhuanPan", 2000, typeof(UIZhuanPan)));
        panelPathDic.Add("UICarDriftTip", new PanelModule("UICarDriftTip", 2000, typeof(UICarDriftTip)));
        panelPathDic.Add("UIGamePause", new PanelModule("UIGamePause", 2000, typeof(UIGamePause)));
        panelPathDic.Add("UIGMTools", new PanelModule("UIGMTools", 2000, typeof(UIGMTools)));
        panelPathDic.Add("UIGMToolsInput", new PanelModule("UIGMToolsInput", 2000, typeof(UIGMToolsInput)));
        // Depths are only stored in the entry. UITips gets 90000, UIMaskPanel and UIMainMenu get
        // 1000, and every other panel gets 2000.
        panelPathDic.Add("UITips", new PanelModule("UITips", 90000, typeof(UITips)));
        panelPathDic.Add("UIGameLose", new PanelModule("UIGameLose", 2000, typeof(UIGameLose)));
        panelPathDic.Add("UIGameWin", new PanelModule("UIGameWin", 2000, typeof(UIGameWin)));
        panelPathDic.Add("UIGameWinMoney", new PanelModule("UIGameWinMoney", 2000, typeof(UIGameWinMoney)));
        panelPathDic.Add("UIGameMatchResult", new PanelModule("UIGameMatchResult", 2000, typeof(UIGameMatchResult)));
        panelPathDic.Add("UIGameCDTime", new PanelModule("UIGameCDTime", 2000, typeof(UIGameCDTime)));
        panelPathDic.Add("UIGameCDTimeByFuHuo", new PanelModule("UIGameCDTimeByFuHuo", 2000, typeof(UIGameCDTimeByFuHuo)));
        panelPathDic.Add("UIWaitTime", new PanelModule("UIWaitTime", 2000, typeof(UIWaitTime)));
        panelPathDic.Add("UIBattle", new PanelModule("UIBattle", 2000, typeof(UIBattle)));
        
        panelPathDic.Add("UIMaskPanel", new PanelModule("UIMaskPanel", 1000, typeof(UIMaskPanel)));
        panelPathDic.Add("UIGM", new PanelModule("UIGM", 2000, typeof(UIGM)));
        panelPathDic.Add("UIMap", new PanelModule("UIMap", 2000, typeof(UIMap)));
        panelPathDic.Add("UIMatching", new PanelModule("UIMatching", 2000, typeof(UIMatching)));
        panelPathDic.Add("UIMatchingPlayer", new PanelModule("UIMatchingPlayer", 2000, typeof(UIMatchingPlayer)));
        panelPathDic.Add("UIMapInfo", new PanelModule("UIMapInfo", 2000, typeof(UIMapInfo)));
        panelPathDic.Add("UIMainMenu", new PanelModule("UIMainMenu", 1000, typeof(UIMainMenu)));
        panelPathDic.Add("UIRemoveGuangGao", new PanelModule("UIRemoveGuangGao", 2000, typeof(UIRemoveGuangGao)));
        panelPathDic.Add("UIRewardShow", new PanelModule("UIRewardShow", 2000, typeof(UIRewardShow)));
        panelPathDic.Add("UIReward", new PanelModule("UIReward", 2000, typeof(UIReward)));
        panelPathDic.Add("UIShouQuan", new PanelModule("UIShouQuan", 2000, typeof(UIShouQuan)));
        panelPathDic.Add("UISet", new PanelModule("UISet", 2000, typeof(UISet)));
        panelPathDic.Add("UIShowGetCar", new PanelModule("UIShowGetCar", 2000, typeof(UIShowGetCar)));
        panelPathDic.Add("UILoading", new PanelModule("UILoading", 2000, typeof(UILoading)));
        panelPathDic.Add("UISetSelect", new PanelModule("UISetSelect", 2000, typeof(UISetSelect)));
        panelPathDic.Add("UITemplate", new PanelModule("UITemplate", 2000, typeof(UITemplate)));
        panelPathDic.Add("UIGuide", new PanelModule("UIGuide", 2000, typeof(UIGuide)));
        panelPathDic.Add("UIPlayerName", new PanelModule("UIPlayerName", 2000, typeof(UIPlayerName)));
        panelPathDic.Add("UISceneLoadingTips", new PanelModule("UISceneLoadingTips", 2000, typeof(UISceneLoadingTips)));
        panelPathDic.Add("UIBuff", new PanelModule("UIBuff", 2000, typeof(UIBuff)));
        panelPathDic.Add("UIEnergyTip", new PanelModule("UIEnergyTip", 2000, typeof(UIEnergyTip)));
        panelPathDic.Add("UIShop", new PanelModule("UIShop", 2000, typeof(UIShop)));
        panelPathDic.Add("UIHuiYuan", new PanelModule("UIHuiYuan", 2000, typeof(UIHuiYuan)));
        panelPathDic.Add("UIHuiYuanDetail", new PanelModule("UIHuiYuanDetail", 2000, typeof(UIHuiYuanDetail)));
        panelPathDic.Add("UIStarRating", new PanelModule("UIStarRating", 2000, typeof(UIStarRating)));
    }

    public UIPanelBase GetPanel(string panelType)
    {
        UIPanelBase panel = null;
        // TryGetValue leaves panel null when the key is missing. The Unity null check below is
        // also true when the cached component was destroyed.
        _LoadedPanel.TryGetValue(panelType, out panel);
        if (panel == null)
        {
            // A stale destroyed entry must be removed first, because Dictionary.Add further down
            // throws if the key is still present.
            if (_LoadedPanel.ContainsKey(panelType))
                _LoadedPanel.Remove(panelType);
            PanelModule module = null;
            panelPathDic.TryGetValue(panelType, out module);

            // The prefab is loaded from the Resources folder at view/ plus the panel name. For
            // example, UIGameLose loads view/UIGameLose.
            GameObject instance = GameObject.Instantiate(Resources.Load<GameObject>("view/" + module._PanelName));
            // Giving the clone the panel name instead of Unity's default clone name keeps
            // gameObject.name equal to the cache key.
            instance.gameObject.name = module._PanelName;
            Transform parent = uiRootTransform;
            // SetParent keeps the world position here, so the position and scale are set
            // explicitly on the next lines.
            instance.transform.SetParent(parent, true);
            UITools.SetTransformPosition(instance, Vector3.zero);
            // In GM tools mode, panels are scaled four times in each axis. Otherwise they keep
            // unit scale.
            if (UIGMToolsManager.GetInstance()._IsGMTools)
            {
                UITools.SetTransformScale(instance, new Vector3(4, 4, 4));
            }
            else
            {
                UITools.SetTransformScale(instance, Vector3.one);
            }
            // The registered component type is added to the new object, and the result is cached,
            // so a second GetPanel for the same name returns this same component.
            UIPanelBase newPanel = instance.AddComponent(module._Component) as UIPanelBase;
            _LoadedPanel.Add(panelType, newPanel);
            return newPanel;
        }
        return panel;
    }

    //关闭所有UI
    public void OnClosedAllUI()
    {
        if (_LoadedPanel != null && _LoadedPanel.Count > 0)
        {
            // OnDestory removes each panel's child objects. Clearing the cache afterwards makes
            // the next GetPanel build a new instance from the prefab.
            foreach (UIPanelBase item in _LoadedPanel.Values)
            {
                item.OnDestory();
            }
        }
        _LoadedPanel.Clear();
    }

    public void ShowUITemplate()
    {
        // GetPanel creates the template panel if it is not cached yet.
        UIPanelBase panel = GetPanel("UITemplate");
        if (panel != null)
        {
            UITemplate template = panel.GetComponent<UITemplate>();
            if (template!=null)
            {
                // OnShow runs only when the panel goes from hidden to visible, so repeated calls
                // while it is showing do not run it again.
                if (!panel.isActiveAndEnabled)
                {
                    UITools.setActive(panel,true);
                    panel.OnShow();
                }
                // A tip is added on every call, whether or not the panel was already visible.
                template.AddTip(1);
            }
        }
    }

    public void ShowUIEnergyTip(int orderId, int value, CommonDelegate.VoidDelegate func = null)
    {
        // Only the tip for the local player's own order id is shown. Tips for other players are
        // ignored.
        if (orderId == BattleManager.GetInstance().GetMyorderId())
        {
            // OnShow receives the value first and the callback second, and the callback may be
            // null.
            GetInstance().ShowPanel("UIEnergyTip", value, func);
        }
    }

    /// <summary>
    /// 控制引导界面的显示
    /// </summary>
    /// <param name="type">显示类型</param>
    /// <param name="text">显示文字</param>
    /// <param name="iszhuanwan">控制注册按钮是否有转玩抽奖</param>
    public void TryShowUIGuide(CommonEnum.GuideType type,string text,bool iszhuanwan = false)
    {
        if (BattleManager.GetInstance().IsYinDaoMap())
        {
            // The guide panel's OnShow receives type, text and iszhuanwan in that order.
            ShowPanel("UIGuide",type,text,iszhuanwan);
        }
    }

    /// <summary>
    /// 显示具体的ui界面
    /// </summary>
    public void ShowPanel(string ui, params object[] paramsList)
    {
        // GetPanel creates the panel if needed, so this always ends with an active panel and an
        // OnShow call, as long as a panel is returned.
        UIPanelBase panel = GetPanel(ui);
        if (panel != null)
        {
            UITools.setActive(panel, true);
            panel.OnShow(paramsList);
        }
    }

    /// <summary>
    /// 关闭具体的ui界面
    /// </summary>
    public void ClosePanel(string ui)
    {
        // Closing a panel that was never shown still goes through GetPanel, which first creates
        // it, then hides it and calls OnClose.
        UIPanelBase panel = GetPanel(ui);
        if (panel != null)
        {
            UITools.setActive(panel, false);
            panel.OnClose();
        }
    }

    public static GameUIManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new GameUIManager();
        }
        return m_Manager;
    }

}
