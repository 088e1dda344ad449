/*
 * Tests units on a seeded two-player map. Helpers find empty tiles, place units with a chosen
 * number of moves, and make the computer or the human occupy a tile. Each test then taps tiles,
 * clicks the unit page and checks the map, the player lists and the player info.
 */
using System.Collections.Generic;
using System.Linq;
using GameData;
using UnityEngine;
using Xunit;

// 单位：选中与轮换、移动、攻击、占领资源点与城市
public class UnitTests : Player
{
    const string UnitPage = "UIRoot/NormalRoot/UIGameUnit(Clone)";
    const string Menu = "UIRoot/NormalRoot/UIGameMenu(Clone)";

    GridMap Map { get { return MapGenerator.Instance.GridMap; } }
    Completefile File { get { return GameManager.Instance.Completefile; } }

    // 两个玩家：人类（阵营 camps[0]）与电脑
    void Begin(params int[] camps)
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        Random.InitState(7);
        StartNewGame(false, new[] { "Player/Two" }, camps);
    }

    Tile Ground(Vector3 p)
    {
        // Get turns a position into an index; tests use the same index on Map, UnitZ and CityZ.
        return Map.Map[Map.Get(p)];
    }

    IEnumerable<Vector3> Cells()
    {
        // x is the outer loop, so First on this sequence picks the lowest x, and within it the
        // lowest y.
        for (int x = 0; x < MapGenerator.Instance.width; x++)
        {
            for (int y = 0; y < MapGenerator.Instance.height; y++)
            {
                yield return new Vector3(x, y, 0);
            }
        }
    }

    bool Empty(Vector3 p)
    {
        // The bounds are checked first, so Ground is never called off the map.
        return p.x >= 0 && p.y >= 0 && p.x < MapGenerator.Instance.width && p.y < MapGenerator.Instance.height
            && !Ground(p).MapInfo.Water && Map.UnitZ[Map.Get(p)] == null && Map.CityZ[Map.Get(p)] == null && Ground(p).MapInfo.ResourcePoint == ResourcePoint.DoesNotExist;
    }

    // 一片 (n+1) x 1 的空陆地的起点：p, p+(1,0), …, p+(n,0) 都是空的
    Vector3 EmptyRow(int n)
    {
        // For n = 3, p passes only if p, p+(1,0), p+(2,0) and p+(3,0) are all empty, which leaves
        // room for four units in a line.
        return Cells().First(p => Enumerable.Range(0, n + 1).All(i => Empty(p + new Vector3(i, 0, 0))));
    }

    UnitInfo Put(int camp, int id, Vector3 p, int moves = 0)
    {
        UnitInfo unit = MapGenerator.Instance.InitUnit(camp, id, p);
        // Moves default to 0, so a placed unit cannot walk unless the test passes a number.
        unit.Unit.MovingForc = moves;
        return unit;
    }

    static int Steps(Vector3 a, Vector3 b)
    {
        // Chebyshev distance, where a diagonal counts as one step: (2,3) to (4,4) is max(2,1) = 2.
        return (int)System.Math.Max(System.Math.Abs(a.x - b.x), System.Math.Abs(a.y - b.y));
    }

    string Tap(Tile tile)
    {
        return Do("tap Map/" + tile.name);
    }

    // 电脑玩家在自己的回合里用单位占领 city
    void ComputerTakes(Tile city)
    {
        // The player index is switched to 1 only around Occupy, so the capture is done as the
        // computer, then put back. Removing the unit leaves the tile free for a human unit.
        UnitInfo enemy = Put(1, 0, city.Position);
        File.Player = 1;
        enemy.Occupy();
        File.Player = 0;
        Game.Instance.Recycling(enemy);
    }

    Tile FreeCity()
    {
        return Map.City.First(c => c.CityInfo.info.Camp == -1 && Map.UnitZ[Map.Get(c.Position)] == null);
    }

    // 人类玩家的单位站上 city（或资源点），在单位页面上点占领
    void PersonTakes(Tile city)
    {
        // The unit has the human's own camp and ID 0; tapping it opens the unit page, whose Occupy
        // button is clicked next.
        Tap(Put(File.Playeinfo[0].Camp, 0, city.Position).Tile);
        Do("click " + UnitPage + "/Occupy");
    }

    [Fact]
    public void TappingAUnitShowsItsPageAndNextUnitWalksUnitsThatHaveNotActedFirst()
    {
        Begin(0, 1);
        UnitInfo warrior = Game.Instance.List[0].Unit[0].UnitInfo;
        Vector3 p = Cells().First(Empty);
        UnitInfo archer = Put(0, 1, p);
        // Status type 3 with 2 turns left appears on the page as "Slowed 2".
        archer.Unit.Status.Add(new Status { Tybe = 3, Time = 2 });
        Tap(archer.Tile);
        string page = Show(UnitPage);
        Assert.Contains("Name \"Archer Level 1\"\n  HP \"Life 8/8\"\n  Moves \"Moves 0\"\n  Attack \"Attack 4, can attack\"\n  Skills \"Skills: No counterattack\"\n  Status \"Status: Slowed 2\"", page);
        Assert.Equal("", Show(Menu));

        Do("click " + UnitPage + "/Back");
        // With neither unit moved, Next unit picks the warrior first and the archer second.
        Do("click " + Menu + "/Unit");
        Assert.Contains("Name \"Warrior Level 1\"", Show(UnitPage));
        Do("click " + UnitPage + "/Back");
        Do("click " + Menu + "/Unit");
        Assert.Contains("Name \"Archer Level 1\"", Show(UnitPage));

        // 战士走一步后不再是初始描边，下一个单位仍是没行动过的弓箭手
        Tap(warrior.Tile);
        Vector3 step = Cells().First(c => Empty(c) && Steps(c, warrior.Tile.Position) == 1);
        Tap(Ground(step));
        Assert.Contains("Outline \"NoMoving\"", Show("Map/" + warrior.name));
        Do("click " + UnitPage + "/Back");
        Do("click " + Menu + "/Unit");
        Assert.Contains("Name \"Archer Level 1\"", Show(UnitPage));

        Do("click " + UnitPage + "/Back");
        Tap(Ground(Cells().First(Empty)));
        Assert.Matches("Terrain \"Terrain: (Plain|Forest|Mountain)\"\n  Resource \"Resource: none\"\n  Owner \"Owner: none\"", Show("UIRoot/NormalRoot/UIGameMapinfo(Clone)"));

        // 全部单位休息时，下一个单位什么也不选
        warrior.Unit.rest = archer.Unit.rest = true;
        Do("click UIRoot/NormalRoot/UIGameMapinfo(Clone)/Back");
        // The click runs on a task with a 5-second limit, so a Next unit that never settles fails
        // the test instead of hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(() => Do("click " + Menu + "/Unit")).Wait(5000));
        Assert.Equal("", Show(UnitPage));
    }

    [Fact]
    public void TapOnAFreeCityInReachMovesTheUnitThereAndShowsItsBubble()
    {
        Begin(0, 1);
        // 离一座中立城市两步、中间有空陆地可走的格子
        (Tile city, Vector3 from) = Map.City.Where(c => c.CityInfo.info.Camp == -1)
            .SelectMany(c => Cells().Where(n => Empty(n) && Steps(n, c.Position) == 2 && Cells().Any(m => Empty(m) && Steps(m, n) == 1 && Steps(m, c.Position) == 1)).Select(n => (c, n))).First();
        UnitInfo archer = Put(0, 1, from, 2);
        Tap(archer.Tile);
        Tap(city);
        Assert.Equal(city.Position, archer.Tile.Position);
        Assert.Null(Map.UnitZ[Map.Get(from)]);
        Assert.Equal(archer.Tile, Map.UnitZ[Map.Get(city.Position)]);
        Assert.Contains("Moves \"Moves 0\"", Show(UnitPage));
        Assert.Contains("Outline \"NoMoving\"", Show("Map/Unit_" + city.Position.x + "_" + city.Position.y));
        // A second tap on the city answers "nothing at", while the bubble over the archer offers
        // Occupy.
        Assert.Contains("nothing at", Tap(city));
        Assert.Equal(archer.Tile, Map.Bubble.Single().BubbleInfo.Unit);
        Assert.Contains("\"Occupy\"", Show("Map/Bubble_" + city.Position.x + "_" + city.Position.y));
        Assert.Contains("Occupy", Show(UnitPage));
    }

    [Fact]
    public void AMoveIsRefusedOutOfReachOnWaterOrOntoAUnit()
    {
        Begin(0, 1);
        Vector3 p = EmptyRow(3);
        UnitInfo archer = Put(0, 1, p, 2);
        UnitInfo warrior = Put(0, 0, p + new Vector3(1, 0, 0));
        Tap(archer.Tile);
        // p+(3,0) is three steps away against two moves, and water is refused too; neither tap may
        // move the archer or use its moves.
        Tap(Ground(p + new Vector3(3, 0, 0)));
        Tap(Map.Map.First(t => t.MapInfo.Water));
        Assert.Equal(p, archer.Tile.Position);
        Assert.Equal(2, archer.Unit.MovingForc);
        Assert.False(archer.CanMoveTo(warrior.Tile));

        // An empty land tile with water one step away; a unit with one move must stay put when
        // sent onto the water.
        Tile shore = Map.Map.First(t => Empty(t.Position) && Cells().Any(n => Steps(n, t.Position) == 1 && Ground(n).MapInfo.Water));
        UnitInfo swimmer = Put(0, 0, shore.Position, 1);
        Assert.False(swimmer.MoveTo(Ground(Cells().First(n => Steps(n, shore.Position) == 1 && Ground(n).MapInfo.Water))));
        Assert.Equal(shore.Position, swimmer.Tile.Position);
        Assert.Equal(1, swimmer.Unit.MovingForc);
    }

    [Fact]
    public void AttackingAnAdjacentEnemyHurtsItAndTheSurvivorStrikesBackOnce()
    {
        Begin(0, 1);
        Vector3 p = EmptyRow(4);
        UnitInfo warrior = Put(0, 0, p);
        UnitInfo enemy = Put(1, 0, p + new Vector3(1, 0, 0));
        Tap(warrior.Tile);
        Tap(enemy.Tile);
        // The enemy drops 12 - 3 = 9 from the hit and the warrior 10 - 3 = 7 from the strike back.
        Assert.Equal(12 - 3, enemy.Unit.HP);
        Assert.Equal(10 - 3, warrior.Unit.HP);
        Assert.Contains("HP \"Life 7/10\"\n  Moves \"Moves 0\"\n  Attack \"Attack 3, has attacked\"", Show(UnitPage));
        Assert.Contains("HP \"9/12\"", Show("Map/" + enemy.name));

        // 每回合只攻击一次；反击只有一次；弓箭手（技能 4）不反击
        Tap(enemy.Tile);
        // A second tap in the same turn does not attack again, so HP stays at 9.
        Assert.Equal(9, enemy.Unit.HP);
        UnitInfo second = Put(0, 0, p + new Vector3(2, 0, 0));
        Assert.True(second.Attack(enemy));
        // The enemy has already struck back once, so the second attacker keeps all 10 HP.
        Assert.Equal(10, second.Unit.HP);
        UnitInfo archer = Put(1, 1, p + new Vector3(3, 0, 0));
        // Refused: the warrior has already attacked and stands three steps from the archer at
        // p+(3,0).
        Assert.False(warrior.Attack(archer));
        UnitInfo third = Put(0, 0, p + new Vector3(4, 0, 0));
        Assert.True(third.Attack(archer));
        Assert.Equal(10 - 3, archer.Unit.HP);
        // The archer loses 3 but, with skill 4, does not strike back.
        Assert.Equal(10, third.Unit.HP);
    }

    [Fact]
    public void AUnitAtNoHpIsRemovedAndTheKillerScores()
    {
        Begin(0, 1);
        Vector3 p = EmptyRow(1);
        UnitInfo warrior = Put(0, 0, p);
        UnitInfo enemy = Put(1, 0, p + new Vector3(1, 0, 0));
        // With the 12 HP an enemy warrior had in the attack test, 12 - 10 = 2 is below one hit of
        // 3, so the attack kills it with no strike back.
        enemy.AddHp(-10);
        Tap(warrior.Tile);
        Tap(enemy.Tile);
        Assert.Null(Map.UnitZ[Map.Get(p + new Vector3(1, 0, 0))]);
        Assert.DoesNotContain(enemy.Tile, Game.Instance.List[1].Unit);
        Assert.Equal("", Tap(Ground(p + new Vector3(1, 0, 0))));  // 脚下的地块又能点到
        Assert.Equal(1, File.Playeinfo[1].lossUnit);
        Assert.Equal(1, File.Playeinfo[0].AnnihilatedUnit);
        Assert.Equal(10, warrior.Unit.HP);
    }

    [Fact]
    public void AnUndeadKillConvertsTheUnitIntoASkeleton()
    {
        Begin(4, 1);
        Vector3 p = EmptyRow(1);
        UnitInfo skeleton = Put(4, 0, p);
        UnitInfo enemy = Put(1, 2, p + new Vector3(1, 0, 0));
        // Losing 15 HP first lets one hit from the camp 4 unit finish the ID 2 enemy.
        enemy.AddHp(-15);
        Tap(skeleton.Tile);
        Tap(enemy.Tile);
        // The killed unit is not removed. It switches to camp 4, moves to the human's list, keeps
        // its tile, and shows as a full-HP Skeleton with the Initial outline.
        Assert.Equal(4, enemy.Unit.Camp);
        Assert.Contains(enemy.Tile, Game.Instance.List[0].Unit);
        Assert.DoesNotContain(enemy.Tile, Game.Instance.List[1].Unit);
        Assert.Equal(enemy.Tile, Map.UnitZ[Map.Get(p + new Vector3(1, 0, 0))]);
        Assert.Contains("Name \"Skeleton\"\n  HP \"10/10\"\n  Outline \"Initial\"", Show("Map/" + enemy.name));
        Assert.Equal(1, File.Playeinfo[1].lossUnit);
        Assert.Equal(1, File.Playeinfo[0].AnnihilatedUnit);
        Assert.Equal(3, File.Playeinfo[0].ActualPopulation);
    }

    [Fact]
    public void OccupyingAGoldMineFromTheUnitPageScoresAndPaysFromTheNextTurn()
    {
        Begin(0, 1);
        Tile mine = Map.Map.First(t => t.MapInfo.ResourcePoint == ResourcePoint.GoldMine && Map.UnitZ[Map.Get(t.Position)] == null);
        PersonTakes(mine);
        Assert.Contains(mine, Game.Instance.List[0].GoldMine);
        Assert.Equal(0, mine.MapInfo.Camp);
        // A taken gold mine gives 2 victory points and the camp's banner, and the Occupy button
        // leaves the unit page.
        Assert.Contains("Victory Points 2", Show("UIRoot/NormalRoot/UIGameMenuInfo(Clone)"));
        Assert.Contains("\"Kingdom\"", Show("Map/Banner_" + mine.Position.x + "_" + mine.Position.y));
        Assert.DoesNotContain("Occupy", Show(UnitPage));

        int gold = File.Playeinfo[0].Gold;
        Do("click " + UnitPage + "/Back");
        Do("click " + Menu + "/Next");
        // The longer wait lets the computer's whole turn finish before player 0's gold is read.
        Do("wait 10");
        Assert.Equal(0, File.Player);
        Assert.Equal(gold + 2 + 2, File.Playeinfo[0].Gold);
    }

    [Fact]
    public void AFarmTakenFromAnotherCampChangesListsPopulationAndPoints()
    {
        Begin(0, 1);
        Tile farm = Map.Map.First(t => t.MapInfo.ResourcePoint == ResourcePoint.Farm && Map.UnitZ[Map.Get(t.Position)] == null);
        UnitInfo enemy = Put(1, 0, farm.Position);
        int population = File.Playeinfo[1].Population;
        File.Player = 1;
        // The computer's first Occupy succeeds; a second try on the farm it already owns returns
        // false.
        Assert.True(enemy.Occupy());
        Assert.False(enemy.Occupy());
        File.Player = 0;
        Assert.Equal(population + 1, File.Playeinfo[1].Population);
        Game.Instance.Recycling(enemy);
        PersonTakes(farm);
        Assert.Empty(Game.Instance.List[1].Farmland);
        Assert.Contains(farm, Game.Instance.List[0].Farmland);
        // Losing the farm takes the computer's extra person back. The human goes from 2 to 3
        // people, and the computer keeps 1 victory point while the human has 2.
        Assert.Equal(population, File.Playeinfo[1].Population);
        Assert.Equal(2 + 1, File.Playeinfo[0].Population);
        Assert.Equal(1, File.Playeinfo[1].VictoryPoints);
        Assert.Equal(2, File.Playeinfo[0].VictoryPoints);
        Assert.Contains("\"Kingdom\"", Show("Map/Banner_" + farm.Position.x + "_" + farm.Position.y));
    }

    [Fact]
    public void TappingTheBubbleOnAFreeCityMakesItJoinAtOnce()
    {
        Begin(0, 1);
        Tile city = Map.City.First(c => c.CityInfo.info.Camp == -1 && Cells().Any(n => Empty(n) && Steps(n, c.Position) == 1));
        UnitInfo warrior = Put(0, 0, Cells().First(n => Empty(n) && Steps(n, city.Position) == 1), 1);
        Tap(warrior.Tile);
        Tap(city);
        Do("tap Map/Bubble_" + city.Position.x + "_" + city.Position.y);
        Assert.Equal(0, city.CityInfo.info.Camp);
        Assert.Contains(city, Game.Instance.List[0].City);
        // The joined city adds 2 population to the human's 2 and gives 2 victory points.
        Assert.Equal(2 + 2, File.Playeinfo[0].Population);
        Assert.Equal(2, File.Playeinfo[0].VictoryPoints);
        Assert.Empty(Map.Bubble);
        Assert.Equal("Occupied", ConsolePlayer.Find("Map/Buff_" + city.Position.x + "_" + city.Position.y).GetComponent<Animation>().clip);
        Assert.Contains("Name \"Kingdom\"", Show("Map/" + city.name));
        Assert.DoesNotContain("Occupy", Show(UnitPage));
    }

    [Fact]
    public void TakingAComputersCityAsksFirstThenTheCityRiotsForATurn()
    {
        Begin(0, 1);
        Tile city = FreeCity();
        int population = File.Playeinfo[1].Population;
        ComputerTakes(city);
        Assert.Contains(city, Game.Instance.List[1].City);
        PersonTakes(city);
        // Until the riot prompt is confirmed, the city is in neither player's list.
        Assert.DoesNotContain(city, Game.Instance.List[1].City);
        Assert.DoesNotContain(city, Game.Instance.List[0].City);
        Do("click UIRoot/PopupRoot/UIIsRiot(Clone)/Sure");
        Assert.Equal("", Show("UIRoot/PopupRoot/UIIsRiot(Clone)"));
        Assert.Contains(city, Game.Instance.List[0].City);
        // After Sure the city riots for 1 turn and the human's population stays at 2; one round
        // later it reaches 2 + 2.
        Assert.True(city.CityInfo.info.Riot);
        Assert.Equal(1, city.CityInfo.info.RtotTime);
        Assert.Equal(1, city.CityInfo.info.Havecity);
        Assert.Equal(population, File.Playeinfo[1].Population);
        Assert.Equal(2, File.Playeinfo[0].Population);
        Assert.Equal(0, Ground(city.Position).MapInfo.Camp);
        Assert.Contains("VictoryPoints \"Victory Points " + File.Playeinfo[0].VictoryPoints + "\"", Show("UIRoot/NormalRoot/UIGameMenuInfo(Clone)"));

        Do("click " + UnitPage + "/Back");
        Do("click " + Menu + "/Next");
        Do("wait 10");
        Assert.False(city.CityInfo.info.Riot);
        Assert.Equal(2 + 2, File.Playeinfo[0].Population);
    }

    [Fact]
    public void TakingTheLastCityOfACampEndsItAndRetakingOnesRiotingCityRecoversIt()
    {
        Begin(0, 1);
        Tile mine = FreeCity();
        PersonTakes(mine);
        Game.Instance.Recycling(Map.UnitZ[Map.Get(mine.Position)].UnitInfo);
        ComputerTakes(mine);
        // The computer taking the human's city sets it rioting.
        Assert.True(mine.CityInfo.info.Riot);
        PersonTakes(mine);
        // Retaking one's own rioting city shows the recovery popup, ends the riot and counts its
        // population again: 2 + 2.
        Assert.Contains("You have retaken your city", Show("UIRoot/PopupRoot/UIRecovery(Clone)"));
        Assert.False(mine.CityInfo.info.Riot);
        Assert.Contains(mine, Game.Instance.List[0].City);
        Assert.Equal(2 + 2, File.Playeinfo[0].Population);
        Do("click UIRoot/PopupRoot/UIRecovery(Clone)/Sure");

        // Single also requires that the computer holds exactly one city, and that city's defender
        // is removed.
        Tile capital = Game.Instance.List[1].City.Single();
        Game.Instance.Recycling(Map.UnitZ[Map.Get(capital.Position)].UnitInfo);
        PersonTakes(capital);
        Do("click UIRoot/PopupRoot/UIIsRiot(Clone)/Sure");
        // Once the computer's last city falls, Game.Instance.Camp reads 1 and the game-end page
        // opens.
        Assert.Equal(1, Game.Instance.Camp);
        Assert.StartsWith("UIGameEnd(Clone)", Show("UIRoot/PopupRoot/UIGameEnd(Clone)"));
    }

    [Fact]
    public void WithPacificationATakenCityDoesNotRiotAndTheUndeadRaiseASkeletonBesideIt()
    {
        Begin(4, 1);
        Tile city = FreeCity();
        int population = File.Playeinfo[1].Population;
        ComputerTakes(city);
        File.Playeinfo[0].SkillTree.Skil_2[4] = true;
        PersonTakes(city);
        Do("click UIRoot/PopupRoot/UIIsRiot(Clone)/Sure");
        Assert.False(city.CityInfo.info.Riot);
        // No riot here, so RtotTime stays 0, and the computer's population returns to its value
        // before the capture.
        Assert.Equal(0, city.CityInfo.info.RtotTime);
        Assert.Equal(population, File.Playeinfo[1].Population);
        // Single requires exactly one camp 4 unit one step from the city in the human's list, and
        // it must be of ID 0.
        UnitInfo raised = Map.Unit.Select(t => t.UnitInfo).Single(u => u.Unit.Camp == 4 && Steps(u.Tile.Position, city.Position) == 1 && Game.Instance.List[0].Unit.Contains(u.Tile));
        Assert.Equal(0, raised.Unit.ID);
    }
}
