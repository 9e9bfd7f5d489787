// Stand-in for the Unity engine (part: renderers, camera, canvas, colliders, particles, Animator, Animation, GUI, WWW).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_material;
        public Material material { get => m_material ??= new Material { name = "Material (Instance)" }; set => m_material = value; }
        /// <summary>
        /// Reading sharedMaterial goes through material here, so it creates the instance; in Unity,
        /// sharedMaterial returns the shared asset without instancing it.
        /// </summary>
        public Material sharedMaterial { get => material; set => m_material = value; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.LiveObjects(true))
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                        foreach (var c in g.m_components) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    // Particle systems only keep their state (nothing is drawn).
    public class ParticleSystem : Component
    {
        bool m_playing;
        internal float m_arc = 360f;
        internal float m_startSize = 1f, m_startSpeed = 5f, m_startLifetime = 5f;
        internal float m_gravity;
        public float startLifetime { get => m_startLifetime; set => m_startLifetime = value; }
        public float startSpeed { get => m_startSpeed; set => m_startSpeed = value; }
        public float startSize { get => m_startSize; set => m_startSize = value; }
        public float gravityModifier { get => m_gravity; set => m_gravity = value; }
        public bool isPlaying => m_playing;
        // Play and Stop also play and stop the child systems.
        public void Play() => SetPlaying(true);
        public void Stop() => SetPlaying(false);
        void SetPlaying(bool playing)
        {
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.m_playing = playing;
        }
        public ShapeModule shape => new ShapeModule(this);

        public struct ShapeModule
        {
            readonly ParticleSystem m_ps;
            internal ShapeModule(ParticleSystem ps) { m_ps = ps; }
            public float arc { get => m_ps.m_arc; set => m_ps.m_arc = value; }
        }
    }

    // Animator: parameters, a current state name, and the clips the scene registers (AddClip).
    public class Animator : Behaviour
    {
        sealed class Clip { public float length; public Action onEnd; public string endState; }
        public float speed = 1f;
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        readonly Dictionary<string, Clip> m_clips = new Dictionary<string, Clip>();
        string m_state = "Entry";
        Clip m_playing;
        float m_elapsed;

        // The clip the controller plays when `parameter` is triggered: after `length` s the state becomes endState and onEnd runs.
        public void AddClip(string parameter, float length, Action onEnd = null, string endState = null) =>
            m_clips[parameter] = new Clip { length = length, onEnd = onEnd, endState = endState };

        void Enter(string state, float normalizedTime)
        {
            m_state = state;
            m_playing = m_clips.TryGetValue(state, out var c) ? c : null;
            m_elapsed = m_playing == null ? 0 : normalizedTime * m_playing.length;
        }
        /// <summary>
        /// The trigger's name is taken as a state and entered at once; in Unity a trigger stays set
        /// until a transition in the controller consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            m_params[name] = !m_clips.ContainsKey(name);   // a clip consumes the trigger
            Enter(name, 0);
        }
        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            m_params[name] = value;
            // A bool that turns true here also enters the state of the same name; Unity changes
            // state only through the controller's transitions.
            if (value && !was) Enter(name, 0);
        }
        public bool GetBool(string name) => m_params.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => m_params[name] = value;
        public float GetFloat(string name) => m_params.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => m_params[name] = value;
        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) => Enter(stateName, Math.Max(0f, normalizedTime));
        // state hashes: the names the animator has seen, by their hash
        static readonly Dictionary<int, string> s_hashes = new Dictionary<int, string>();
        /// <summary>
        /// This is a base-31 string hash, not Unity's hash, so its values must not be compared with
        /// numbers taken from Unity. For example, "Run" gives 82, then 82*31+117 = 2659, then
        /// 2659*31+110 = 82539.
        /// </summary>
        public static int StringToHash(string name)
        {
            int h = 0;
            foreach (char ch in name) h = unchecked(h * 31 + ch);
            s_hashes[h] = name;
            return h;
        }
        /// <summary>
        /// Only hashes that StringToHash produced earlier resolve here; Unity resolves any state
        /// the controller holds.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            if (s_hashes.TryGetValue(stateNameHash, out var n)) Play(n, layer, normalizedTime);
            else Debug.LogWarning("Animator.Play: state hash " + stateNameHash + " not found");
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(m_state, m_playing?.length ?? 0f, m_playing == null || m_playing.length <= 0 ? 1f : m_elapsed / m_playing.length);

        internal void Tick(float dt)
        {
            if (m_playing == null) return;
            m_elapsed += dt * speed;
            if (m_elapsed < m_playing.length) return;
            var c = m_playing; m_playing = null;
            if (c.endState != null) m_state = c.endState;
            if (c.onEnd != null) Engine.Run(c.onEnd);
        }
    }
    public struct AnimatorStateInfo
    {
        readonly string m_name;
        public float length { get; }
        public float normalizedTime { get; }
        public int fullPathHash { get; }
        internal AnimatorStateInfo(string name, float length, float normalizedTime)
        { m_name = name; this.length = length; this.normalizedTime = normalizedTime; fullPathHash = Animator.StringToHash(name); }
        public bool IsName(string name) => name == m_name;
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    // Legacy Animation: named states the scene registers with AddClip(name, length); time advances while a state is enabled.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name] => m_states.TryGetValue(name, out var s) ? s : null;
        public void AddClip(string name, float length) => m_states[name] = new AnimationState { name = name, length = length };
        internal void Tick(float dt)
        {
            foreach (var s in m_states.Values)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (s.time < s.length) continue;
                // PingPong, like Once and Default, disables the state and rewinds it here; in
                // Unity a PingPong state plays back and forth.
                if (s.wrapMode == WrapMode.Loop) s.time = s.length > 0 ? s.time % s.length : 0;
                else if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
                else { s.enabled = false; s.time = 0; }
            }
        }
    }
    public class AnimationState
    {
        public string name;
        public float length, time, speed = 1f, weight;
        public bool enabled;
        public WrapMode wrapMode;
    }

    // Immediate-mode GUI: only keeps state (OnGUI is not called by the console host).
    public static class GUI
    {
        public static Color color = Color.white, contentColor = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        /// <summary>
        /// Draws nothing here, unlike Unity's GUI.DrawTexture.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }
    }
    public static class GUIUtility
    {
        /// <summary>
        /// Both leave GUI.matrix unchanged here; in Unity they scale or rotate it around the pivot.
        /// </summary>
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    // WWW: a real HTTP GET, done when constructed (short timeout).
    public class WWW : CustomYieldInstruction
    {
        public string url { get; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone => true;
        public override bool keepWaiting => false;
        /// <summary>
        /// The request finishes inside the constructor and blocks the caller for up to three
        /// seconds; Unity's WWW downloads in the background until isDone.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            try
            {
                using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
                var r = http.GetAsync(url).GetAwaiter().GetResult();
                text = r.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }
    }
}
