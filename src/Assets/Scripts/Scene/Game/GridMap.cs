/*
 * Holds every object on the board. Map has one terrain tile per cell, while UnitZ and CityZ are
 * parallel arrays with the unit or city tile at that cell or null. The lists hold all units,
 * cities, banners and bubbles. Get turns a grid position into the shared index, and MapGenerator
 * fills these structures. This class also places bubbles over units, plays short effects and
 * spawns the camp 4 riot unit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
        // Example: with width 10, the position (3, 4) gives index 34.
        return (int)position.x * MapGenerator.Instance.width + (int)position.y;
    }

    //该位置是否有 camp 阵营的单位
    public bool GetUnitZ(int camp, Vector3 position)
    {
        Tile unit = UnitZ[Get(position)];
        // An empty cell gives false.
        return unit != null && unit.UnitInfo.Unit.Camp == camp;
    }

    //单位站上或离开时，关闭或打开它脚下城市或地块的点击
    public void Collider(Vector3 position, bool enabled)
    {
        // A city takes precedence over the terrain tile below it, so a unit standing on a city
        // disables the city's collider.
        Tile under = CityZ[Get(position)] != null ? CityZ[Get(position)] : Map[Get(position)];
        under.GetComponent<PolygonCollider2D>().enabled = enabled;
    }

    //在单位头上放一个气泡（点击后占领或探索），每个单位只有一个；show 为出现动画，替身里没有动画
    public void initBubble(Vector3 position, Bubble bubble, Tile unit, bool show)
    {
        // Removing the old bubble first keeps at most one bubble per unit.
        RemoveBubble(unit);
        Tile tile = Util_PoolLoading.Spawn("Game/Bubble", transform).GetComponent<Tile>();
        tile.name = "Bubble_" + position.x + "_" + position.y;
        tile.Position = position;
        // Position stores the grid cell, while the bubble is drawn at the unit's world position.
        tile.transform.position = unit.transform.position;
        tile.BubbleInfo = tile.GetComponent<BubbleInfo>();
        tile.BubbleInfo.Unit = unit;
        tile.GetComponent<Text>().text = LocalizationManager.Get("bubble_" + bubble);
        Bubble.Add(tile);
    }

    //收回单位头上的气泡
    public void RemoveBubble(Tile unit)
    {
        // The loop runs backwards so RemoveAt does not skip the entry that follows a removed one.
        for (int i = Bubble.Count - 1; i >= 0; i--)
        {
            if (Bubble[i].BubbleInfo.Unit == unit)
            {
                Bubble[i].GetComponent<PoolDestroyObject>().DestroyObject(false);
                Bubble.RemoveAt(i);
            }
        }
    }

    //在 position 上播放一次效果（如占领城市）
    public void initBuff(int camp, Vector3 position, Buff buff)
    {
        GameObject effect = Instantiate(Resources.Load<GameObject>("Game/Buff"), transform);
        effect.name = "Buff_" + position.x + "_" + position.y;
        effect.transform.position = Map[Get(position)].transform.position;
        effect.GetComponent<Animation>().Play(buff.ToString());
        // The coroutine destroys the effect object one second later.
        StartCoroutine(DestroyEffect(effect));
    }

    IEnumerator DestroyEffect(GameObject effect)
    {
        yield return new WaitForSeconds(1);
        Destroy(effect);
    }

    //亡灵夺城不反抗：城中居民化为一个骷髅，出现在城市旁第一个空着的陆地上
    public void Camp_4_Riot(Vector3 position)
    {
        // Neighbours are scanned with x from -1 to 1 and y from -1 to 1, and the centre cell
        // itself is also checked. Off-map cells, water and occupied cells are skipped. Only the
        // first free cell gets a unit, and if there is none, nothing spawns.
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                Vector3 to = position + new Vector3(x, y, 0);
                if (to.x >= 0 && to.y >= 0 && to.x < MapGenerator.Instance.width && to.y < MapGenerator.Instance.height
                    && !Map[Get(to)].MapInfo.Water && UnitZ[Get(to)] == null)
                {
                    MapGenerator.Instance.InitUnit(4, 0, to);
                    return;
                }
            }
        }
    }
}
