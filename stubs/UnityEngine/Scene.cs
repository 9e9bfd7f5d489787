// Stand-in for the Unity engine (part: scenes: SceneManager, Scene, AsyncOperation). The scenes are the builders the host registers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        internal string m_scene;
        public bool isDone => m_done;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal void Finish() { m_done = true; progress = 1f; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> s_scenes = new List<(string, Action)>();
        static readonly List<AsyncOperation> s_async = new List<AsyncOperation>();
        static string s_active, s_pending;
        static int s_nextId;
        internal static int CurrentId;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static void Register(string name, Action build)
        {
            s_scenes.RemoveAll(s => s.name == name);
            s_scenes.Add((name, build));
        }
        internal static void Reset()
        {
            s_async.Clear(); s_active = s_pending = null;
            CurrentId = ++s_nextId;
            activeSceneChanged = null;
        }
        public static Scene GetActiveScene() => s_active == null ? default : new Scene { name = s_active };

        static string Known(string name)
        {
            if (s_scenes.Any(s => s.name == name)) return name;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return null;
        }
        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName) == null) return;
            // inside a frame (or a host action) the load happens at its end; otherwise now
            s_pending = sceneName;
            // Unity's LoadScene does not finish inside the call; the scene loads in the next
            // frame. This stub loads it at once when no frame or host action is running.
            if (!Engine.InFrame && Engine.Suspended == 0) Engine.EndOfFrame();
        }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (Known(sceneName) == null) return null;
            var op = new AsyncOperation { m_scene = sceneName };
            s_async.Add(op);
            return op;
        }

        // each frame an async load gets further; it stops at 0.9 until allowSceneActivation, then loads at the end of the frame
        internal static void TickAsync()
        {
            foreach (var op in s_async.ToList())
            {
                // Unity takes progress from the real load. This stub adds a fixed 0.3 per tick, so
                // progress goes 0.3, 0.6, then 0.9, and the scene is activated on the fourth tick
                // at the earliest.
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
                if (op.allowSceneActivation && s_pending == null) { s_async.Remove(op); s_pending = op.m_scene; s_pendingOp = op; break; }
            }
        }
        static AsyncOperation s_pendingOp;

        internal static bool LoadPending()
        {
            if (s_pending == null) return false;
            string name = s_pending; var op = s_pendingOp;
            s_pending = null; s_pendingOp = null;
            Load(name);
            op?.Finish();
            return true;
        }

        static void Load(string name)
        {
            var old = GetActiveScene();
            foreach (var r in Engine.Roots.Where(r => r.m_sceneId != Engine.DdolScene).ToList()) Engine.DestroyNow(r);
            CurrentId = ++s_nextId;
            s_active = name;
            Time.LevelLoaded();
            Engine.Suspended++;
            try { s_scenes.First(s => s.name == name).build(); }
            finally { Engine.Suspended--; }
            foreach (var r in Engine.Roots.Where(r => r.m_sceneId == CurrentId).ToList()) Engine.Activate(r);
            var now = GetActiveScene();
            Engine.Run(() => activeSceneChanged?.Invoke(old, now));
        }
    }
}
