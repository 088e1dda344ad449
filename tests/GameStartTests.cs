/*
 * Starts games and checks that the built map, cities, units and players match the GameSettings
 * arrays they came from. The first test compares every tile of a 12 by 12 map with
 * MapWaterAndland, MapResourcePoint and MapCity. The second test writes a sea pattern with
 * LandWithSea, rebuilds the city layout through Loading.inst_MapCity and locates camp 0's city
 * with FirstCity. The third test checks the hard difficulty start and that Exit writes the save
 * file.
 */
using System.IO;
using GameData;
using UnityEngine;
using Xunit;

public class GameStartTests : Player
{
    [Fact]
    public void LoadingGeneratesTheMapAndTheGameBuildsIt()
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        Random.InitState(7);
        // Two sides, camps 3 and 1, with a fixed seed. This setting gives a map 12 wide and a
        // 15-turn limit.
        StartNewGame(false, new[] { "Player/Two" }, 3, 1);
        Completefile game = GameManager.Instance.Completefile;
        Assert.Null(ConsolePlayer.Find("Loading"));
        Assert.NotNull(GameObject.Find("<Pooling>"));
        Assert.Equal(12, MapGenerator.Instance.width);
        Assert.Equal(15, Game.Instance.Roundlimit);
        for (int x = 0; x < 12; x++)
        {
            for (int y = 0; y < 12; y++)
            {
                // Tiles are stored column by column at index x * 12 + y, so (2, 5) is Map[29].
                Tile tile = MapGenerator.Instance.GridMap.Map[x * 12 + y];
                Assert.Equal(new Vector3(x, y, 0), tile.Position);
                // A MapWaterAndland value of 1 means water.
                Assert.Equal(game.GameSettings.MapWaterAndland[x, y] == 1, tile.MapInfo.Water);
                int point = game.GameSettings.MapResourcePoint[x, y];
                // Resource values 1 to 5 map to ResourcePoint members, and any other value means
                // no resource.
                Assert.Equal(point >= 1 && point <= 5 ? (ResourcePoint)point : ResourcePoint.DoesNotExist, tile.MapInfo.ResourcePoint);
                // MapCity holds camp + 1, with 0 for no city. Each starting city has a unit of its
                // own camp on it.
                if (game.GameSettings.MapCity[x, y] != 0)
                {
                    CityInfo city = MapGenerator.Instance.GridMap.CityZ[x * 12 + y].CityInfo;
                    Assert.Equal(game.GameSettings.MapCity[x, y] - 1, city.info.Camp);
                    Assert.Equal(city.info.Camp, MapGenerator.Instance.GridMap.UnitZ[x * 12 + y].UnitInfo.Unit.Camp);
                }
                // Resource value 6 marks a neutral city, and its city must have camp -1. For other
                // values both sides of the check are false.
                Assert.Equal(point == 6, point == 6 && MapGenerator.Instance.GridMap.CityZ[x * 12 + y].CityInfo.info.Camp == -1);
            }
        }
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(1, game.Playeinfo[i].VictoryPoints);
            Assert.Single(Game.Instance.List[i].City);
            Assert.Single(Game.Instance.List[i].Unit);
            Assert.Equal(1, game.Playeinfo[i].ActualPopulation);
        }
        // The first side starts with a cap of 2 and one unit, shown as 1/2.
        Assert.Equal(2, game.Playeinfo[0].Population);
        Assert.Contains("Population 1/2", Show("UIRoot/NormalRoot/UIGameMenuInfo(Clone)"));
        Assert.Contains("Round \"Turn 1/15\"", Show("UIRoot/NormalRoot/UIGameMenuInfo(Clone)"));
        // City objects are named City_x_y.
        Assert.Contains("Name \"Orcs\"", Show("Map/City_" + Game.Instance.List[0].City[0].Position.x + "_" + Game.Instance.List[0].City[0].Position.y));
    }

    // size x size 的陆地，(1..last, y..y+last-1) 为海
    static int[,] LandWithSea(int size, int last, params int[] ys)
    {
        // LandWithSea(15, 4, 1, 10) sets x 1..4 with y 1..4 and with y 10..13 to water (1). All
        // other cells stay land (0).
        int[,] map = new int[size, size];
        foreach (int y in ys)
        {
            for (int i = 1; i <= last; i++)
            {
                for (int j = y; j < y + last; j++)
                {
                    map[i, j] = 1;
                }
            }
        }
        return map;
    }

    static Vector3 FirstCity(int[,] map)
    {
        // Scans x, then y, for the value 1, which in MapCity is camp 0's city. (-1, -1) means none
        // was found.
        for (int x = 0; x < map.GetLength(0); x++)
        {
            for (int y = 0; y < map.GetLength(1); y++)
            {
                if (map[x, y] == 1) return new Vector3(x, y, 0);
            }
        }
        return new Vector3(-1, -1, 0);
    }

    [Fact]
    public void CityLayoutFollowsWhereTheLandIs()
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        // Three sides start on the default map. The water map is then replaced, and only the city
        // layout is rebuilt.
        StartNewGame(false, new string[0], 0, 1, 2);
        var settings = GameManager.Instance.Completefile.GameSettings;
        // 三座城：红、蓝、黄三方的地盘各有海，取绿方布局，第一座城在右上角
        settings.MapWaterAndland = LandWithSea(15, 4, 1, 10);
        // inst_MapCity writes the new layout into settings.MapCity.
        Loading.instance.inst_MapCity();
        Vector3 first = FirstCity(settings.MapCity);
        Assert.True(first.x >= 9 && first.y >= 9, first.ToString());

        // 四座城：四角有海时取菱形布局，第一座城在下边中间
        StartNewGame(false, new[] { "Player/Four" }, 0, 1, 2, 3);
        settings = GameManager.Instance.Completefile.GameSettings;
        // LandWithSea(18, 5, 1) puts one 5 by 5 sea at x 1..5, y 1..5.
        settings.MapWaterAndland = LandWithSea(18, 5, 1);
        Random.InitState(8); // 第四座城取在最右一列旁
        Loading.instance.inst_MapCity();
        first = FirstCity(settings.MapCity);
        Assert.True(first.x >= 6 && first.x <= 12, first.ToString());
    }

    [Fact]
    public void HardComputerCitiesStartBiggerAndExitSavesTheGame()
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        // Difficulty5 gives the computer (camp 2) a grade 2 city and a population cap of 4 + 2.
        StartNewGame(false, new[] { "Player/Two", "Defficulty/Difficulty5" }, 0, 2);
        Completefile game = GameManager.Instance.Completefile;
        Assert.Equal(2, Game.Instance.List[1].City[0].CityInfo.info.Grade);
        Assert.Equal(4 + 2, game.Playeinfo[1].Population);
        Assert.Equal("Game", GameManager.Instance.Music.Name);

        // Exit writes Single<Player>.json, which is read back to compare the city map and the
        // camera position.
        Do("click UIRoot/NormalRoot/UIGameover(Clone)/Exit");
        Assert.NotNull(ConsolePlayer.Find("UIRoot/NormalRoot/UIMain(Clone)"));
        var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<Completefile>(File.ReadAllText(Path.Combine(SaveFolder, "Single" + game.GameSettings.Player + ".json")));
        Assert.Equal(game.GameSettings.MapCity, saved.GameSettings.MapCity);
        Assert.Equal(CameraController.Instance.transform.position, saved.GameSettings.CameraPos);
    }
}
