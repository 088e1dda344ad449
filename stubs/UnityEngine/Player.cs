// 替身：Unity 的场景管理（UnityEngine.SceneManagement）、资源加载（Resources，读取 Resources/<path>.txt 的视图大纲与文本），
// 以及代替屏幕和指针的控制台播放器（ConsolePlayer：show、click、type、tap、wait、quit）。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // An unregistered scene throws here, whereas Unity logs an error and loads nothing.
            if (!Engine.scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            Engine.pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            Engine.pendingAsync = new AsyncOperation { scene = sceneName };
            return Engine.pendingAsync;
        }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            if (typeof(T) == typeof(TextAsset)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
            if (!views.TryGetValue(path, out GameObject view) || view == null) views[path] = view = Parse(File.ReadAllLines(file));
            return view as T;
        }

        // 视图大纲：每行一个 GameObject，名字后面是它的组件类型名，每级缩进两个空格。
        static GameObject Parse(string[] lines)
        {
            var stack = new List<GameObject>();
            Engine.loadingAsset = Engine.building = true;
            try
            {
                foreach (string line in lines.Where(l => l.Trim().Length > 0))
                {
                    int depth = (line.Length - line.TrimStart().Length) / 2;
                    string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    var go = new GameObject(words[0]);
                    foreach (string type in words.Skip(1)) go.AddComponent(FindType(type));
                    stack.RemoveRange(depth, stack.Count - depth);
                    if (depth > 0) go.transform.SetParent(stack[depth - 1].transform);
                    stack.Add(go);
                }
            }
            finally
            {
                Engine.loadingAsset = Engine.building = false;
            }
            return stack[0];
        }

        static Type FindType(string name)
        {
            foreach (string ns in new[] { "UnityEngine.", "UnityEngine.UI.", "UnityEngine.EventSystems.", "" })
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = assembly.GetType(ns + name);
                    if (type != null && typeof(Component).IsAssignableFrom(type)) return type;
                }
            }
            throw new ArgumentException("Unknown component type '" + name + "'");
        }
    }

    public static class ConsolePlayer
    {
        public static bool Quitting { get { return Engine.quit; } }

        public static void Register(string scene, Action build)
        {
            Engine.scenes[scene] = build;
        }

        public static void Start(string scene)
        {
            SceneManagement.SceneManager.LoadScene(scene);
            Frames(2);
        }

        public static void Reset()
        {
            Engine.Reset();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame();
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.step);
            Frames(Math.Max(frames, 1));
        }

        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while (!Engine.quit && (line = input.ReadLine()) != null)
            {
                if (!Execute(line, output)) break;
            }
        }

        // 执行一条命令；quit 时返回 false。
        public static bool Execute(string line, TextWriter output)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string path = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "show":
                    if (path == null)
                    {
                        foreach (GameObject root in Engine.roots.ToList()) Show(root, 0, output);
                    }
                    else if (Find(path) is GameObject target)
                    {
                        Show(target, 0, output);
                    }
                    else
                    {
                        output.WriteLine("not found: " + path);
                    }
                    return true;
                case "click":
                    Button button = Find(path)?.GetComponent<Button>();
                    if (button == null || !button.gameObject.activeInHierarchy || !button.enabled)
                    {
                        output.WriteLine("no button at: " + path);
                        return true;
                    }
                    if (EventSystem.current != null) EventSystem.current.currentSelectedGameObject = button.gameObject;
                    Act(() => button.onClick.Invoke());
                    return !Engine.quit;
                case "type":
                    InputField field = Find(path)?.GetComponent<InputField>();
                    if (field == null || !field.gameObject.activeInHierarchy)
                    {
                        output.WriteLine("no input field at: " + path);
                        return true;
                    }
                    Act(() => field.text = words.Length > 2 ? words[2] : "");
                    return !Engine.quit;
                case "tap":
                    GameObject tapped = Find(path);
                    // 与 Unity 一样，碰撞体被关闭的对象点不到
                    PolygonCollider2D collider = tapped?.GetComponent<PolygonCollider2D>();
                    if (tapped == null || !tapped.activeInHierarchy || (collider != null && !collider.enabled))
                    {
                        output.WriteLine("nothing at: " + path);
                        return true;
                    }
                    Act(() =>
                    {
                        foreach (MonoBehaviour mb in tapped.components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, "OnMouseUpAsButton");
                    });
                    return !Engine.quit;
                case "wait":
                    Wait(float.Parse(path ?? "0", System.Globalization.CultureInfo.InvariantCulture));
                    return !Engine.quit;
                case "quit":
                    return false;
                default:
                    output.WriteLine("commands: show [path], click <path>, type <path> <text>, tap <path>, wait <seconds>, quit");
                    return true;
            }
        }

        static void Act(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            Frames(2);
        }

        // 路径从场景根对象开始；某段是数字且没有同名子对象时，表示该序号的子对象。
        public static GameObject Find(string path)
        {
            foreach (GameObject root in Engine.roots.Where(r => r.activeSelf).Concat(Engine.roots).ToList())
            {
                GameObject found = Engine.FindPath(root, path);
                if (found != null) return found;
            }
            return null;
        }

        static void Show(GameObject go, int depth, TextWriter output)
        {
            if (!go.activeSelf) return;
            string line = new string(' ', depth * 2) + go.name;
            foreach (Component c in go.components)
            {
                if (c is Text text) line += " \"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
                else if (c is InputField input) line += " [" + input.text + "]";
                else if (c is Image image && image.sprite != null) line += " <" + image.sprite.name + ">";
                else if (c is Slider slider) line += " =" + slider.value;
            }
            output.WriteLine(line);
            foreach (Transform child in go.transform.children.ToList()) Show(child.gameObject, depth + 1, output);
        }
    }
}
