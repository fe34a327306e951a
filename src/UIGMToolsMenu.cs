using UnityEngine;

public class UIGMToolsMenu : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The manager's Init has to run before the panel is shown so the panel finds the saved
        // templates loaded.
        UIGMToolsManager.GetInstance().Init();

        GameUIManager.GetInstance().InitDatas();
        GameUIManager.GetInstance().ShowPanel("UIGMTools");
    }


    // Update is called once per frame
    void Update()
    {

    }
}
