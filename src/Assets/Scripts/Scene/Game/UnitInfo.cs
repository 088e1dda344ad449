/*
 * Drives one unit on the grid. Init links the unit to the Tile component on the same object and
 * writes its name, HP, grade and outline into child Text objects; the other methods change the
 * UnitDate and refresh those texts. Moving, attacking and occupying read and write the shared
 * MapGenerator.Instance.GridMap arrays (Map, UnitZ, CityZ), indexed through map.Get(position), and
 * pass unit removal, scoring and ownership changes to Game.Instance. MoveTo and Attack both set
 * MovingForc to 0 and, unless the attacker dies, mark the unit as acted; MoveTo then calls
 * ShowBubble, and Occupy removes that bubble again. Unit must be set before Init, which reads it
 * at once.
 */
using System.Collections.Generic;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单位：子对象 0 名字、1 生命、2 描边、3 等级、4 动画（Anim）
/// </summary>
public class UnitInfo : MonoBehaviour
{
    /// <summary>
    /// Game data of this unit; every method reads or writes it, so it has to be assigned before
    /// Init.
    /// </summary>
    public UnitDate Unit;
    /// <summary>
    /// Tile component on the same GameObject, fetched in Init; its Position is the unit's grid cell
    /// and the key into the GridMap arrays.
    /// </summary>
    public Tile Tile;

    /// <summary>
    /// Refreshes the texts by applying zero changes: AddHp(0) clamps HP into 0..life and AddExp(0,
    /// false) recomputes Grade from the stored Exp, so existing values are shown without being
    /// changed.
    /// </summary>
    public void Init(bool activation)
    {
        Tile = GetComponent<Tile>();
        Tile.UnitInfo = this;
        GetName();
        AddHp(0);
        AddExp(0, false);
        Outline(Unit.Outline);
        Activation(activation);
    }

    public void GetName()
    {
        // The localization key combines camp and unit ID: camp 2 with ID 1 gives "unit_9".
        transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.Get("unit_" + (Unit.Camp * 4 + Unit.ID));
    }

    public void Activation(bool activation)
    {
        Tile.Activation = activation;
    }

    public void Outline(Outline outline)
    {
        Unit.Outline = outline;
        transform.GetChild(2).GetComponent<Text>().text = outline.ToString();
    }

    public void AddHp(int hp)
    {
        // HP is clamped to 0..life: with life 10 and HP 3, AddHp(-5) stores 0 and AddHp(20) stores
        // 10. Callers test HP <= 0 afterwards to detect death.
        Unit.HP = Mathf.Clamp(Unit.HP + hp, 0, Unit.life);
        transform.GetChild(1).GetComponent<Text>().text = Unit.HP + "/" + Unit.life;
    }

    //每 3 点经验升一级
    public void AddExp(int exp, bool show)
    {
        Unit.Exp += exp;
        // Grade is recomputed from the total Exp, not incremented: Exp 0-2 gives grade 1, Exp 3-5
        // gives grade 2, and Exp 7 gives grade 3.
        Unit.Grade = 1 + Unit.Exp / 3;
        transform.GetChild(3).GetComponent<Text>().text = LocalizationManager.Get("grade") + " " + Unit.Grade;
    }

    //能否走到 tile：只走陆地上没有单位的格子（8 个方向），步数不超过 MovingForc
    public bool CanMoveTo(Tile tile)
    {
        // Flood fill from the unit's cell: each of the MovingForc rounds expands every cell
        // reached so far to its eight neighbours. With MovingForc 0 only the start cell is in
        // reach, so no move is possible.
        GridMap map = MapGenerator.Instance.GridMap;
        List<Vector3> reach = new List<Vector3> { Tile.Position };
        for (int step = 0; step < Unit.MovingForc; step++)
        {
            // ToArray snapshots the list, so cells added in this round are expanded only in the
            // next one.
            foreach (Vector3 from in reach.ToArray())
            {
                for (int x = -1; x <= 1; x++)
                {
                    for (int y = -1; y <= 1; y++)
                    {
                        Vector3 to = from + new Vector3(x, y, 0);
                        // The bounds are tested first, and && short-circuits, so map.Get is only
                        // called for cells on the map. The start cell is already in reach, so the
                        // unit's own entry in UnitZ never blocks the search.
                        if (to.x >= 0 && to.y >= 0 && to.x < MapGenerator.Instance.width && to.y < MapGenerator.Instance.height && !reach.Contains(to)
                            && !map.Map[map.Get(to)].MapInfo.Water && map.UnitZ[map.Get(to)] == null)
                        {
                            reach.Add(to);
                        }
                    }
                }
            }
        }
        // Standing still is not a move, so the unit's own cell returns false even though it is in
        // reach.
        return tile.Position != Tile.Position && reach.Contains(tile.Position);
    }

    //走到 tile，用完本回合的行动力；走到能占领的地方时头上出现气泡
    public bool MoveTo(Tile tile)
    {
        if (!CanMoveTo(tile))
        {
            return false;
        }
        GridMap map = MapGenerator.Instance.GridMap;
        map.RemoveBubble(Tile);
        // The old cell is cleared while Tile.Position still holds it, because the index comes from
        // that position. The new cell is registered only after Position is overwritten.
        map.UnitZ[map.Get(Tile.Position)] = null;
        map.Collider(Tile.Position, true);
        Tile.Position = tile.Position;
        transform.position = tile.transform.position;
        // The object name carries the new grid coordinates, for example Unit_3_5.
        name = "Unit_" + tile.Position.x + "_" + tile.Position.y;
        map.UnitZ[map.Get(Tile.Position)] = Tile;
        map.Collider(Tile.Position, false);
        // Moving spends all remaining movement, so a further CanMoveTo this turn finds only the
        // start cell and returns false.
        Unit.MovingForc = 0;
        Acted();
        ShowBubble();
        return true;
    }

