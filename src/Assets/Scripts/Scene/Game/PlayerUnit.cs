/*
 * Per-player lists of tiles, all starting empty; UIPolicyPage reads the Farmland count and walks
 * Unit when a policy is taken.
 */
using System.Collections.Generic;

/// <summary>
/// 一个玩家拥有的城市、单位与资源点
/// </summary>
public class PlayerUnit
{
    public List<Tile> City = new List<Tile>();
    public List<Tile> Unit = new List<Tile>();
    public List<Tile> Farmland = new List<Tile>();
    public List<Tile> GoldMine = new List<Tile>();
    public List<Tile> CrystalMine = new List<Tile>();
}
