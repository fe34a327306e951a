/*
 * Logs an error whenever T is pressed and draws a fixed 50-by-50 IMGUI button at (30, 50).
 */
using UnityEngine;

public class GM : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            Debug.LogError("Update,LeftShift");
        }
    }
    void OnGUI()
    {
        GUI.Button(new Rect(30, 50, 50, 50), "这个是一个按钮");

    }
}
