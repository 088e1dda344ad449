/*
 * Drives a two-side single-player game through the city, training, building and policy pages, and
 * checks both the game state and the page text. Each test starts with NewGame. Tests that use the
 * UI first call MoveOffCapital, so the capital tile can be tapped. Tests that call GameUI directly
 * clear the tile with ClearCapital instead. Assertions compare Playeinfo, CityInfo and
 * Game.Instance.List with the strings Show renders, so a change to page layout or wording breaks
 * them.
 */
using System.Linq;
using GameData;
using TinyTeam.UI;
using UnityEngine;
using Xunit;

public class CityTests : Player
{
    /// <summary>
    /// Scene paths of the pages under test. After Back, Show returns an empty string for a page.
    /// </summary>
    const string City = "UIRoot/NormalRoot/UIGameCity(Clone)";
    const string Info = "UIRoot/NormalRoot/UIGameMenuInfo(Clone)";
    const string Policy = "UIRoot/NormalRoot/UIPolicy(Clone)";

    // 两人单机局：玩家是王国（camp 0），电脑是矮人（camp 2）
    Playeinfo NewGame()
    {
        // Saving settings with NoviceTeaching off keeps the tutorial out. Seeding Random before
        // StartNewGame gives the same map on every run, so the tiles picked below stay fixed.
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        Random.InitState(7);
        StartNewGame(false, new[] { "Player/Two" }, 0, 2);
        // Index 0 is the human side, the first camp passed to StartNewGame.
        return GameManager.Instance.Completefile.Playeinfo[0];
    }

    CityInfo Capital(int player)
    {
        // Each side starts with one city, so City[0] is its capital.
        return Game.Instance.List[player].City[0].CityInfo;
    }

    // 点城市打开城市页面
    void Open(CityInfo city)
    {
        Do("tap Map/" + city.name);
    }

    // 首都上的起始单位走到旁边的空地，再回到菜单，城市就点得到了
    void MoveOffCapital(CityInfo city)
    {
        // GridMap.Get turns the capital's position into a tile index, which selects the unit
        // standing there in UnitZ.
        UnitInfo unit = MapGenerator.Instance.GridMap.UnitZ[MapGenerator.Instance.GridMap.Get(city.Tile.Position)].UnitInfo;
        Do("tap Map/" + unit.name);
        // Picks the first tile in Map order that CanMoveTo accepts. With the fixed seed this is
        // the same tile each run.
        Do("tap Map/" + MapGenerator.Instance.GridMap.Map.First(unit.CanMoveTo).name);
        Do("click UIRoot/NormalRoot/UIGameUnit(Clone)/Back");
    }

    // 首都上的起始单位让开（收回），城市格空出来
    void ClearCapital(CityInfo city)
    {
        // Recycling takes the unit off the capital with no taps, for tests that bypass the UI.
        Game.Instance.Recycling(MapGenerator.Instance.GridMap.UnitZ[MapGenerator.Instance.GridMap.Get(city.Tile.Position)].UnitInfo);
    }

