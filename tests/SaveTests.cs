/*
 * Plays a seeded two-player game through its first turn, snapshots the visible state as JSON,
 * exits, restarts on the same save folder and loads slot 1. It then requires the snapshot to match
 * exactly and one more turn to reach round 3. The moves before the snapshot give the save
 * something to carry: a moved unit, a trained unit, an occupied gold mine, changed gold, a capture
 * bubble and a building.
 */
using System.Linq;
using GameData;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class SaveTests : Player
{
    const string Normal = "UIRoot/NormalRoot/";

    // 对局中能看到的全部状态
    static string State()
    {
        Completefile game = GameManager.Instance.Completefile;
        GridMap map = MapGenerator.Instance.GridMap;
        // Packs the current player, round, player info, city info, each player's units with stats
        // and outline, their mines and farms, every tile's owner, bubbles named with their unit
        // and the camera position into one string. That way one Assert.Equal compares all of it.
        return JsonConvert.SerializeObject(new
        {
            game.Player,
            game.GameSettings.Round,
            game.Playeinfo,
            Cities = map.City.ConvertAll(city => new { city.Position, city.CityInfo.info }),
            Units = Game.Instance.List.ConvertAll(player => player.Unit.ConvertAll(unit => new { unit.Position, unit.UnitInfo.Unit.ID, unit.UnitInfo.Unit.HP, unit.UnitInfo.Unit.MovingForc, unit.UnitInfo.Unit.SKill, unit.UnitInfo.Unit.Status, unit.UnitInfo.Unit.Outline })),
            Mines = Game.Instance.List.ConvertAll(player => player.GoldMine.Concat(player.CrystalMine).Concat(player.Farmland).Select(tile => tile.Position).ToList()),
            Owners = map.Map.Select(tile => tile.MapInfo.Camp).ToArray(),
            Bubbles = map.Bubble.ConvertAll(bubble => bubble.name + " " + bubble.BubbleInfo.Unit.name),
            Camera = CameraController.Instance.transform.position
        });
    }

    [Fact]
    public void AGameSavedAfterSomeTurnsResumesWithTheSameState()
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false, Delet = true });
        Random.InitState(5);
        StartNewGame(false, new[] { "Player/Two" }, 0, 1);
        Tile capital = Game.Instance.List[0].City[0];
        UnitInfo warrior = Game.Instance.List[0].Unit[0].UnitInfo;
        // The first tile the warrior may reach, so the move made by the next two taps is accepted.
        Tile free = MapGenerator.Instance.GridMap.Map.First(tile => warrior.CanMoveTo(tile));
        Do("tap Map/" + warrior.name);
        Do("tap Map/" + free.name);
        Do("click " + Normal + "UIGameUnit(Clone)/Back");
        Do("tap Map/" + capital.name);
        Do("click " + Normal + "UIGameCity(Clone)/Training/Unit_0");
        Do("click UIRoot/PopupRoot/UIUnit(Clone)/Train");
        Do("click " + Normal + "UIGameCity(Clone)/Back");
        Do("click " + Normal + "UIGameMenu(Clone)/Next");
        Do("wait 3");
        // A gold mine with no unit on it; InitUnit places a camp 0 unit of ID 1 there, and its
        // Occupy must succeed.
        Tile mine = MapGenerator.Instance.GridMap.Map.First(tile => tile.MapInfo.ResourcePoint == ResourcePoint.GoldMine && MapGenerator.Instance.GridMap.UnitZ[MapGenerator.Instance.GridMap.Get(tile.Position)] == null);
        Assert.True(MapGenerator.Instance.InitUnit(0, 1, mine.Position).Occupy());
        GameManager.Instance.Completefile.Playeinfo[0].Gold = 20;
        // 从中立城市旁的空陆地走上城市，头上出现占领气泡
        GridMap map = MapGenerator.Instance.GridMap;
        (Tile castle, Tile beside) = map.City.Where(city => city.CityInfo.info.Camp == -1).SelectMany(city => map.Map.Where(tile => !tile.MapInfo.Water
            && map.UnitZ[map.Get(tile.Position)] == null && map.CityZ[map.Get(tile.Position)] == null && Mathf.Abs(tile.Position.x - city.Position.x) <= 1 && Mathf.Abs(tile.Position.y - city.Position.y) <= 1).Select(tile => (city, tile))).First();
        UnitInfo scout = MapGenerator.Instance.InitUnit(0, 0, beside.Position);
        scout.Unit.MovingForc = 1;
        Do("tap Map/" + scout.name);
        Do("tap Map/" + castle.name);
        Assert.Contains(map.Bubble, bubble => bubble.BubbleInfo.Unit == scout.Tile);
        // Unit[1] is the unit trained at the capital; tapping its tile twice leads to the city
        // page, whose PutUp button is clicked next.
        Do("tap Map/" + Game.Instance.List[0].Unit[1].name);
        Do("tap Map/" + Game.Instance.List[0].Unit[1].name);
        Do("click " + Normal + "UIGameCity(Clone)/PutUp/Building_0");
        Do("click UIRoot/PopupRoot/UIBuilding(Clone)/PutUp");
        Assert.Contains(0, capital.CityInfo.info.Buildings);
        string before = State();

        Do("click " + Normal + "UIGameover(Clone)/Exit");
        Start();
        Do("click " + Normal + "UIMain(Clone)/NewGame");
        // Slot 1 of the save list holds the stored game; Archive being true confirms the game was
        // loaded rather than newly made.
        Do("click " + Normal + "UINewGame(Clone)/ArchiveList/Viewport/Content/1/Info/Start");
        Do("wait 1");
        Assert.True(GameManager.Instance.Completefile.GameSettings.Archive);
        Assert.Equal(before, State());
        Do("click " + Normal + "UIGameMenu(Clone)/Next");
        Do("wait 3");
        // The snapshot was taken in round 2, so one more end of turn must reach round 3.
        Assert.Equal(3, GameManager.Instance.Completefile.GameSettings.Round);
    }
}
