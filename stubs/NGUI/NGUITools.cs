// Stand-in for NGUI (Tasharen's UI toolkit): NGUITools helpers and BetterList<T>, as the game calls them.
using UnityEngine;

public static class NGUITools
{
    // Inclusive at both ends.
    public static int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return Random.Range(min, max + 1);
    }

    // Activating an object whose children are all inactive activates them too (NGUI's compatibility mode).
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf) return;
        }
        for (int i = 0; i < t.childCount; i++) Activate(t.GetChild(i));
    }

    // A copy of prefab under parent, at its origin, unrotated, unscaled, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // Detaches the children at once and destroys them at the end of the frame.
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount != 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }
}

public class BetterList<T>
{
    T[] buffer;
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            T[] more = new T[buffer == null ? 32 : buffer.Length * 2];
            if (buffer != null) System.Array.Copy(buffer, more, size);
            buffer = more;
        }
        buffer[size++] = item;
    }

    public void Clear()
    {
        size = 0;
    }
}
