using UnityEngine;

namespace NTFrame
{
    /// <summary>
    /// MonoBehaviour singleton: every instance lives on one shared scene object named "SingletonMono"
    /// (RenderManager parents its preview rigs to it). That object is not kept across scene loads, so a
    /// new scene builds fresh instances on first use.
    /// </summary>
    public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        private const string HOST_NAME = "SingletonMono";

        private static T _Instance = null;

        public static T GetInstance()
        {
            // A destroyed instance (scene load, ClearInstance) compares equal to null.
            if (_Instance == null)
            {
                GameObject host = GameObject.Find(HOST_NAME);
                if (host == null)
                {
                    host = new GameObject(HOST_NAME);
                }
                _Instance = host.AddComponent<T>();
            }
            return _Instance;
        }

        public static void ClearInstance()
        {
            if (_Instance != null)
            {
                Destroy(_Instance);
            }
            _Instance = null;
        }
    }
}
