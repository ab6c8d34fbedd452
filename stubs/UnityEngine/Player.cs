// The player: the host's part of the engine stand-in. Scenes are registered by name as code that
// builds them; the first is loaded and frames run in real time, about 30 a second, while typed
// commands (click, key, wait, pause, resume, show, quit) are read one a line.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string first;

        public static void Register(string name, Action build)
        {
            first = first ?? name;
            scenes[name] = build;
        }
    }
}

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrame;
        static bool loading;
        internal static float deltaTime;
        internal static string levelToLoad;
        public static bool quit;

        internal static double time { get { return clock.Elapsed.TotalSeconds; } }

        public static void Run(TextReader input)
        {
            Load(SceneManager.first);
            BlockingCollection<string> lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                for (string line; (line = input.ReadLine()) != null;) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!quit && !lines.IsCompleted)
            {
                if (lines.TryTake(out string line)) Command(line);
                else Tick();
            }
        }

        // Destroys every object, kept ones too, for a fresh start.
        public static void Clear()
        {
            foreach (GameObject go in roots.ToArray()) go.Kill();
            quit = false;
            levelToLoad = null;
            Input.pressed.Clear();
            Input.down.Clear();
        }

        public static void Load(string scene)
        {
            loading = true;
            foreach (GameObject go in roots.ToArray()) if (!go.kept) go.Kill();
            SceneManager.scenes[scene]();
            loading = false;
            foreach (GameObject go in roots.ToArray()) Wake(go);
        }

        // First activation: Awake, then OnEnable, for each behaviour not yet awake.
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.awoken || !b) continue;
                b.awoken = true;
                b.Send("Awake");
                if (b && b.enabled) b.Send("OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        public static void Frame()
        {
            double now = time;
            // In this stub deltaTime is the raw wall-clock gap since the previous Frame, with no
            // upper cap, unlike Unity, where Time.maximumDeltaTime caps it. The first Frame
            // measures from the start of the clock.
            deltaTime = (float)(now - lastFrame);
            lastFrame = now;
            Input.down.Clear();
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();
            // This Frame runs only Start, Update and coroutine steps, while Unity also runs
            // FixedUpdate and LateUpdate.
            List<MonoBehaviour> behaviours = FindAll<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started || !b || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                if (b.Send("Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            foreach (MonoBehaviour b in behaviours)
                if (b && b.enabled && b.gameObject.activeInHierarchy) b.Send("Update");
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b || !b.gameObject.activeInHierarchy) { b.coroutines.Clear(); continue; }
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (b.coroutines.Contains(c) && c.Ready()) c.Step(b);
            }
            if (levelToLoad != null)
            {
                string scene = levelToLoad;
                levelToLoad = null;
                Load(scene);
            }
        }

        static void Tick()
        {
            Frame();
            int ms = (int)((lastFrame + 1.0 / 30 - time) * 1000);
            if (ms > 0) Thread.Sleep(ms);
        }

        public static void Wait(float seconds)
        {
            double end = time + seconds;
            while (time < end && !quit) Tick();
        }

        public static void Command(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click": Click(arg); break;
                case "key": Input.pressed.Add(Enum.Parse<KeyCode>(arg)); break;
                case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return;
                case "pause":
                case "resume":
                    foreach (MonoBehaviour b in FindAll<MonoBehaviour>()) b.Send("OnApplicationPause", words[0] == "pause");
                    break;
                case "show": foreach (GameObject go in roots.ToArray()) Show(go, "", Console.Out); break;
                case "quit": quit = true; return;
                case "": return;
                default: Debug.LogError("unknown command: " + line); return;
            }
            Tick();
        }

        static void Click(string name)
        {
            GameObject go = Find(name);
            if (go == null) { Debug.LogError("no active object named " + name); return; }
            PointerEventData data = new PointerEventData { position = go.transform.position, pointerCurrentRaycast = new RaycastResult { gameObject = go } };
            ExecuteUp(go, data, ExecuteEvents.pointerDownHandler);
            ExecuteUp(go, data, ExecuteEvents.pointerUpHandler);
            ExecuteUp(go, data, ExecuteEvents.pointerClickHandler);
        }

        static void ExecuteUp<T>(GameObject go, BaseEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (ExecuteEvents.Execute(t.gameObject, data, function)) return;
        }

        static void Show(GameObject go, string path, TextWriter output)
        {
            if (!go.activeSelf) return;
            path += go.name;
            StringBuilder line = new StringBuilder(path);
            foreach (Component c in go.components)
            {
                if (c is Text text) line.Append(" text=\"" + text.text + "\"");
                if (c is Image image && image.fillAmount < 1) line.Append(" fill=" + image.fillAmount);
                if (c is Toggle toggle) line.Append(" isOn=" + toggle.isOn);
                if (c is AudioSource audio && audio.isPlaying) line.Append(" playing " + audio.clip.name + " volume " + audio.volume);
            }
            output.WriteLine(line);
            foreach (Transform child in go.transform.children) Show(child.gameObject, path + "/", output);
        }

        // The first active object of that name, parents before children.
        public static GameObject Find(string name)
        {
            return FindAll<Transform>().Find(t => t.name == name)?.gameObject;
        }

        internal static List<T> FindAll<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in roots.ToArray()) Collect(go, found);
            return found;
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeSelf || !go) return;
            foreach (Component c in go.components) if (c is T t) found.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
        }
    }
}
