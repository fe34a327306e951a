// The scenes of the game as the host builds them: each holds the objects that the game's code finds by name,
// and the scene's start component last, so that it wakes in a complete scene.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

public static class Scenes
{
    const int UILayer = 5;

    public static readonly string[] Names = { "01_GameMenu", "02_GamePlay", "GMTools" };

    public static void Register()
    {
        Player.EachFrame = Pave;
        Player.RegisterScene("01_GameMenu", () =>
        {
            BuildCommon();
            AddStart<GameMenuCtr>();
        });
        Player.RegisterScene("02_GamePlay", () =>
        {
            GameObject sceneCamera = BuildCommon();
            // The race's background picture, which GamePlay swaps (GamePlay.GetSceneBgTex).
            AddChild(AddChild(AddChild(sceneCamera.transform, "UIScene").transform, "Anchor").transform, "tex").AddComponent<UITexture>();
            AddStart<GamePlayCtr>();
        });
        Player.RegisterScene("GMTools", () =>
        {
            BuildCommon();
            AddStart<UIGMToolsMenu>();
        });
    }

    // UI Root/Camera (panels), scene UI Root/Camera (scene pictures), Main Camera and GM; returns the scene UI camera.
    static GameObject BuildCommon()
    {
        AddStart<GM>();
        AddUIRoot("UI Root").AddComponent<UICamera>();
        GameObject sceneCamera = AddUIRoot("scene UI Root");
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<GooglePay>();
        return sceneCamera;
    }

    // A UI root with its camera; returns the camera's object.
    static GameObject AddUIRoot(string name)
    {
        GameObject root = new GameObject(name);
        root.layer = UILayer;
        GameObject camera = AddChild(root.transform, "Camera");
        camera.AddComponent<Camera>();
        return camera;
    }

    static GameObject AddChild(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.layer = parent.gameObject.layer;
        go.transform.SetParent(parent, false);
        return go;
    }

    // The missing art's colliders, given as the track streams in: a box for each road piece and for each car's body.
    static void Pave()
    {
        foreach (GameObject root in Player.Roots())
        {
            if (root.name.StartsWith("Car") && !root.transform.Cast<Transform>().Any(c => c.name == "body"))
            {
                BoxCollider body = AddBox(root.transform, "body");
                body.center = new Vector3(0, 1, 0);
                body.size = new Vector3(2, 1, 4);
            }
            foreach (Transform part in root.transform)
                foreach (Transform group in part)
                    if (group.name == "RoadGroup")
                        foreach (Transform piece in group)
                            if (char.IsDigit(piece.name[0]) && piece.childCount == 0) AddBox(piece, "road");
        }
    }

    static BoxCollider AddBox(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<BoxCollider>();
    }

    // The scene's start component, on its own root object.
    static void AddStart<T>() where T : Component
    {
        new GameObject(typeof(T).Name).AddComponent<T>();
    }
}
