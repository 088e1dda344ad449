using System.Collections.Generic;

/// <summary>
/// 城市某一等级可建造的建筑
/// </summary>
public class Buildinglist
{
    public List<int> Building = new List<int>();
}
