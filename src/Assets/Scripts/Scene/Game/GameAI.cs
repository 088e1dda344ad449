using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 电脑玩家
/// </summary>
public class GameAI : MonoBehaviour
{
    public static GameAI Instance;
    //每个玩家一个
    public List<AI_Task> AI_Task = new List<AI_Task>();
    public UnitInfo[] Tmp_UnitInfo;
    public bool up = true;

    void Awake()
    {
        Instance = this;
    }
}
