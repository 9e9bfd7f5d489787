// Stand-in for the Unity engine (part: the host API the console player and the tests drive).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static Action<string> Output = Console.WriteLine;
        static DateTime s_start = DateTime.Now;

        public static void Log(string line) => Output?.Invoke(line);
        public static void RegisterScene(string name, Action build) => SceneManager.Register(name, build);

        // Tears every object down (OnDisable/OnDestroy, as when the app closes, so static events lose their
        // subscribers), keeps the registered scenes; resets time, clock, prefs and asset caches.
        public static void Reset()
        {
            foreach (var r in Engine.Roots.ToList()) Engine.Run(() => Engine.DestroyNow(r));
            Engine.Reset();
            SceneManager.Reset();
            Time.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            s_start = DateTime.Now;
        }
        public static void Start(string scene) { SceneManager.LoadScene(scene); Engine.EndOfFrame(); }
        public static void Frame() => Engine.Frame();
        public static void Wait(float seconds) { for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Engine.Frame(); }
        public static void Away(float seconds)
        {
            Act(() => Engine.Broadcast("OnApplicationPause", true));
            Time.s_real += seconds;
            Act(() => Engine.Broadcast("OnApplicationPause", false));
        }
        // OnApplicationQuit to all, then the objects are torn down as the app closes (OnDisable/OnDestroy).
        public static void Quit()
        {
            Act(() => Engine.Broadcast("OnApplicationQuit", null));
            Act(() => { foreach (var r in Engine.Roots.ToList()) Engine.DestroyNow(r); });
        }
        public static DateTime Now => s_start.AddSeconds(Time.s_real);

        public static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split('/');
            foreach (var r in Engine.Roots.Where(r => r.m_sceneId != Engine.DdolScene).Concat(Engine.Roots.Where(r => r.m_sceneId == Engine.DdolScene)).ToList())
            {
                var g = Match(r, parts, 0);
                if (g != null) return g;
            }
            return null;
        }
        // "Name[2]" is the third of the siblings named Name (as clones of one prefab are)
        static GameObject Match(GameObject g, string[] parts, int i)
        {
            string name = parts[i];
            int open = name.LastIndexOf('['), n = -1;
            if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out n)) name = name.Substring(0, open); else n = -1;
            if (g.name != name) return null;
            if (n >= 0 && (g.transform.m_parent == null || g.transform.m_parent.m_children.Where(c => c.gameObject.name == name).ElementAtOrDefault(n) != g.transform)) return null;
            if (i == parts.Length - 1) return g;
            foreach (var c in g.transform.m_children)
            {
                var m = Match(c.gameObject, parts, i + 1);
                if (m != null) return m;
            }
            return null;
        }

        static T Target<T>(string verb, string path) where T : Component
        {
            var g = Find(path);
            if (g == null) { Log(verb + ": no object " + path); return null; }
            var c = g.GetComponent<T>();
            if (c == null) { Log(verb + ": no " + typeof(T).Name + " on " + path); return null; }
            if (!g.activeInHierarchy || (c is Behaviour b && !b.enabled) || (c is Selectable s && !s.interactable))
            {
                Log(verb + ": " + path + " is not active or not interactable");
                return null;
            }
            return c;
        }
        // a host action runs like the event phase of a frame: loads and destroys it asks for happen when it returns
        static void Act(Action a)
        {
            bool was = Engine.InFrame;
            Engine.InFrame = true;
            try { Engine.Run(a); }
            finally { Engine.InFrame = was; }
            if (!was) Engine.EndOfFrame();
        }

        public static bool Click(string path)
        {
            var b = Target<Button>("click", path);
            if (b == null) return false;
            Act(() => b.onClick.Invoke());
            return true;
        }
        public static bool PointerDown(string path) => Pointer("down", path, true);
        public static bool PointerUp(string path) => Pointer("up", path, false);
        static bool Pointer(string verb, string path, bool down)
        {
            var g = Find(path);
            if (g == null) { Log(verb + ": no object " + path); return false; }
            if (!g.activeInHierarchy) { Log(verb + ": " + path + " is not active"); return false; }
            var handlers = g.m_components.Where(c => (down ? c is IPointerDownHandler : c is IPointerUpHandler) && (!(c is Behaviour b) || b.enabled)).ToList();
            if (handlers.Count == 0) { Log(verb + ": no pointer handler on " + path); return false; }
            var data = new PointerEventData(EventSystem.current);
            foreach (var h in handlers)
                Act(() => { if (down) ((IPointerDownHandler)h).OnPointerDown(data); else ((IPointerUpHandler)h).OnPointerUp(data); });
            return true;
        }

        public static bool Set(string path, string value)
        {
            var g = Find(path);
            Selectable s = g == null ? null : (Selectable)g.GetComponent<Slider>() ?? (Selectable)g.GetComponent<Toggle>() ?? g.GetComponent<Dropdown>();
            if (s == null) { Log("set: no Slider, Toggle or Dropdown at " + path); return false; }
            s = Target<Selectable>("set", path);
            if (s == null) return false;
            try
            {
                switch (s)
                {
                    case Slider sl: var f = float.Parse(value, CultureInfo.InvariantCulture); Act(() => sl.value = f); break;
                    case Toggle t: var on = bool.Parse(value); Act(() => t.isOn = on); break;
                    case Dropdown d: var i = int.Parse(value, CultureInfo.InvariantCulture); Act(() => d.value = i); break;
                }
            }
            catch (FormatException) { Log("set: bad value " + value + " for " + path); return false; }
            return true;
        }

        public static List<string> Screen()
        {
            var lines = new List<string>();
            foreach (var g in Engine.LiveObjects(true))
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.m_components)
                {
                    if (c is Text t && t.enabled) lines.Add(Engine.PathOf(g) + " = " + (t.text ?? "").Replace("\n", "\\n"));
                    else if (c is Image i && i.enabled && i.sprite) lines.Add(Engine.PathOf(g) + " [" + i.sprite.name + "]");
                }
            }
            return lines;
        }
    }
}
