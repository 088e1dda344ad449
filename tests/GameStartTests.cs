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
                Tile tile = MapGenerator.Instance.GridMap.Map[x * 12 + y];
                Assert.Equal(new Vector3(x, y, 0), tile.Position);
                Assert.Equal(game.GameSettings.MapWaterAndland[x, y] == 1, tile.MapInfo.Water);
                int point = game.GameSettings.MapResourcePoint[x, y];
                Assert.Equal(point >= 1 && point <= 5 ? (ResourcePoint)point : ResourcePoint.DoesNotExist, tile.MapInfo.ResourcePoint);
                if (game.GameSettings.MapCity[x, y] != 0)
                {
                    CityInfo city = MapGenerator.Instance.GridMap.CityZ[x * 12 + y].CityInfo;
                    Assert.Equal(game.GameSettings.MapCity[x, y] - 1, city.info.Camp);
                    Assert.Equal(city.info.Camp, MapGenerator.Instance.GridMap.UnitZ[x * 12 + y].UnitInfo.Unit.Camp);
                }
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
        Assert.Equal(2, game.Playeinfo[0].Population);
        Assert.Contains("Population 1/2", Show("UIRoot/NormalRoot/UIGameMenuInfo(Clone)"));
        Assert.Contains("Round \"Turn 1/15\"", Show("UIRoot/NormalRoot/UIGameMenuInfo(Clone)"));
        Assert.Contains("Name \"Orcs\"", Show("Map/City_" + Game.Instance.List[0].City[0].Position.x + "_" + Game.Instance.List[0].City[0].Position.y));
    }

    [Fact]
    public void HardComputerCitiesStartBiggerAndExitSavesTheGame()
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        StartNewGame(false, new[] { "Player/Two", "Defficulty/Difficulty5" }, 0, 2);
        Completefile game = GameManager.Instance.Completefile;
        Assert.Equal(2, Game.Instance.List[1].City[0].CityInfo.info.Grade);
        Assert.Equal(4 + 2, game.Playeinfo[1].Population);
        Assert.Equal("Game", GameManager.Instance.Music.Name);

        Do("click UIRoot/NormalRoot/UIGameover(Clone)/Exit");
        Assert.NotNull(ConsolePlayer.Find("UIRoot/NormalRoot/UIMain(Clone)"));
        var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<Completefile>(File.ReadAllText(Path.Combine(SaveFolder, "Single" + game.GameSettings.Player + ".json")));
        Assert.Equal(game.GameSettings.MapCity, saved.GameSettings.MapCity);
        Assert.Equal(CameraController.Instance.transform.position, saved.GameSettings.CameraPos);
    }
}
