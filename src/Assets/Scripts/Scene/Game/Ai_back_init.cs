/*
 * Four integer lists, all starting empty: building ids and unit ids, each with a priority list
 * alongside.
 */
using System.Collections.Generic;

/// <summary>
/// 电脑玩家在一座城市可建造的建筑和可训练的单位，及其优先级
/// </summary>
public class Ai_back_init
{
    public List<int> PutUp = new List<int>();
    public List<int> PutUpPriority = new List<int>();
    public List<int> Training = new List<int>();
    public List<int> TrainingPriority = new List<int>();
}
