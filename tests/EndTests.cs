/*
 * Plays three-side games (camps 0, 1 and 2) to their end and checks the end panels and the stored
 * results. Begin saves settings without the tutorial, seeds Random and starts the game. EndTurn
 * clicks Next and waits while the other sides play. TakeLastCity ends a side by recycling its
 * units and having another side occupy its remaining city, then confirming the riot prompt.
 * Assertions read the Victory, Defeat, Failure and Fallen panels and the GameData lists, which
 * keep scores by mode and by kind of game.
 */
using System.IO;
using System.Linq;
using GameData;
using UnityEngine;
using Xunit;

public class EndTests : Player
{
    const string End = "UIRoot/PopupRoot/UIGameEnd(Clone)";

    /// <summary>
    /// hotSeat selects pass-and-play. The options are setup entry names such as GameMode/Dominate
    /// and are passed to StartNewGame.
    /// </summary>
    Completefile Begin(bool hotSeat, params string[] options)
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        Random.InitState(3);
        StartNewGame(hotSeat, options, 0, 1, 2);
        return GameManager.Instance.Completefile;
    }

    // 玩家 player 的全部单位离开地图，由 taker 阵营的一个单位站上 player 的最后一座城市并占领它
    void TakeLastCity(int player, int taker)
    {
        // ToArray copies the list, so the loop does not walk a list that Recycling changes.
        foreach (Tile unit in Game.Instance.List[player].Unit.ToArray())
        {
            Game.Instance.Recycling(unit.UnitInfo);
        }
        Tile city = Game.Instance.List[player].City[0];
        // InitUnit places unit type 0 of the taker's camp on the city tile. Occupy must return
        // true for the capture.
        Assert.True(MapGenerator.Instance.InitUnit(GameManager.Instance.Completefile.Playeinfo[taker].Camp, 0, city.Position).Occupy());
        Do("click UIRoot/PopupRoot/UIIsRiot(Clone)/Sure");
    }

    void EndTurn()
    {
        Do("click UIRoot/NormalRoot/UIGameMenu(Clone)/Next");
        Do("wait 3");
    }

    [Fact]
    public void RoundLimitWinScoresAndTheMenuButtonKeepsTheScore()
    {
        Completefile game = Begin(false, "GameMode/Dominate");
        // With 3 enemy units destroyed and 4 lost, the panel shows a battle score of 7.
        game.Playeinfo[0].VictoryPoints = 9;
        game.Playeinfo[0].AnnihilatedUnit = 3;
        game.Playeinfo[0].lossUnit = 4;
        // Round is set to Roundlimit, so a single EndTurn ends the last round and opens the panel.
        game.GameSettings.Round = Game.Instance.Roundlimit;
        EndTurn();
        string panel = Show(End + "/Result");
        Assert.Contains("Title \"Victory!\"", panel);
        Assert.Contains("Player1 \"Player 1-----------9\"", panel);
        Assert.Contains("FightScore \"Battle score: 7\"", panel);
        Assert.Contains("Total \"Total score: ", panel);
        Assert.Single(GameManager.Instance.GameData.DominateAndSingle);

        // The button returns to the main menu and removes <Pooling>. After a restart the score
        // entry stays, no archive is left and Wins is 1.
        Do("click " + End + "/Result/Button");
        Assert.NotNull(ConsolePlayer.Find("UIRoot/NormalRoot/UIMain(Clone)"));
        Assert.Null(GameObject.Find("<Pooling>"));
        Start();
        Assert.Single(GameManager.Instance.GameData.DominateAndSingle);
        Assert.Empty(GameManager.Instance.GameData.Archive1);
        Assert.Equal(1, GameManager.Instance.SettingsDate.Wins);
    }

    [Fact]
    public void RoundLimitWithMorePointsForTheComputerIsADefeat()
    {
        Completefile game = Begin(false, "GameMode/Dominate");
        // The computer in camp 1 now holds more points, so the same round-limit end is a defeat
        // and no score is kept.
        game.Playeinfo[1].VictoryPoints = 9;
        game.GameSettings.Round = Game.Instance.Roundlimit;
        EndTurn();
        Assert.Contains("Title \"Defeat\"", Show(End + "/Result"));
        Assert.Empty(GameManager.Instance.GameData.DominateAndSingle);
    }

    [Fact]
    public void LosingTheLastCityIsADefeatWithTheWayBackToTheMenu()
    {
        Completefile game = Begin(false);
        foreach (Tile unit in Game.Instance.List[0].Unit.ToArray())
        {
            Game.Instance.Recycling(unit.UnitInfo);
        }
        Tile capital = Game.Instance.List[0].City[0];
        // A camp 1 unit placed on the empty capital takes it during the turn, giving the city to
        // camp 1 and opening the Failure panel.
        MapGenerator.Instance.InitUnit(1, 0, capital.Position);
        EndTurn();
        Assert.Equal(1, capital.CityInfo.info.Camp);
        Assert.Contains("Your last city has fallen.", Show(End + "/Failure"));
        Do("click " + End + "/Failure/Button");
        Assert.NotNull(ConsolePlayer.Find("UIRoot/NormalRoot/UIMain(Clone)"));
    }

    [Fact]
    public void AFallenComputerIsRemovedAndTheLastOneGivesTheConquestWin()
    {
        Completefile game = Begin(false);
        TakeLastCity(1, 0);
        // Camp 1 is the Elves. After its fall and the button click, it leaves Camps, all its units
        // leave the map and the panel closes.
        Assert.Contains("Text \"Elves has been destroyed.\"", Show(End + "/Fallen"));
        Do("click " + End + "/Fallen/Button");
        Assert.Equal(new[] { 0, 2 }, game.GameSettings.Camps);
        Assert.DoesNotContain(MapGenerator.Instance.GridMap.Unit, unit => unit.UnitInfo.Unit.Camp == 1);
        Assert.Equal("", Show(End));

        // With camp 1 gone, index 1 of Game.Instance.List now holds camp 2. Taking it ends the
        // last computer side and gives the conquest win.
        TakeLastCity(1, 0);
        Do("click " + End + "/Fallen/Button");
        string panel = Show(End + "/Result");
        Assert.Contains("Title \"Victory!\"", panel);
        Assert.Contains("VictoryScore \"Victory points score: ", panel);
        Assert.Contains("FightScore \"Battle score: 50\"", panel);
        Assert.Single(GameManager.Instance.GameData.ConquerAndSingle);
    }

    [Fact]
    public void PassAndPlayEndsAtTheRoundLimitAndByConquest()
    {
        Completefile game = Begin(true, "GameMode/Dominate");
        game.GameSettings.Round = Game.Instance.Roundlimit;
        game.Playeinfo[1].VictoryPoints = 7;
        // The test ends three turns before reading the panel, and player 2's 7 points take the
        // round-limit win.
        EndTurn();
        EndTurn();
        EndTurn();
        string panel = Show(End + "/Result");
        Assert.Contains("Title \"Victory!\"", panel);
        Assert.Contains("Text \"Player 2 wins the game.\"", panel);
        Assert.Contains("Header \"Victory Points\"", panel);
        Assert.Contains("Player1 \"Player 1--------" + game.Playeinfo[0].VictoryPoints + "\"", panel);
        Assert.Contains("Player2 \"Player 2--------7\"", panel);
        Assert.Contains("Player3 \"Player 3--------" + game.Playeinfo[2].VictoryPoints + "\"", panel);
        Assert.DoesNotContain("Player4", panel);
        // Victory points score is 7 * 50 divided by the sum of all points, using integer division.
        // For example, 7 of 14 points gives 25.
        Assert.Contains("\"Victory points score: " + 7 * 50 / game.Playeinfo.Sum(player => player.VictoryPoints) + "\"", panel);
        Assert.Single(GameManager.Instance.GameData.DominateAndHotSeat);
        Do("click " + End + "/Result/Button");
        Assert.Equal(1, GameManager.Instance.SettingsDate.Wins);

        game = Begin(true);
        // Round is one short of the limit, and both other sides are then taken.
        game.GameSettings.Round = Game.Instance.Roundlimit - 1;
        TakeLastCity(1, 0);
        Do("click " + End + "/Fallen/Button");
        TakeLastCity(1, 0);
        panel = Show(End + "/Result");
        Assert.Contains("Text \"Player 1 wins the game.\"", panel);
        // Turns score is (Roundlimit - 1) * 20 / Roundlimit, using integer division. For a limit
        // of 15 that is 14 * 20 / 15 = 18.
        Assert.Contains("\"Turns score: " + (Game.Instance.Roundlimit - 1) * 20 / Game.Instance.Roundlimit + "\"", panel);
        Assert.Contains("Text \"Main Menu\"", panel);
        Assert.Single(GameManager.Instance.GameData.ConquerAndHotSeat);
        Do("click " + End + "/Result/Button");
        Assert.Equal(1, GameManager.Instance.SettingsDate.Wins);

        game = Begin(true, "GameMode/Dominate");
        TakeLastCity(1, 0);
        Do("click " + End + "/Fallen/Button");
        TakeLastCity(1, 0);
        panel = Show(End + "/Result");
        // A Dominate game ended by conquest still lists each seat's victory points and no fourth
        // player.
        Assert.Contains("Player1 \"Player 1--------" + game.Playeinfo[0].VictoryPoints + "\"", panel);
        Assert.DoesNotContain("Player4", panel);
    }
}
