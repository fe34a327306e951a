// Stand-in for the Unity engine (UnityEngine): rendering and sound only keep the state they are set to
// (Camera, Renderer, ParticleSystem, Material, Texture, RenderTexture, Light, AudioSource, AudioClip, Bounds).
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { SolidColor = 2 }
    public enum LightType { Spot }
    public enum RenderTextureFormat { ARGB32 = 0 }

    public class Camera : Behaviour
    {
        public static Camera main => World.s_Objects.ToArray()
            .Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .SelectMany(g => g.m_Components.OfType<Camera>()).FirstOrDefault(c => c.enabled && !c.m_Destroyed);
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; } = -1;
        public float fieldOfView { get; set; } = 60;
        public float orthographicSize { get; set; } = 5;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; }
        public float range { get; set; } = 10;
        public float spotAngle { get; set; } = 30;
        public float intensity { get; set; } = 1;
        public float bounceIntensity { get; set; } = 1;
        public int cullingMask { get; set; } = -1;
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source)
        {
            m_Name = source.m_Name;
            renderQueue = source.renderQueue;
            mainTexture = source.mainTexture;
        }
        public int renderQueue { get; set; } = 2000;
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        // As in Unity, reading material(s) gives this renderer its own copies.
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                    m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                m_Instanced = true;
                return m_Materials;
            }
            set { m_Materials = value; m_Instanced = true; }
        }
        public Material material
        {
            get => materials.FirstOrDefault();
            set => materials = new[] { value };
        }
    }

    public class MeshRenderer : Renderer { }

    public enum ParticleSystemScalingMode { Hierarchy }

    public class ParticleSystem : Component
    {
        ParticleSystemScalingMode m_ScalingMode;
        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public ParticleSystemScalingMode scalingMode
            {
                get => m_System.m_ScalingMode;
                set => m_System.m_ScalingMode = value;
            }
        }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The width, height and depth are dropped in this stub; Unity's RenderTexture keeps them
        /// as its width, height and depth.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }
        public RenderTextureFormat format { get; set; }
    }

    public class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No time passes for the clip in this stub, so isPlaying stays true until Stop or Pause,
        /// even without loop; in Unity it turns false when a clip that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        /// <summary>
        /// Does nothing in this stub, where Unity plays the clip once at volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }
}
