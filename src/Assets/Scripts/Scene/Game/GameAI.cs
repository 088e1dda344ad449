/*
 * Runs a computer player's turn as a coroutine. Play first gives each city one action, either
 * training or building, choosing the highest priority option from Game.CityInit. It then calls
 * Tasks to update persistent per-player defense and attack assignments, and finally moves each
 * unit through Act. Wait is yielded before every step, so the turn pauses while up is false or
 * Game.STOP is set. AI_Task is indexed by player number, so it needs one entry per player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 电脑玩家：城市按优先级训练单位或建造建筑，单位按任务防守己方城市或进攻最近的他方城市
/// </summary>
public class GameAI : MonoBehaviour
{
    public static GameAI Instance;
    //每个玩家一个
    public List<AI_Task> AI_Task = new List<AI_Task>();
    //本回合还要行动的单位
    public UnitInfo[] Tmp_UnitInfo;
    /// <summary>
    /// While this is false, Wait keeps yielding and the AI turn is paused.
    /// </summary>
    public bool up = true;

    void Awake()
    {
        Instance = this;
    }

    //有弹窗等待玩家时暂停
    public IEnumerator Wait()
    {
        while (!up || Game.Instance.STOP)
        {
            yield return null;
        }
    }

    //玩家 S 的回合
    public IEnumerator Play(int S)
    {
        // The loop runs over a copy, so changes to the city list during the turn do not disturb
        // it.
        foreach (Tile city in Game.Instance.List[S].City.ToArray())
        {
            yield return Wait();
            Game.Instance.InitVirtualResources();
            Ai_back_init ai = Game.Instance.CityInit(city.CityInfo);
            int unit = Best(ai.Training, ai.TrainingPriority);
            int building = Best(ai.PutUp, ai.PutUpPriority);
            // Ties go to training. Example: training priority 5 against building priority 5
            // trains. With neither option available, the city does nothing.
            if (unit >= 0 && (building < 0 || ai.TrainingPriority[unit] >= ai.PutUpPriority[building]))
            {
                // Training entries are unit table indexes of the form camp * 4 + id. For example,
                // entry 9 gives unit id 1.
                GameUI.Instance.OnUiInitUnit(GameHelper.Instance.Price(false, unit, ai.Training[unit] % 4, city.CityInfo));
            }
            else if (building >= 0)
            {
                GameUI.Instance.OnUiInitBuilding(GameHelper.Instance.Price(ai.PutUp[building], city.CityInfo));
            }
        }
        Tasks(S);
        // The turn works from a snapshot of the unit list. Null entries are skipped.
        Tmp_UnitInfo = Game.Instance.List[S].Unit.ConvertAll(item => item.UnitInfo).ToArray();
        for (int i = 0; i < Tmp_UnitInfo.Length; i++)
        {
            yield return Wait();
            if (Tmp_UnitInfo[i] != null)
            {
                Act(Tmp_UnitInfo[i], Target(S, Tmp_UnitInfo[i]));
            }
        }
        Tmp_UnitInfo = null;
    }

    //优先级最高的一项，没有时为 -1
    int Best(List<int> list, List<int> priority)
    {
        // The comparison is strict, so the first of equal maxima wins. Example: priorities [3, 7,
        // 7] give 1, and an empty list gives -1.
        int best = -1;
        for (int i = 0; i < list.Count; i++)
        {
            if (best < 0 || priority[i] > priority[best])
            {
                best = i;
            }
        }
        return best;
    }

    //整理任务：去掉已失去的单位和已拿下的目标；敌方单位靠近（2 格内）的己方城市由最近的单位防守，其余单位进攻离自己最近的他方城市
    void Tasks(int S)
    {
        int camp = GameManager.Instance.Completefile.Playeinfo[S].Camp;
        List<Tile> units = Game.Instance.List[S].Unit;
        AI_Task task = AI_Task[S];
        // Defense tasks for cities that are no longer owned are dropped. Attack tasks are dropped
        // once their target city belongs to this camp, and lost units are then removed from the
        // remaining tasks.
        task.Defense_City_AI.RemoveAll(item => !Game.Instance.List[S].City.Contains(item.City));
        task.Attack_City_AI.RemoveAll(item => item.City.CityInfo.info.Camp == camp);
        foreach (var item in task.Defense_City_AI)
        {
            item.Unit.RemoveAll(unit => !units.Contains(unit.Tile));
        }
        foreach (var item in task.Attack_City_AI)
        {
            item.Attack_Units.RemoveAll(unit => !units.Contains(unit.Tile));
        }
        foreach (Tile city in Game.Instance.List[S].City)
        {
            DefenseCityAI defense = task.Defense_City_AI.Find(item => item.City == city);
            if (defense == null)
            {
                defense = new DefenseCityAI { City = city };
                task.Defense_City_AI.Add(defense);
            }
            // A city is in danger when any unit of another camp is within 2 steps. Only a city
            // with no defender gets one, and that defender is the nearest unit that has no task
            // yet, with ties keeping the first found.
            bool danger = MapGenerator.Instance.GridMap.Unit.Exists(item => item.UnitInfo.Unit.Camp != camp && Distance(item.Position, city.Position) <= 2);
            if (danger && defense.Unit.Count == 0)
            {
                UnitInfo nearest = null;
                foreach (Tile unit in units)
                {
                    if (Target(S, unit.UnitInfo) == null && (nearest == null || Distance(unit.Position, city.Position) < Distance(nearest.Tile.Position, city.Position)))
                    {
                        nearest = unit.UnitInfo;
                    }
                }
                if (nearest != null)
                {
                    defense.Unit.Add(nearest);
                }
            }
        }
        // Every unit still without a task joins the attack on the nearest city not owned by its
        // camp, which includes neutral cities.
        foreach (Tile unit in units)
        {
            if (Target(S, unit.UnitInfo) != null)
            {
                continue;
            }
            Tile city = null;
            foreach (Tile item in MapGenerator.Instance.GridMap.City)
            {
                if (item.CityInfo.info.Camp != camp && (city == null || Distance(unit.Position, item.Position) < Distance(unit.Position, city.Position)))
                {
                    city = item;
                }
            }
            if (city != null)
            {
                AttackCityAI attack = task.Attack_City_AI.Find(item => item.City == city);
                if (attack == null)
                {
                    attack = new AttackCityAI { City = city };
                    task.Attack_City_AI.Add(attack);
                }
                attack.Attack_Units.Add(unit.UnitInfo);
            }
        }
    }

    //单位的目标城市（防守或进攻），没有任务时为 null
    Tile Target(int S, UnitInfo unit)
    {
        // Defense is checked first. Tasks only assigns units whose target is null, so a unit sits
        // in at most one task.
        DefenseCityAI defense = AI_Task[S].Defense_City_AI.Find(item => item.Unit.Contains(unit));
        if (defense != null)
        {
            return defense.City;
        }
        AttackCityAI attack = AI_Task[S].Attack_City_AI.Find(item => item.Attack_Units.Contains(unit));
        return attack != null ? attack.City : null;
    }

    //先打相邻的敌方单位，否则向目标走一步能到的最近处，再打或占领脚下的城市、资源点
    void Act(UnitInfo unit, Tile target)
    {
        // An adjacent enemy is attacked before any movement. With no adjacent enemy and no target,
        // the unit does nothing.
        if (AttackNear(unit) || target == null)
        {
            return;
        }
        Tile best = null;
        foreach (Tile tile in MapGenerator.Instance.GridMap.Map)
        {
            // This is a greedy single move: a tile is taken only if it is strictly closer to the
            // target than the best so far, starting from the unit's own square. Example: from
            // (2,2) toward (6,2), a reachable (4,2) at distance 2 beats (3,2) at distance 3.
            if (Distance(tile.Position, target.Position) < Distance(best != null ? best.Position : unit.Tile.Position, target.Position) && unit.CanMoveTo(tile))
            {
                best = tile;
            }
        }
        if (best != null)
        {
            unit.MoveTo(best);
        }
        // After moving, the unit attacks if an enemy is now adjacent. Otherwise it occupies
        // whatever it stands on.
        if (!AttackNear(unit))
        {
            unit.Occupy();
        }
    }

    bool AttackNear(UnitInfo unit)
    {
        // The loop iterates a copy, so the unit list can change during an attack. It stops at the
        // first attack that succeeds.
        foreach (Tile item in MapGenerator.Instance.GridMap.Unit.ToArray())
        {
            if (item.UnitInfo.Unit.Camp != unit.Unit.Camp && Distance(item.Position, unit.Tile.Position) == 1 && unit.Attack(item.UnitInfo))
            {
                return true;
            }
        }
        return false;
    }

    //8 邻接的步数
    static int Distance(Vector3 a, Vector3 b)
    {
        // Diagonal steps count as 1. For example, (0,0) to (3,1) is 3.
        return (int)System.Math.Max(Mathf.Abs(a.x - b.x), Mathf.Abs(a.y - b.y));
    }
}
