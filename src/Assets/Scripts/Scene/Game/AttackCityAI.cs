/*
 * Pairs one target city tile with the units assigned to attack it.
 */
using System.Collections.Generic;

/// <summary>
/// 进攻一座城市的单位
/// </summary>
public class AttackCityAI
{
    public Tile City;
    public List<UnitInfo> Attack_Units = new List<UnitInfo>();
}
