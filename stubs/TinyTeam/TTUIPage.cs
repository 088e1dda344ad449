// 替代实现：TinyTeam UI 框架（TinyTeam.UI），按项目代码的调用写成。
// 一个 UIRoot（子对象 NormalRoot、PopupRoot）属于当前场景；每种页面一个实例，Normal 页面有返回栈。
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TinyTeam.UI
{
    public enum UIType
    {
        Normal,
        PopUp
    }

    public enum UIMode
    {
        DoNothing,
        HideOther
    }

    public enum UICollider
    {
        None,
        Normal
    }

    public abstract class TTUIPage
    {
        public static Dictionary<string, TTUIPage> allPages = new Dictionary<string, TTUIPage>();
        static List<TTUIPage> currentPageNodes = new List<TTUIPage>();
        static GameObject root;

        public UIType type;
        public UIMode mode;
        public UICollider collider;
        public string uiPath;
        public GameObject gameObject;
        public Transform transform;
        public object data;

        public TTUIPage(UIType type, UIMode mod, UICollider col)
        {
            this.type = type;
            mode = mod;
            collider = col;
        }

        public bool isActive { get { return gameObject != null && gameObject.activeSelf; } }

        public virtual void Awake(GameObject go) { }
        public virtual void Active() { }
        public virtual void Refresh() { }

        public virtual void Hide()
        {
            if (gameObject != null) gameObject.SetActive(false);
            currentPageNodes.Remove(this);
        }

        public static void ShowPage<T>() where T : TTUIPage, new()
        {
            ShowPage<T>(null);
        }

        public static void ShowPage<T>(object pageData) where T : TTUIPage, new()
        {
            string key = typeof(T).Name;
            if (!allPages.TryGetValue(key, out TTUIPage page))
            {
                allPages[key] = page = new T();
            }
            List<TTUIPage> shown = currentPageNodes.Where(p => p.isActive).ToList();
            if (page.gameObject == null)
            {
                if (root == null)
                {
                    root = new GameObject("UIRoot");
                    new GameObject("NormalRoot").transform.SetParent(root.transform);
                    new GameObject("PopupRoot").transform.SetParent(root.transform);
                    currentPageNodes.Clear();
                    shown.Clear();
                }
                Transform parent = root.transform.Find(page.type == UIType.PopUp ? "PopupRoot" : "NormalRoot");
                page.gameObject = Object.Instantiate(Resources.Load<GameObject>(page.uiPath), parent);
                page.transform = page.gameObject.transform;
                page.Awake(page.gameObject);
            }
            page.data = pageData;
            if (page.type == UIType.Normal)
            {
                currentPageNodes.Remove(page);
                currentPageNodes.Add(page);
            }
            page.gameObject.SetActive(true);
            page.Active();
            page.Refresh();
            if (page.mode == UIMode.HideOther)
            {
                foreach (TTUIPage other in shown.Where(p => p != page)) other.gameObject.SetActive(false);
            }
        }

        // 返回上一页；离开的页面上弹出的 PopUp 页面一并关闭
        public static void ClosePage()
        {
            if (currentPageNodes.Count == 0) return;
            foreach (TTUIPage popup in allPages.Values.Where(p => p.type == UIType.PopUp && p.isActive).ToList()) popup.Hide();
            TTUIPage top = currentPageNodes[currentPageNodes.Count - 1];
            top.Hide();
            currentPageNodes.Remove(top);
            if (currentPageNodes.Count == 0) return;
            TTUIPage below = currentPageNodes[currentPageNodes.Count - 1];
            below.gameObject.SetActive(true);
            below.Active();
            below.Refresh();
        }

        public static void ClosePage<T>() where T : TTUIPage
        {
            if (allPages.TryGetValue(typeof(T).Name, out TTUIPage page) && page.isActive) page.Hide();
        }

        public static void ClearNodes()
        {
            currentPageNodes.Clear();
        }

        protected static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