    [Fact]
    public void OwnCityListsUnlockedUnitsAndBuildingsOthersOnlyNameAndGrade()
    {
        NewGame();
        MoveOffCapital(Capital(0));
        Open(Capital(0));
        // Opening the city selects its game object, switches the camera layer to IsUnit and hides
        // the bottom menu.
        Assert.Equal(Capital(0).gameObject, CameraController.Instance.Selected);
        Assert.Equal(Stratification.IsUnit, CameraController.Instance.stratification);
        Assert.Equal("", Show("UIRoot/NormalRoot/UIGameMenu(Clone)"));
        string page = Show(City);
        Assert.Contains("Name \"Kingdom\"", page);
        Assert.Contains("Grade \"Level 1\"", page);
        Assert.Contains("Buildings \"Buildings: Town Hall\"", page);
        // Unit entries are named by unit ID, and a level 1 city lists IDs 0 and 1 only. Warrior's
        // row shows gold 3, crystal 0 and population 1.
        Assert.Contains("Unit_0\n      Name \"Warrior\"\n      Price \"Gold 3  Crystal 0  Population 1\"", page);
        Assert.Contains("Unit_1\n      Name \"Archer\"", page);
        Assert.DoesNotContain("Unit_2", page);
        // Building entries are also named by ID and listed in order under PutUp. Town Hall is
        // already built, so the list runs House (0), Market (3), then 4.
        Assert.Contains("PutUp\n    Building_0\n      Name \"House\"\n      Price \"Gold 5\"\n    Building_3\n      Name \"Market\"\n      Price \"Gold 8\"\n    Building_4", page);
        Assert.DoesNotContain("Building_12", page);
        // 新手教程取第一项：第一个解锁的单位、第一个可建的建筑
        Transform normal = ConsolePlayer.Find("UIRoot/NormalRoot").transform;
        // GetComponentsInChildren returns components in hierarchy order, so index 0 is the top
        // entry of each list.
        Assert.Equal(0, normal.GetComponentsInChildren<UIUnitInfo>()[0].InitUnit.ID);
        Assert.Equal(0, normal.GetComponentsInChildren<BuildingInfo>()[0].InitBuilding.ID);

        // 等级 3 的城市解锁到第三个单位和第二层建筑
        Capital(0).setGrade(3);
        // The page is opened again after setGrade, so the assertions read lists for the new grade.
        Open(Capital(0));
        page = Show(City);
        Assert.Contains("Unit_3\n      Name \"Knight\"", page);
        Assert.Contains("Building_5", page);
        Assert.Contains("Building_14", page);

        // 他方城市与中立城市只显示名字和等级
        TTUIPage.ShowPage<UIGameCityPage>(Capital(1));
        page = Show(City);
        Assert.Contains("Name \"Dwarves\"", page);
        Assert.DoesNotContain("Buildings", page);
        Assert.DoesNotContain("Unit_", page);
        Assert.DoesNotContain("Building_", page);

        // Camp -1 marks a neutral city. Find takes the first one in GridMap.City.
        TTUIPage.ShowPage<UIGameCityPage>(MapGenerator.Instance.GridMap.City.Find(c => c.CityInfo.info.Camp == -1).CityInfo);
        Assert.Contains("Name \"Free City\"", Show(City));
        Assert.DoesNotContain("Unit_", Show(City));
        // Back closes the city page, brings the menu back with its Next button and clears the
        // camera selection.
        Do("click " + City + "/Back");
        Assert.Equal("", Show(City));
        Assert.Contains("Next", Show("UIRoot/NormalRoot/UIGameMenu(Clone)"));
        Assert.Null(CameraController.Instance.Selected);
    }

    [Fact]
    public void TrainingPaysAndPutsTheUnitOnTheCity()
    {
        Playeinfo player = NewGame();
        CityInfo city = Capital(0);
        MoveOffCapital(city);
        Open(city);
        // Unit_1 opens the Archer popup, and Train in that popup pays for and places the unit.
        Do("click " + City + "/Training/Unit_1");
        string page = Show("UIRoot/PopupRoot/UIUnit(Clone)");
        Assert.Contains("Name \"Archer\"\n  Facts \"Life 8  Attack 4  Moves 2\"\n  Price \"Gold 5  Crystal 0  Population 1\"", page);
        Do("click UIRoot/PopupRoot/UIUnit(Clone)/Train");
        // Starting gold 5 minus the Archer's 5 leaves 0, and actual population goes from 1 to 2.
        Assert.Equal(0, player.Gold);
        Assert.Equal(2, player.ActualPopulation);
        // info.use records that the city has acted this turn.
        Assert.True(city.info.use);
        UnitInfo unit = MapGenerator.Instance.GridMap.UnitZ[MapGenerator.Instance.GridMap.Get(city.Tile.Position)].UnitInfo;
        Assert.Equal(1, unit.Unit.ID);
        // A fresh unit starts with MovingForc 0, and its map object shows the NoMoving outline.
        Assert.Equal(0, unit.Unit.MovingForc);
        // The new unit's tile joins player 0's Unit list as well as UnitZ.
        Assert.Contains(unit.Tile, Game.Instance.List[0].Unit);
        Assert.Contains("Outline \"NoMoving\"", Show("Map/" + unit.name));
        Assert.Equal("", Show("UIRoot/PopupRoot/UIUnit(Clone)"));
        Assert.Contains("Gold \"Gold 0\"", Show(Info));
        Assert.Contains("Population \"Population 2/2\"", Show(Info));
        Assert.Contains("Training\n    Unit_0", Show(City));
    }

