/*
 * Pools map prefabs keyed by their Resources path. OnPoolAwake creates the persistent <Pooling>
 * root once and starts Fill, which instantiates the requested counts over 11 frames and files each
 * object with Recycle. Spawn later hands out the most recently recycled object for a path, or
 * instantiates a new one when none is left. Recycle parents objects to the root, so OnPoolAwake
 * has to run before any Recycle call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按地图大小预先生成地图对象，放在跨场景保留的 &lt;Pooling&gt; 下
/// </summary>
public class Util_PoolLoading : MonoBehaviour
{
    /// <summary>
    /// Root kept across scene loads; the static Pool holds the inactive objects parented under it.
    /// </summary>
    static GameObject Pooling;
    static readonly Dictionary<string, List<GameObject>> Pool = new Dictionary<string, List<GameObject>>();

    public void OnPoolAwake(int width, int height, int city, int resource, int resourcePoint)
    {
        if (Pooling == null)
        {
            Pooling = new GameObject("<Pooling>");
            DontDestroyOnLoad(Pooling);
            // The pool is emptied only when the root is created, for example after it was
            // destroyed. Otherwise new objects are added to what is already pooled.
            Pool.Clear();
        }
        // The city count is used for both cities and units.
        StartCoroutine(Fill(new Dictionary<string, int>
        {
            { "Game/Tile", width * height },
            { "Game/City", city },
            { "Game/Unit", city },
            { "Game/Banner", resource },
            { "Game/Bubble", resourcePoint }
        }));
    }

    //分 11 步填充，每步推进加载进度
    IEnumerator Fill(Dictionary<string, int> counts)
    {
        for (int step = 0; step < 11; step++)
        {
            foreach (var item in counts)
            {
                // Integer slices split each count over the steps with no gaps, and the last step
                // ends at the full count: 25 tiles are made two or three per step.
                for (int i = item.Value * step / 11; i < item.Value * (step + 1) / 11; i++)
                {
                    Recycle(Instantiate(Resources.Load<GameObject>(item.Key), Pooling.transform), item.Key);
                }
            }
            // One progress step per frame; yield return null waits for the next frame.
            Loading.instance.schedule++;
            yield return null;
        }
    }

    //取出一个对象，池中没有时新建
    public static GameObject Spawn(string path, Transform parent)
    {
        List<GameObject> list;
        Pool.TryGetValue(path, out list);
        GameObject go;
        if (list != null && list.Count > 0)
        {
            // Takes from the end of the list, so the last recycled object comes out first and
            // removal needs no shifting.
            go = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            go.transform.SetParent(parent);
        }
        else
        {
            go = Instantiate(Resources.Load<GameObject>(path), parent);
            go.transform.GetOrAddComponent<PoolDestroyObject>().Path = path;
        }
        go.SetActive(true);
        return go;
    }

    //放回池中
    public static void Recycle(GameObject go, string path)
    {
        go.SetActive(false);
        go.transform.SetParent(Pooling.transform);
        go.transform.GetOrAddComponent<PoolDestroyObject>().Path = path;
        if (!Pool.ContainsKey(path))
        {
            Pool[path] = new List<GameObject>();
        }
        Pool[path].Add(go);
    }
}