    //站在能占领的地方时头上出现气泡（移动后、读档恢复单位时）
    public void ShowBubble()
    {
        GridMap map = MapGenerator.Instance.GridMap;
        if (CanOccupy())
        {
            // The bubble kind follows the resource point under the unit. Every other value,
            // including a cell where a city made CanOccupy true, gets Bubble.other.
            switch (map.Map[map.Get(Tile.Position)].MapInfo.ResourcePoint)
            {
                case ResourcePoint.MagicalRelics:
                    map.initBubble(Tile.Position, Bubble.Remains, Tile, true);
                    break;
                case ResourcePoint.Tribe:
                    map.initBubble(Tile.Position, Bubble.Tribe, Tile, true);
                    break;
                default:
                    map.initBubble(Tile.Position, Bubble.other, Tile, true);
                    break;
            }
        }
    }

    //攻击相邻的敌方单位，每回合一次（攻击后不能再移动）；活下来且能反击的一方反击一次
    public bool Attack(UnitInfo target)
    {
        Vector3 distance = target.Tile.Position - Tile.Position;
        // Refused if this unit has already attacked, if the target is in the same camp, or if the
        // target is more than one cell away on either axis. Diagonal neighbours count as adjacent.
        if (Unit.ISAttack || target.Unit.Camp == Unit.Camp || Mathf.Abs(distance.x) > 1 || Mathf.Abs(distance.y) > 1)
        {
            return false;
        }
        Unit.ISAttack = true;
        // Attacking also ends movement for the turn.
        Unit.MovingForc = 0;
        // Damage is the full Attack value: attack 4 on a target with 6 HP leaves 2, and that
        // target then strikes back with its own Attack if its Counterattack flag is set.
        target.AddHp(-Unit.Attack);
        if (target.Unit.HP <= 0)
        {
            target.Die(this);
        }
        else if (target.Unit.Counterattack)
        {
            // The flag is consumed, so later attacks draw no counter while it stays false.
            target.Unit.Counterattack = false;
            AddHp(-target.Unit.Attack);
            if (Unit.HP <= 0)
            {
                Die(target);
                // An attacker killed by the counter returns here without Acted.
                return true;
            }
        }
        Acted();
        return true;
    }

    //被 killer 消灭：亡灵（阵营 4）杀死的单位转化为亡灵，其他的移除；击杀方得分
    void Die(UnitInfo killer)
    {
        MapGenerator.Instance.GridMap.RemoveBubble(Tile);
        if (killer.Unit.Camp == 4)
        {
            Game.Instance.DestroyUnit(killer.Unit.Camp, this);
            Game.Instance.GetCampAt(this);
        }
        else
        {
            Game.Instance.DestroyUnit(this);
            Game.Instance.unitVictoryPoints(killer.Unit.Camp, 1);
        }
    }

    //行动过的单位不再是初始描边（与回合开始时一样只处理人类玩家的单位）
    void Acted()
    {
        // Playeinfo is indexed by player, so the camp is first mapped through SetCampGetPlayer.
        if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(Unit.Camp)].AI)
        {
            Outline(global::Outline.NoMoving);
        }
    }

    //脚下有本阵营未占有的城市或资源点
    public bool CanOccupy()
    {
        GridMap map = MapGenerator.Instance.GridMap;
        int i = map.Get(Tile.Position);
        // A city on the cell takes precedence: its camp decides, and the tile's resource point is
        // not checked.
        if (map.CityZ[i] != null)
        {
            return map.CityZ[i].CityInfo.info.Camp != Unit.Camp;
        }
        return map.Map[i].MapInfo.ResourcePoint != ResourcePoint.DoesNotExist && map.Map[i].MapInfo.Camp != Unit.Camp;
    }

    //占领脚下的城市或资源点
    public bool Occupy()
    {
        if (!CanOccupy())
        {
            return false;
        }
        GridMap map = MapGenerator.Instance.GridMap;
        int i = map.Get(Tile.Position);
        map.RemoveBubble(Tile);
        if (map.CityZ[i] != null)
        {
            CityInfo city = map.CityZ[i].CityInfo;
            //人类玩家夺取别的阵营的城市时，等 UIIsRiotPage 确认后才完成
            bool confirm = city.info.Camp >= 0 && !(city.info.Havecity == Unit.Camp && city.info.Riot)
                && !GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.Completefile.Player].AI;
            Game.Instance.Occupy(Unit.Camp, city);
            if (!confirm)
            {
                Game.Instance.GetCampAt(city);
            }
            return true;
        }
        Tile tile = map.Map[i];
        Game.Instance.Occupy(Unit.Camp, tile, tile.MapInfo.ResourcePoint);
        // The tile's owner is written after Game.Occupy, and any banner at the same position is
        // re-initialised for the new camp.
        tile.MapInfo.Camp = Unit.Camp;
        foreach (Tile banner in map.Banner)
        {
            if (banner.Position == tile.Position)
            {
                banner.BannerInfo.init(Unit.Camp);
            }
        }
        //农田提供人口，失去时 Game.Occupy 扣回
        if (tile.MapInfo.ResourcePoint == ResourcePoint.Farm)
        {
            // With policy Skil_1[4] a farm adds 2 population instead of 1.
            Game.Instance.SetaddPopulation(GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(Unit.Camp)].SkillTree.Skil_1[4] ? 2 : 1, Unit.Camp);
        }
        else if (!GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.SetCampGetPlayer(Unit.Camp)].AI)
        {
            TTUIPage.ShowPage<UIGameMenuInfoPage>();
        }
        return true;
    }
}
