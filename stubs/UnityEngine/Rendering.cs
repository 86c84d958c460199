// Stand-in for the Unity engine: rendering, animation, sound and physics components that hold their values and draw or play nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine
{
    // Blank art: loaded for any path the code asks for.
    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }
    public enum RenderTextureFormat { ARGB32 = 0 }
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
        public void Release() { }
    }
    public sealed class Sprite : Object { }
    public sealed class AudioClip : Object
    {
        // A blank clip lasts a moment, so sounds that block or expire by length still end.
        public float length { get; set; } = 0.1f;
    }
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; }
    }

    public class Renderer : Component
    {
        Material m_Material;
        public bool enabled { get; set; } = true;
        public Material material { get { return m_Material ?? (m_Material = new Material { name = name }); } set { m_Material = value; } }
        public Material[] materials { get { return new[] { material }; } }
    }
    public class MeshRenderer : Renderer
    {
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }

    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        // The first active camera in the scene (the stand-in has no tags).
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
    }
    public sealed class Canvas : Behaviour
    {
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
    }

    public sealed class ParticleSystem : Component { }
    public class Collider : Component { }
    public struct Ray { }
    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float time { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public void Play() { }
        public void Pause() { }
        public void UnPause() { }
    }

    public sealed class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public float length { get; set; }
        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    // Plays nothing; Play fires the clip's events on the object's MonoBehaviours at their times.
    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        AnimationClip m_Clip;

        // The prefab text cannot list clips, so a clip the code asks for is a blank one of that name, as long as
        // the prefab's clipLength says (0 if not set).
        public float clipLength;
        public AnimationClip clip { get { return m_Clip ?? (m_Clip = GetClip(name)); } set { m_Clip = value; } }
        public AnimationClip GetClip(string name)
        {
            if (!m_Clips.TryGetValue(name, out AnimationClip c)) m_Clips[name] = c = new AnimationClip { name = name, length = clipLength };
            return c;
        }
        public void AddClip(AnimationClip clip, string newName) { m_Clips[newName] = clip; }

        public bool Play(string animation)
        {
            Stop();
            foreach (AnimationEvent evt in GetClip(animation).m_Events)
            {
                AnimationEvent e = evt;
                EngineLoop.s_Timers.Add(new EngineLoop.Timer { owner = this, due = Time.time + e.time, action = () => Fire(e) });
            }
            return true;
        }
        public void Stop() { EngineLoop.s_Timers.RemoveAll(t => t.owner == (object)this); }

        void Fire(AnimationEvent evt)
        {
            foreach (Component c in gameObject.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                MethodInfo m = EngineLoop.FindMethod(mb.GetType(), evt.functionName, 1) ?? EngineLoop.FindMethod(mb.GetType(), evt.functionName, 0);
                if (m == null) continue;
                object[] args = null;
                if (m.GetParameters().Length == 1)
                    args = new object[] { m.GetParameters()[0].ParameterType == typeof(string) ? (object)evt.stringParameter : evt };
                EngineLoop.Call(mb, m, args);
            }
        }
    }
}
