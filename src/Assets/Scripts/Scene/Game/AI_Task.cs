/*
 * Holds the attack groups and the defense groups for city tasks, both lists starting empty.
 */
using System.Collections.Generic;

/// <summary>
/// 一个电脑玩家的进攻与防守任务
/// </summary>
public class AI_Task
{
    public List<AttackCityAI> Attack_City_AI = new List<AttackCityAI>();
    public List<DefenseCityAI> Defense_City_AI = new List<DefenseCityAI>();
}
