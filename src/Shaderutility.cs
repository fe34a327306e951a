/*
 * Sets renderQueue on every material of every Renderer found on a GameObject and its active
 * children; a null object does nothing.
 */
using UnityEngine;

public class Shaderutility
{
    /// <summary>
    /// 修改对象到指定渲染组
    /// </summary>
    /// <param name="go"></param>
    /// <param name="queue"></param>
    public static void ChangeQueue(GameObject go, int queue)
    {
        if (go == null)
        {
            return;
        }

        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();

        if (renderers == null)
        {
            return;
        }

        for (int i = 0; i < renderers.Length; i++)
        {
            // Renderer.materials gives this renderer its own material instances, so materials
            // shared with other objects keep their queue.
            for (int j = 0; j < renderers[i].materials.Length; j++)
            {
                renderers[i].materials[j].renderQueue = queue;
            }
        }
    }
}