    [Fact]
    public void TrainingIsRefusedWithoutGoldCrystalFreePopulationFreeTileOrAfterTheCityActed()
    {
        Playeinfo player = NewGame();
        CityInfo city = Capital(0);
        // This call is made while the starting unit still stands on the capital. It is refused:
        // one unit remains and gold stays 5.
        GameUI.Instance.OnUiInitUnit(GameHelper.Instance.Price(false, 0, 0, city));
        Assert.Single(Game.Instance.List[0].Unit);
        Assert.Equal(5, player.Gold);
        ClearCapital(city);

        // Gold 2 is below the Warrior's 3, so this call is refused.
        player.Gold = 2;
        GameUI.Instance.OnUiInitUnit(GameHelper.Instance.Price(false, 0, 0, city));
        player.Gold = 20;
        // After setGrade(3) the next two calls are both refused, the second with Crystal 2 and a
        // population cap of 1. None of the refusals takes gold or sets info.use.
        city.setGrade(3);
        GameUI.Instance.OnUiInitUnit(GameHelper.Instance.Price(false, 0, 3, city));
        player.Crystal = 2;
        player.Population = 1;
        GameUI.Instance.OnUiInitUnit(GameHelper.Instance.Price(false, 0, 3, city));
        Assert.Empty(Game.Instance.List[0].Unit);
        Assert.Equal(20, player.Gold);
        Assert.False(city.info.use);

        // With the cap back at 2 and gold to spare, only info.use decides. True refuses, and false
        // accepts and charges 3: 20 - 3 = 17.
        player.Population = 2;
        city.info.use = true;
        GameUI.Instance.OnUiInitUnit(GameHelper.Instance.Price(false, 0, 0, city));
        Assert.Empty(Game.Instance.List[0].Unit);
        city.info.use = false;
        GameUI.Instance.OnUiInitUnit(GameHelper.Instance.Price(false, 0, 0, city));
        Assert.Single(Game.Instance.List[0].Unit);
        Assert.Equal(17, player.Gold);
    }

    [Fact]
    public void BuildingPaysAddsItAndItsPopulationThenIncomeFollows()
    {
        Playeinfo player = NewGame();
        CityInfo city = Capital(0);
        // Gold 13 pays for the House (5) now and, after one turn of income, the Market (8).
        player.Gold = 13;
        MoveOffCapital(city);
        Open(city);
        Do("click " + City + "/PutUp/Building_0");
        Assert.Contains("Name \"House\"\n  Price \"Gold 5\"", Show("UIRoot/PopupRoot/UIBuilding(Clone)"));
        Do("click UIRoot/PopupRoot/UIBuilding(Clone)/PutUp");
        // 13 - 5 = 8 gold. The House lifts the population cap from 2 to 4 while actual population
        // stays 1, shown as 1/4.
        Assert.Equal(8, player.Gold);
        Assert.Equal(4, player.Population);
        Assert.Contains(0, city.info.Buildings);
        Assert.Equal("", Show("UIRoot/PopupRoot/UIBuilding(Clone)"));
        string page = Show(City);
        Assert.Contains("Buildings \"Buildings: Town Hall, House\"", page);
        // A built building leaves the PutUp list.
        Assert.DoesNotContain("Building_0", page);
        Assert.Contains("Population \"Population 1/4\"", Show(Info));

        // 本回合已行动：市场建不了；下一回合开始后可以，再下一回合收入多 2 金币
        Do("click " + City + "/PutUp/Building_3");
        Do("click UIRoot/PopupRoot/UIBuilding(Clone)/PutUp");
        // The House used the city's action this turn, so the Market is refused and gold stays 8.
        Assert.Equal(8, player.Gold);
        Assert.DoesNotContain(3, city.info.Buildings);
        Do("click UIRoot/PopupRoot/UIBuilding(Clone)/Back");
        Do("click " + City + "/Back");
        Do("click UIRoot/NormalRoot/UIGameMenu(Clone)/Next");
        Do("wait 3");
        // Ending the turn adds 2 gold of income: 8 + 2 = 10.
        Assert.Equal(8 + 2, player.Gold);
        Open(city);
        Do("click " + City + "/PutUp/Building_3");
        Do("click UIRoot/PopupRoot/UIBuilding(Clone)/PutUp");
        // 10 - 8 = 2 after the Market is built.
        Assert.Equal(2, player.Gold);
        Do("click " + City + "/Back");
        Do("click UIRoot/NormalRoot/UIGameMenu(Clone)/Next");
        Do("wait 3");
        // The next turn adds the base 2 plus the Market's 2: 2 + 2 + 2 = 6.
        Assert.Equal(2 + 2 + 2, player.Gold);

        // 金币不够
        player.Gold = 4;
        // Building 4 is asked for directly with gold 4. It is refused and nothing is charged.
        GameUI.Instance.OnUiInitBuilding(GameHelper.Instance.Price(4, city));
        Assert.Equal(4, player.Gold);
        Assert.DoesNotContain(4, city.info.Buildings);
    }

