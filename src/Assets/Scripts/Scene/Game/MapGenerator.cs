using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图生成与回合轮转
/// </summary>
public class MapGenerator : MonoBehaviour
{
    public static MapGenerator Instance;
    public int width;
    public int height;
    public GridMap GridMap;
    //等待行动的 AI 玩家
    public List<int> AI = new List<int>();

    void Awake()
    {
        Instance = this;
    }

    public void Generate()
    {
    }

    public void NoviceTeaching()
    {
    }

    public void PlaerMap(int player)
    {
    }

    public IEnumerator AIgo()
    {
        yield break;
    }
}
