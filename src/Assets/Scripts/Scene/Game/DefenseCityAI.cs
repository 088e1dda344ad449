/*
 * Pairs one city tile with the units assigned to defend it.
 */
using System.Collections.Generic;

/// <summary>
/// 防守一座城市的单位
/// </summary>
public class DefenseCityAI
{
    public Tile City;
    public List<UnitInfo> Unit = new List<UnitInfo>();
}
