/*
 * Serializable pairing of a UI widget with a data index, initially -1.
 */
using UnityEngine;
[System.Serializable]
public class LoopItemObject {
    public UIWidget widget;
    public int dataIndex = -1;
}