    [Fact]
    public void PoliciesSpendPointsAfterTheirPrerequisitesAndApplyTheirEffects()
    {
        Playeinfo player = NewGame();
        player.SkillTree.NotAssigned = 2;
        // The menu is read with two unspent points, which show the Red marker on its Policy
        // button.
        Game.Instance.Open(0);
        Assert.Contains("Policy\n    Text \"Policies\"\n    Red", Show("UIRoot/NormalRoot/UIGameMenu(Clone)"));
        Do("click UIRoot/NormalRoot/UIGameMenu(Clone)/Policy");
        string page = Show(Policy);
        Assert.Contains("Points \"Policy points: 2\"", page);
        Assert.Contains("Title \"Economy\"", page);
        // Nodes are named by index and show their state as open, locked or adopted.
        Assert.Contains("0\n      Text \"Taxation - open\"", page);
        Assert.Contains("2\n      Text \"Gold Mining - locked\"", page);

        // Node 5 of tree 3 is locked, so the click changes nothing. Node 0 is open and is adopted.
        Do("click " + Policy + "/Skil_3/5");
        Assert.False(player.SkillTree.Skil_3[5]);
        Do("click " + Policy + "/Skil_3/0");
        Assert.True(player.SkillTree.Skil_3[0]);
        // Conscription adds 3 to the population cap: 2 + 3 = 5, shown as 1/5.
        Assert.Equal(2 + 3, player.Population);
        Assert.Contains("Population \"Population 1/5\"", Show(Info));
        Assert.Contains("  0\n    Text \"Conscription - adopted\"", Show(Policy + "/Skil_3"));
        Assert.Contains("  2\n    Text \"Tactics - open\"", Show(Policy + "/Skil_3"));
        // Clicking an adopted node again spends nothing, so one point is left.
        Do("click " + Policy + "/Skil_3/0");
        Assert.Equal(1, player.SkillTree.NotAssigned);

        // The last point goes to node 1. At 0 points the Red marker goes away and node 6 is not
        // adopted.
        Do("click " + Policy + "/Skil_3/1");
        Assert.Equal(0, player.SkillTree.NotAssigned);
        Assert.Contains("Points \"Policy points: 0\"", Show(Policy));
        Assert.DoesNotContain("Red", Show("UIRoot/NormalRoot/UIGameMenu(Clone)"));
        Do("click " + Policy + "/Skil_3/6");
        Assert.False(player.SkillTree.Skil_3[6]);

        // 4 在 0 或 1 之后；农业按农田加人口；战吼给每个单位技能 15
        player.SkillTree.NotAssigned = 3;
        // One farmland tile is added before the three points are spent on nodes 1 and 4 of tree 1
        // and node 6 of tree 3.
        Game.Instance.List[0].Farmland.Add(MapGenerator.Instance.GridMap.Map[0]);
        Do("click " + Policy + "/Skil_1/4");
        Assert.False(player.SkillTree.Skil_1[4]);
        Do("click " + Policy + "/Skil_1/1");
        Do("click " + Policy + "/Skil_1/4");
        Assert.True(player.SkillTree.Skil_1[4]);
        // One farmland tile gives 5 + 1 = 6.
        Assert.Equal(5 + 1, player.Population);
        Do("click " + Policy + "/Skil_3/6");
        // Node 6 of tree 3 puts skill 15 on player 0's first unit. The three clicks used all three
        // points.
        Assert.Contains(15, Game.Instance.List[0].Unit[0].UnitInfo.Unit.SKill);
        Assert.Equal(0, player.SkillTree.NotAssigned);
        Do("click " + Policy + "/Back");
        Assert.Equal("", Show(Policy));
    }

    [Fact]
    public void TutorialPolicyPageShowsTheTreesWithoutTakingInput()
    {
        Playeinfo player = NewGame();
        player.SkillTree.NotAssigned = 1;
        // Page data -1 opens the policy page with no Back button. Node clicks are ignored, so the
        // point stays unspent.
        TTUIPage.ShowPage<UIPolicyPage>(-1);
        Assert.Contains("Text \"Taxation - open\"", Show(Policy));
        Assert.DoesNotContain("Back", Show(Policy));
        Do("click " + Policy + "/Skil_1/0");
        Assert.False(player.SkillTree.Skil_1[0]);
        Assert.Equal(1, player.SkillTree.NotAssigned);
    }
}
