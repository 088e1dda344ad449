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
        return (int)position.x * MapGenerator.Instance.width + (int)position.y;
    }

    //该位置是否有 camp 阵营的单位
    public bool GetUnitZ(int camp, Vector3 position)
    {
        Tile unit = UnitZ[Get(position)];
        return unit != null && unit.UnitInfo.Unit.Camp == camp;
    }

    //单位站上或离开时，关闭或打开它脚下城市或地块的点击
    public void Collider(Vector3 position, bool enabled)
    {
        Tile under = CityZ[Get(position)] != null ? CityZ[Get(position)] : Map[Get(position)];
        under.GetComponent<PolygonCollider2D>().enabled = enabled;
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
