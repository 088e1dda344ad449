using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图上的对象：Map[x * width + y] 为坐标 (x, y) 的地块
/// </summary>
public class GridMap : MonoBehaviour
{
    public Tile[] Map;
    public Tile[] UnitZ;
    public Tile[] CityZ;
    public List<Tile> Unit = new List<Tile>();
    public List<Tile> City = new List<Tile>();
    public List<Tile> Banner = new List<Tile>();
    public List<Tile> Bubble = new List<Tile>();

    public int Get(Vector3 position)
    {
        return 0;
    }

    public bool GetUnitZ(int camp, Vector3 position)
    {
        return false;
    }

    public void initBubble(Vector3 position, Bubble bubble, Tile unit, bool show)
    {
    }

    public void inteBuff(int camp, Vector3 position, Buff buff)
    {
    }

    public void Cmpa_4_Riot(Vector3 position)
    {
    }
}
